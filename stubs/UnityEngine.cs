// Stand-in for the Unity engine core (UnityEngine): objects, components, transforms, the life cycle,
// Invoke and coroutines, time, PlayerPrefs, Application, Resources, Input, Debug, and UnityHost, the
// small API through which the host program (example/) builds scenes, runs frames and sets touches.
// Own code, written from how the game's scripts call Unity; there is no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get => _name; set => _name = value; }

		static bool Alive (Object o) => !ReferenceEquals (o, null) && !o.destroyed;
		public static implicit operator bool (Object o) => Alive (o);
		public static bool operator == (Object a, Object b) => Alive (a) || Alive (b) ? ReferenceEquals (a, b) : true;
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => o is Object ob ? this == ob : o == null && !Alive (this);
		public override int GetHashCode () => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
		public override string ToString () => name;

		/// <summary>
		/// Destruction takes effect at once, while Unity destroys at the end of the frame. No
		/// OnDestroy message is sent, and a script destroyed on its own also gets no OnDisable;
		/// Unity sends both.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (o is GameObject g) UnityHost.DestroyObject (g);
			else if (o is Component c && Alive (c)) { c.gameObject.components.Remove (c); c.destroyed = true; }
			else if (!ReferenceEquals (o, null)) o.destroyed = true;
		}

		public static T Instantiate<T> (T original) where T : Object => UnityHost.Clone (original, null, null);
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object =>
			UnityHost.Clone (original, position, rotation);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool inScene;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject => this;

		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			inScene = true;
			transform = types.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			UnityHost.objects.Add (this);
			foreach (Type t in types)
				if (t != typeof (RectTransform) && t != typeof (Transform)) AddComponent (t);
		}
		internal GameObject (string name, Transform t) { this.name = name; transform = t; t.gameObject = this; components.Add (t); }

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			if (active == value || destroyed) return;
			bool was = activeInHierarchy;
			active = value;
			UnityHost.ActiveChanged (this, was);
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		public T GetComponentInChildren<T> ()
		{
			T found = GetComponent<T> ();
			if (found != null) return found;
			foreach (Transform child in transform)
				if (child.gameObject.activeInHierarchy && (found = child.gameObject.GetComponentInChildren<T> ()) != null) return found;
			return default;
		}
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			UnityHost.Added (c);
			return c;
		}

		/// <summary>Calls the named method on every script of this object and its children.</summary>
		public void BroadcastMessage (string methodName)
		{
			// Inactive children are reached too, and a script without the method is passed over
			// silently. Unity sends no messages to inactive objects, and its default
			// RequireReceiver logs an error when no script takes the message.
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour> ().ToList ()) UnityHost.Call (mb, methodName);
			foreach (Transform child in transform) child.gameObject.BroadcastMessage (methodName);
		}

		/// <summary>
		/// Any tag with no active match gives null, even a tag that was never defined, while Unity
		/// throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) =>
			UnityHost.objects.FirstOrDefault (g => g.inScene && !g.destroyed && g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();
		public void BroadcastMessage (string methodName) => gameObject.BroadcastMessage (methodName);
		internal Component CloneRaw () => (Component)MemberwiseClone ();
		/// <summary>Called on a fresh clone made by Instantiate, before its references are remapped.</summary>
		internal virtual void AfterClone () { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled {
			get => _enabled;
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb) UnityHost.EnabledChanged (mb);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;
		internal List<(string method, float due, float repeat)> invokes = new List<(string, float, float)> ();
		internal List<Coroutine> coroutines = new List<Coroutine> ();
		internal Action update;

		internal override void AfterClone ()
		{
			awoken = started = onEnabled = false;
			invokes = new List<(string, float, float)> ();
			coroutines = new List<Coroutine> ();
			update = null;
		}

		public static void print (object message) => Debug.Log (message);

		/// <summary>
		/// A name with no matching method is dropped silently when it falls due, while Unity logs
		/// that the method couldn't be called.
		/// </summary>
		public void Invoke (string methodName, float time) => invokes.Add ((methodName, Time.time + time, -1f));
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			// As in Unity, a repeat rate of 0.00001 s or less is refused.
			if (repeatRate <= 0.00001f) throw new Exception ("Invoke repeat rate has to be larger than 0.00001F");
			invokes.Add ((methodName, Time.time + time, repeatRate));
		}
		public void CancelInvoke () => invokes.Clear ();
		public void CancelInvoke (string methodName) => invokes.RemoveAll (i => i.method == methodName);

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.Log ("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { routine = routine };
			coroutines.Add (c);
			UnityHost.Resume (this, c);
			return c;
		}
		public void StopAllCoroutines () => coroutines.Clear ();
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get => _parent; set => SetParent (value, true); }

		public void SetParent (Transform p) => SetParent (p, true);
		public void SetParent (Transform p, bool worldPositionStays)
		{
			bool was = gameObject != null && gameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			_parent?.children.Remove (this);
			_parent = p;
			p?.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3 (Div (scale.x, ps.x), Div (scale.y, ps.y), Div (scale.z, ps.z));
			}
			if (gameObject != null) UnityHost.ActiveChanged (gameObject, was);
		}
		internal void AttachRaw (Transform p) { _parent = p; p.children.Add (this); }

		static float Div (float a, float b) => Math.Abs (b) < 1e-9f ? a : a / b;

		public Vector3 position {
			get => _parent == null ? localPosition : _parent.TransformPoint (localPosition);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint (value);
		}
		public Quaternion rotation {
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler (value); }
		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale (_parent.lossyScale, localScale);

		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 w = localPosition + localRotation * Vector3.Scale (localScale, p);
			return _parent == null ? w : _parent.TransformPoint (w);
		}
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 l = _parent == null ? p : _parent.InverseTransformPoint (p);
			Vector3 d = Quaternion.Inverse (localRotation) * (l - localPosition);
			return new Vector3 (Div (d.x, localScale.x), Div (d.y, localScale.y), Div (d.z, localScale.z));
		}

		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		public void Translate (Vector3 translation, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.World ? translation : rotation * translation;
		public void Translate (float x, float y, float z) => Translate (new Vector3 (x, y, z));
		public void Rotate (Vector3 eulers, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler (eulers);
			else rotation = Quaternion.Euler (eulers) * rotation;
		}
		public void Rotate (float x, float y, float z) => Rotate (new Vector3 (x, y, z));
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt (Transform target) => LookAt (target.position);
		public void LookAt (Vector3 worldPosition) => LookAt (worldPosition, Vector3.up);
		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation (dir, worldUp);
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();
	}

	public class RectTransform : Transform { }

	public static class Time
	{
		static float _timeScale = 1f;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get => _timeScale; set => _timeScale = Math.Max (0f, value); }
	}

	public static class Debug
	{
		/// <summary>Where log lines go; the host or a test may point it elsewhere.</summary>
		public static TextWriter Out = Console.Out;
		public static void Log (object message) => Out.WriteLine (message?.ToString () ?? "Null");
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed numbers a host may set; Unity's are read-only and report the real
		/// screen.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches [index];
	}

	public static class Application
	{
		static string dataPath = Environment.GetEnvironmentVariable ("GAME_DATA_PATH") ?? Path.Combine (Environment.CurrentDirectory, "save");
		/// <summary>Where saved data lives; the host and tests may point it at another folder.</summary>
		public static string persistentDataPath {
			get => dataPath;
			// Setting it drops the cached PlayerPrefs, so they are read again from the new folder;
			// Unity's property is read-only.
			set { dataPath = value; PlayerPrefs.Unload (); }
		}
		/// <summary>The current scene is destroyed at the end of the frame and the host builds the named one.</summary>
		public static void LoadLevel (string name) => UnityHost.pendingScene = name;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		/// <summary>
		/// Keys live in a tab-separated text file under persistentDataPath, while Unity keeps them
		/// in platform storage such as the registry or a preferences file.
		/// </summary>
		static string File => Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, object> Data {
			get {
				if (data != null) return data;
				data = new Dictionary<string, object> ();
				if (System.IO.File.Exists (File))
					foreach (string line in System.IO.File.ReadAllLines (File)) {
						string[] p = line.Split ('\t');
						if (p.Length == 3) data [p [1]] = p [0] == "i" ? int.Parse (p [2]) : (object)p [2];
					}
				return data;
			}
		}
		internal static void Unload () => data = null;

		public static int GetInt (string key, int defaultValue = 0) => Data.TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt (string key, int value) => Data [key] = value;
		public static string GetString (string key, string defaultValue = "") => Data.TryGetValue (key, out object v) && v is string s ? s : defaultValue;
		public static void SetString (string key, string value) => Data [key] = value;
		public static void Save ()
		{
			Directory.CreateDirectory (Application.persistentDataPath);
			System.IO.File.WriteAllLines (File, Data.Select (kv => (kv.Value is int ? "i\t" : "s\t") + kv.Key + "\t" + kv.Value));
		}
		/// <summary>Host view of every saved key, for its "show" command.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All => Data.OrderBy (kv => kv.Key);
	}

	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object> ();
		/// <summary>Missing art: a blank placeholder named after the path.</summary>
		public static Object Load (string path) => Load<GameObject> (path);
		/// <summary>
		/// Every path yields a cached placeholder and never null, while Unity returns null when no
		/// asset exists at the path. A GameObject placeholder is a prefab outside the scene with a
		/// MeshRenderer and a new Material; any other type is a fresh instance named after the
		/// path.
		/// </summary>
		public static T Load<T> (string path) where T : Object
		{
			if (!loaded.TryGetValue (typeof (T).Name + ":" + path, out Object o)) {
				if (typeof (T) == typeof (GameObject)) {
					GameObject g = UnityHost.Asset (new GameObject (path));
					g.AddComponent<MeshRenderer> ().material = new Material ();
					o = g;
				} else {
					o = (Object)Activator.CreateInstance (typeof (T));
					o.name = path;
				}
				loaded [typeof (T).Name + ":" + path] = o;
			}
			return (T)o;
		}
		internal static void Clear () => loaded.Clear ();
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	/// <summary>Stand-in for the device's video player: it only logs the movie.</summary>
	public static class Handheld
	{
		public static void PlayFullScreenMovie (string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) =>
			Debug.Log ("[movie] " + path);
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Tutorial" };
		/// <summary>
		/// Layer names come from a fixed table here, while Unity reads them from the project's Tags
		/// and Layers settings.
		/// </summary>
		public static int NameToLayer (string layerName) => Array.IndexOf (names, layerName);
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	/// <summary>
	/// The host's side of the engine: scene builders by name, the frame loop, touches, and the
	/// life cycle in Unity's order (nothing is called while a scene is built; then Awake and
	/// OnEnable in creation order; Start before a script's first Update).
	/// </summary>
	public static class UnityHost
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		public static string SceneName { get; private set; }
		public static float FrameTime = 1f / 30f;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static string pendingScene;
		static bool building;
		static List<Action> later = new List<Action> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>Scene objects, in creation order.</summary>
		public static IEnumerable<GameObject> Objects => objects.Where (g => !g.destroyed && g.inScene).ToList ();
		public static GameObject Find (string name) => Objects.FirstOrDefault (g => g.name == name);

		/// <summary>Takes an object (and its children) out of the scene: a prefab for Instantiate.</summary>
		public static GameObject Asset (GameObject g)
		{
			g.inScene = false;
			objects.Remove (g);
			foreach (Transform child in g.transform) Asset (child.gameObject);
			return g;
		}

		/// <summary>Back to a clean engine: no scene, time at zero, saved data read again.</summary>
		public static void Reset ()
		{
			foreach (GameObject g in Objects) g.destroyed = true;
			objects.Clear ();
			later.Clear ();
			pendingScene = null;
			SceneName = null;
			Time.time = 0; Time.timeScale = 1;
			Input.touches = new Touch[0];
			PlayerPrefs.Unload ();
			Resources.Clear ();
			DG.Tweening.DOTween.Clear ();
			Physics.Clear ();
			AndroidInAppPurchaseManager.Reset ();
			GooglePlayConnection.Reset ();
			Advertisements.Advertisement.Reset ();
		}

		public static void LoadScene (string name)
		{
			if (!Scenes.TryGetValue (name, out Action builder)) { Debug.Log ("Scene '" + name + "' couldn't be loaded: no builder of that name."); return; }
			foreach (GameObject g in Objects.Where (g => g.transform.parent == null)) DestroyObject (g);
			objects.Clear ();
			DG.Tweening.DOTween.Clear ();
			SceneName = name;
			building = true;
			try { builder (); } finally { building = false; }
			foreach (MonoBehaviour mb in Scripts ()) Wake (mb);
		}

		public static void SetTouches (params Touch[] touches) => Input.touches = touches;

		/// <summary>Runs one frame.</summary>
		public static void Step ()
		{
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Action> now = later; later = new List<Action> ();
			foreach (Action a in now) Guard (a, "plug-in callback");
			Physics.Step ();
			// One snapshot serves every phase: what comes to life during the frame starts on the next.
			IEnumerable<MonoBehaviour> scripts = Scripts ();
			foreach (MonoBehaviour mb in scripts)
				if (Live (mb) && !mb.started) { mb.started = true; Call (mb, "Start"); }
			foreach (MonoBehaviour mb in scripts)
				if (Live (mb) && mb.started) {
					if (mb.update == null) {
						MethodInfo m = Method (mb.GetType (), "Update");
						mb.update = m == null ? () => { } : (Action)Delegate.CreateDelegate (typeof (Action), mb, m);
					}
					Guard (mb.update, mb.GetType ().Name + ".Update");
				}
			RunInvokes ();
			foreach (MonoBehaviour mb in scripts)
				foreach (Coroutine c in mb.coroutines.ToList ())
					if (c.resumeAt <= Time.time && mb.coroutines.Contains (c)) Resume (mb, c);
			DG.Tweening.DOTween.Step ();
			foreach (AudioSource a in Objects.SelectMany (g => g.components.OfType<AudioSource> ())) a.Advance (FrameTime);
			if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene (s); }
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Wait (float seconds)
		{
			int frames = (int)Math.Round (seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step ();
		}

		internal static void Later (Action a) => later.Add (a);

		static IEnumerable<MonoBehaviour> Scripts () =>
			Objects.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		static bool Live (MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

		static void RunInvokes ()
		{
			var due = new List<(MonoBehaviour mb, (string method, float due, float repeat) inv)> ();
			foreach (GameObject g in objects.ToList ())
				if (!g.destroyed)
					foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour> ())
						foreach (var inv in mb.invokes)
							if (inv.due <= Time.time + 1e-5f) due.Add ((mb, inv));
			foreach (var (mb, inv) in due.OrderBy (d => d.inv.due)) {
				int i = mb.invokes.IndexOf (inv);
				if (i < 0 || mb.destroyed) continue;
				if (inv.repeat > 0) mb.invokes [i] = (inv.method, inv.due + inv.repeat, inv.repeat);
				else mb.invokes.RemoveAt (i);
				Call (mb, inv.method);
			}
		}

		internal static void Resume (MonoBehaviour mb, Coroutine c)
		{
			bool more = false;
			Guard (() => more = c.routine.MoveNext (), mb.GetType ().Name + " coroutine");
			if (!more) { mb.coroutines.Remove (c); return; }
			// Anything yielded other than WaitForSeconds resumes on the next frame. A yielded
			// IEnumerator is never run and a yielded Coroutine is not waited for, while Unity runs
			// the inner routine to its end first.
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds - 1e-5f : Time.time + 1e-6f;
		}

		static MethodInfo Method (Type t, string name)
		{
			if (!methods.TryGetValue ((t, name), out MethodInfo m)) {
				for (Type k = t; k != null && m == null; k = k.BaseType)
					m = k.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods [(t, name)] = m;
			}
			return m;
		}

		/// <summary>Calls a script's method by name, as Unity's messages do; an exception is logged.</summary>
		internal static void Call (MonoBehaviour mb, string name, Collider other = null)
		{
			MethodInfo m = other == null ? Method (mb.GetType (), name)
				: mb.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof (Collider) }, null);
			if (m != null) Guard (() => m.Invoke (mb, other == null ? null : new object[] { other }), mb.GetType ().Name + "." + name);
		}

		public static void Guard (Action a, string where)
		{
			try { a (); } catch (Exception e) {
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				string at = (e.StackTrace ?? "").Split ('\n').FirstOrDefault ()?.Trim ();
				Debug.Log ($"Exception in {where}: {e.GetType ().Name}: {e.Message} {at}");
			}
		}

		static void Wake (MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Call (mb, "Awake"); }
			if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.onEnabled = true; Call (mb, "OnEnable"); }
		}

		static void Sleep (MonoBehaviour mb)
		{
			mb.coroutines.Clear ();
			if (mb.onEnabled) { mb.onEnabled = false; Call (mb, "OnDisable"); }
		}

		static List<MonoBehaviour> Tree (GameObject g)
		{
			var list = g.components.OfType<MonoBehaviour> ().ToList ();
			foreach (Transform child in g.transform) list.AddRange (Tree (child.gameObject));
			return list;
		}

		internal static void ActiveChanged (GameObject g, bool was)
		{
			if (building || !g.inScene || was == g.activeInHierarchy) return;
			foreach (MonoBehaviour mb in Tree (g))
				if (was) Sleep (mb); else Wake (mb);
		}

		internal static void EnabledChanged (MonoBehaviour mb)
		{
			if (building || !mb.gameObject.inScene || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) Wake (mb); else if (mb.onEnabled) { mb.onEnabled = false; Call (mb, "OnDisable"); }
		}

		internal static void Added (Component c)
		{
			if (!building && c is MonoBehaviour mb && c.gameObject.inScene) Wake (mb);
		}

		internal static void DestroyObject (GameObject g)
		{
			if (g.destroyed) return;
			if (g.inScene && g.activeInHierarchy && !building)
				foreach (MonoBehaviour mb in Tree (g)) Sleep (mb);
			g.transform.parent?.children.Remove (g.transform);
			MarkDestroyed (g);
		}
		static void MarkDestroyed (GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) MarkDestroyed (child.gameObject);
		}

		/// <summary>Instantiate: clones the whole hierarchy and points references inside it at the clones.</summary>
		internal static T Clone<T> (T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = CloneTree (source, map);
			copy.name = source.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component> ().ToList ()) Remap (c, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!building && copy.activeInHierarchy) foreach (MonoBehaviour mb in Tree (copy)) Wake (mb);
			return (T)map [original];
		}

		static GameObject CloneTree (GameObject source, Dictionary<Object, Object> map)
		{
			Transform t = source.transform is RectTransform ? new RectTransform () : new Transform ();
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			GameObject g = new GameObject (source.name, t) { tag = source.tag, layer = source.layer, inScene = true };
			if (!source.activeSelf) g.SetActive (false);
			objects.Add (g);
			map [source] = g;
			map [source.transform] = t;
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				Component k = c.CloneRaw ();
				k.gameObject = g;
				k.AfterClone ();
				g.components.Add (k);
				map [c] = k;
			}
			foreach (Transform child in source.transform) CloneTree (child.gameObject, map).transform.AttachRaw (t);
			return g;
		}

		static void Remap (Component c, Dictionary<Object, Object> map)
		{
			for (Type k = c.GetType (); k != null && k.Assembly != typeof (Object).Assembly; k = k.BaseType)
				foreach (FieldInfo f in k.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (c);
					if (v is Object o && map.TryGetValue (o, out Object m)) f.SetValue (c, m);
					else if (v is IList list && !(v is Array a && !typeof (Object).IsAssignableFrom (a.GetType ().GetElementType ()))) {
						IList copy = v is Array arr ? (IList)arr.Clone () : (IList)Activator.CreateInstance (v.GetType (), list);
						for (int i = 0; i < copy.Count; i++)
							if (copy [i] is Object e && map.TryGetValue (e, out Object me)) copy [i] = me;
						f.SetValue (c, copy);
					}
				}
		}
	}
}
