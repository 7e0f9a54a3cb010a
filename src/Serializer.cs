using System.IO;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Keeps one object per type in a file under Application.persistentDataPath.
/// </summary>
public static class Serializer {

	static string PathOf<T> () {
		return Path.Combine (Application.persistentDataPath, typeof(T).ToString () + ".xml");
	}

	public static void Save<T> (T data) {
		Directory.CreateDirectory (Application.persistentDataPath);
		using (FileStream stream = File.Create (PathOf<T> ())) {
			new DataContractSerializer (typeof(T)).WriteObject (stream, data);
		}
	}

	/// <summary>
	/// The saved object, or the type's default when nothing was saved.
	/// </summary>
	public static T Load<T> () {
		if (!File.Exists (PathOf<T> ())) {
			return default(T);
		}
		using (FileStream stream = File.OpenRead (PathOf<T> ())) {
			return (T)new DataContractSerializer (typeof(T)).ReadObject (stream);
		}
	}
}
