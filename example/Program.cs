// Starts the game as a phone would: the first scene ("Logo") unless another scene is named, then
// reads commands, one a line, from standard input or from a file given as an argument.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Register ();
		string scene = "Logo";
		TextReader input = Console.In;
		foreach (string a in args)
			if (UnityHost.Scenes.ContainsKey (a)) scene = a;
			else input = new StreamReader (a);
		UnityHost.LoadScene (scene);
		string line;
		while ((line = input.ReadLine ()) != null) Commands.Run (line);
		// Unity saves the preferences when the application quits.
		PlayerPrefs.Save ();
	}
}
