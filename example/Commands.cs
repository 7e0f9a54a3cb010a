// The typed commands: each does what a player's touch or button press, or the passing of time,
// does on a phone. The output is the game's own log lines.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads script lines and drives the running scene with them: buttons are pressed or scene methods
/// called on objects found by name, touches go to UnityHost one step at a time, and Show prints the
/// scene's panels, texts, scores and saved preferences. A press leaves a touch held at the screen
/// centre, tracked in held, until a release ends it. Unknown commands are logged and skipped.
/// </summary>
public static class Commands
{
	/// <summary>
	/// True between a press and its release; a release with no press before it sends nothing.
	/// </summary>
	static bool held;

	public static void Run (string line)
	{
		string[] w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # return before the echo, so they never reach the
		// log.
		if (w.Length == 0 || w [0].StartsWith ("#")) return;
		Debug.Log ("> " + line.Trim ());
		switch (w [0]) {
		case "load": UnityHost.LoadScene (w [1]); break;
		case "wait": UnityHost.Wait (Num (w [1])); break;
		case "seed": UnityEngine.Random.InitState (int.Parse (w [1])); break;
		// With an object and a method, the words after them are rejoined into one argument: click
		// Shop PackageSelectionButton small passes "small". With a single word, a button is
		// pressed.
		case "click": if (w.Length >= 3) Call (w [1], w [2], w.Length > 3 ? string.Join (" ", w.Skip (3)) : null); else Press (w [1]); break;
		case "swipe":
			if (w.Length == 5) Swipe (new Vector2 (Num (w [1]), Num (w [2])), new Vector2 (Num (w [3]), Num (w [4])));
			else SwipeAcross (w [1]);
			break;
		case "press": Touch (TouchPhase.Began); held = true; break;
		case "release": if (held) { Touch (TouchPhase.Ended); held = false; } break;
		case "show": Show (); break;
		default: Debug.Log ("unknown command: " + w [0]); break;
		}
	}

	/// <summary>
	/// Invariant culture, so 0.5 parses the same under any machine locale.
	/// </summary>
	static float Num (string s) => float.Parse (s, CultureInfo.InvariantCulture);

	static GameObject Find (string name)
	{
		// Clones share their prefab's name: the first active one is meant.
		GameObject g = UnityHost.Objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy) ?? UnityHost.Find (name);
		if (g == null) Debug.Log ("no object named " + name);
		return g;
	}

	/// <summary>What a scene button's onClick does: the named public method of a script on the object.</summary>
	static void Call (string objectName, string method, string arg)
	{
		GameObject g = Find (objectName);
		if (g == null) return;
		foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour> ())
			foreach (MethodInfo m in mb.GetType ().GetMethods ().Where (m => m.Name == method && m.GetParameters ().Length == (arg == null ? 0 : 1))) {
				// The argument text is converted to the parameter's type, so "3" becomes the int 3
				// for an int parameter.
				object[] args = arg == null ? null : new[] { Convert.ChangeType (arg, m.GetParameters () [0].ParameterType, CultureInfo.InvariantCulture) };
				UnityHost.Guard (() => m.Invoke (mb, args), mb.GetType ().Name + "." + method);
				return;
			}
		Debug.Log ("no method " + method + " on " + objectName);
	}

	/// <summary>Presses the Button on the named object, or the list button whose text is the name.</summary>
	static void Press (string name)
	{
		// First the Button on an object of that name, else any Button one of whose direct children
		// has a Text equal to the name.
		Button b = Find (name)?.GetComponent<Button> ()
			?? UnityHost.Objects.Select (g => g.GetComponent<Button> ()).FirstOrDefault (x => x != null && x.gameObject.GetComponentsInChildrenText ().Contains (name));
		if (b == null) { Debug.Log ("no button " + name); return; }
		if (!b.gameObject.activeInHierarchy || !b.interactable) { Debug.Log ("button " + name + " can't be pressed now"); return; }
		b.onClick.Invoke ();
	}

	static void SwipeAcross (string objectName)
	{
		GameObject g = Find (objectName);
		if (g == null) return;
		BoxCollider c = g.GetComponent<BoxCollider> ();
		// Aims at the box collider's centre if there is one, else the pivot, and strokes 160
		// pixels across it: a point at (400, 300) gives 320 to 480 at y 300.
		Vector3 p = Camera.main.WorldToScreenPoint (c != null ? g.transform.TransformPoint (c.center) : g.transform.position);
		Swipe (new Vector2 (p.x - 80, p.y), new Vector2 (p.x + 80, p.y));
	}

	/// <summary>A fast stroke: touch down, a move halfway, lift, one frame each.</summary>
	static void Swipe (Vector2 from, Vector2 to)
	{
		Touch (TouchPhase.Began, from);
		Touch (TouchPhase.Moved, (from + to) / 2);
		Touch (TouchPhase.Ended, to);
	}

	static void Touch (TouchPhase phase, Vector2? at = null)
	{
		UnityHost.SetTouches (new Touch { phase = phase, position = at ?? new Vector2 (Screen.width / 2, Screen.height / 2) });
		UnityHost.Step ();
		// An untargeted Began leaves a Stationary touch at the centre for the following steps,
		// which is how press holds; any other touch is cleared after its step.
		if (phase == TouchPhase.Began && at == null) UnityHost.SetTouches (new Touch { phase = TouchPhase.Stationary, position = new Vector2 (Screen.width / 2, Screen.height / 2) });
		else UnityHost.SetTouches ();
	}

	static void Show ()
	{
		Debug.Log ($"scene: {UnityHost.SceneName}  time: {Time.time:F1}s  timeScale: {Time.timeScale}");
		GameObject canvas = UnityHost.Find ("Canvas");
		if (canvas != null)
			Debug.Log ("panels: " + string.Join (", ", canvas.transform.Cast<Transform> ().Where (t => t.gameObject.activeSelf && t.GetComponent<Button> () == null && t.GetComponent<Graphic> () == null).Select (t => t.name)));
		Debug.Log ("texts: " + string.Join (" | ", UnityHost.Objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Text> ())
			.Where (t => t != null && t.enabled && t.text != "").Select (t => t.name + "=" + t.text)));
		GameManager gm = GameManager.Instance;
		if (gm != null && UnityHost.Find ("GameManager") != null)
			Debug.Log ($"game: score {gm.GetScore ()}, minions {gm.GetMinionScore ()}, tortuga {gm.GetTortugaScore ()}, houdini {gm.GetHoudiniScore ()}, " +
				$"duelo {gm.GetDueloScore ()}, bombas {gm.GetBombasScore ()}, wave {gm.wave}, coins {gm.GetMonedas ()}, hero {gm.maki.GetComponent<Animator> ().state}{(gm.makiDeath ? " (dead)" : "")}");
		Debug.Log ("prefs: " + string.Join (", ", PlayerPrefs.All.Select (kv => kv.Key + "=" + kv.Value)));
	}

	static string[] GetComponentsInChildrenText (this GameObject g) =>
		g.transform.Cast<Transform> ().Select (t => t.gameObject.GetComponent<Text> ()?.text).ToArray ();
}
