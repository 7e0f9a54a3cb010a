using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes and commands on a clean engine with its own save folder, and keeps the
/// game's log lines.
/// </summary>
public abstract class Harness : IDisposable
{
	protected readonly StringWriter log = new StringWriter ();
	readonly string dir = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N"));

	protected Harness ()
	{
		Application.persistentDataPath = dir;
		UnityHost.Reset ();
		Scenes.Register ();
		Debug.Out = log;
	}

	public void Dispose ()
	{
		Debug.Out = Console.Out;
		if (Directory.Exists (dir)) Directory.Delete (dir, true);
	}

	protected void Run (params string[] commands) { foreach (string c in commands) Commands.Run (c); }

	protected static GameObject Find (string name) => UnityHost.Find (name);
	protected static bool Active (string name) => Find (name)?.activeInHierarchy ?? false;
	protected static string Text (string name) => Find (name).GetComponent<UnityEngine.UI.Text> ().text;
	protected static GameManager Game => GameManager.Instance;
	protected int Count (string line) => log.ToString ().Split ('\n').Count (l => l.Trim () == line);

	/// <summary>Steps frames until the condition holds; fails after the given seconds.</summary>
	protected static void Until (Func<bool> condition, float seconds = 120)
	{
		for (float t = 0; !condition (); t += UnityHost.FrameTime) {
			Assert.True (t < seconds, "timed out");
			UnityHost.Step ();
		}
	}

	/// <summary>Plays the defence: cuts every trooper and Houdini that can be cut, until the condition holds.</summary>
	protected void Defend (Func<bool> condition, float seconds = 120, Func<GameObject, bool> spare = null)
	{
		Until (() => {
			foreach (GameObject g in UnityHost.Objects.Where (g => (g.tag == "Trooper" || g.tag == "Houdini") && g.activeInHierarchy && g.GetComponent<BoxCollider> ().enabled && !(spare?.Invoke (g) ?? false)).ToList ())
				if (g.activeInHierarchy && g.GetComponent<BoxCollider> ().enabled) Run ("swipe " + g.name);
			return condition ();
		}, seconds);
	}

	protected static SwipeDuel Duel => Find ("InputManager").GetComponent<SwipeDuel> ();
	protected static SoundFXManager Sound => SoundFXManager.Instance;

	/// <summary>A run under way: the menu's start button, then the fade.</summary>
	protected void StartRun (int seed = 5)
	{
		Menu (seed);
		Run ("click StartButton", "wait 1.5");
	}

	/// <summary>Defends until the music's event has brought the bomb round or the duel.</summary>
	protected void ToEvent () => Defend (() => Active ("BombaTutorial") || Active ("BombasSpawner") || Duel.enabled, 150);

	protected void CutBombs ()
	{
		foreach (GameObject b in UnityHost.Objects.Where (g => (g.tag == "Mecha" || g.tag == "MechaTut") && g.activeInHierarchy).ToList ()) Run ("swipe " + b.name);
	}

	/// <summary>A run played through its first bomb round (tutorial done) to the duel of wave 2.</summary>
	protected void ToDuel (bool duelTutorialDone = false)
	{
		PlayerPrefsX.SetBool ("BombsTutorial", true);
		PlayerPrefsX.SetBool ("DuelTutorial", duelTutorialDone);
		StartRun ();
		ToEvent ();
		Run ("wait 0.5");
		CutBombs ();
		Run ("wait 4");
		ToEvent ();
		Assert.True (Duel.enabled);
	}

	/// <summary>A seed whose first draw of 1..100 falls where wanted.</summary>
	protected static int Seed (Func<int, bool> wanted) =>
		Enumerable.Range (0, 10000).First (s => { UnityEngine.Random.InitState (s); return wanted (UnityEngine.Random.Range (1, 101)); });

	/// <summary>Waits for a trooper that can be cut and gives its name.</summary>
	protected static string ReadyTrooper ()
	{
		GameObject t = null;
		Until (() => (t = UnityHost.Objects.FirstOrDefault (g => g.tag == "Trooper" && g.activeInHierarchy && g.GetComponent<Trooper> ().readyAttack)) != null, 30);
		return t.name;
	}

	/// <summary>A new game on the menu with the swipe tutorial already done.</summary>
	protected void Menu (int seed = 1, bool tutorialDone = true)
	{
		if (tutorialDone) PlayerPrefsX.SetBool ("SwipeTutorial", true);
		Run ("seed " + seed, "load Fase1", "wait 0.2");
	}
}
