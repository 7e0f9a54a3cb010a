using UnityEngine;

/// <summary>
/// Runs a game: starts and ends the run, counts each kind of kill for the HUD and the results, and
/// launches the music-timed events (odd waves the bomb round, even waves the boss duel).
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager Instance { get; private set; }

	public GameObject maki;
	public Vector3 bossPos;
	public int wave = 1;
	public bool tutorial;
	public bool makiDeath;
	public int numMoneda;
	public int mKillCount;

	public TrooperSpawner trooperSpawner;
	public CameraTransition cameraTransition;
	public DuelCamerasEffect duelCamerasEffect;
	public GameObject tutorialObject;
	public GameObject explosionesVFX;
	public BossColor bossColor;

	// ComboManager adds each kill's combo value here.
	public int score;
	int minions, tortugas, houdinis, bombas, duelos;
	bool dueloEvent;

	void Awake () {
		Instance = this;
	}

	void Start () {
		SoundFXManager.Instance.SetMusic ();
	}

	public void StartGame () {
		SoundFXManager.Instance.StartMusic ();
		// The swipe tutorial runs until Tutorial.RealNormalGame saves its flag; it starts the spawner itself.
		if (!PlayerPrefsX.GetBool ("SwipeTutorial")) {
			tutorial = true;
			tutorialObject.SetActive (true);
		} else {
			IniciaSpawn ();
		}
	}

	public void IniciaSpawn () {
		trooperSpawner.gameObject.SetActive (true);
	}

	public void incrementaMinion () {
		minions++;
		UIManager.Instance.UpdateScore ();
	}

	public void incrementaTortuga () {
		tortugas++;
		UIManager.Instance.UpdateScore ();
	}

	public void incrementaHoudini () {
		houdinis++;
		UIManager.Instance.UpdateScore ();
	}

	public void incrementaBombas () {
		bombas++;
		UIManager.Instance.UpdateScore ();
	}

	public int GetMinionScore () { return minions; }
	public int GetTortugaScore () { return tortugas; }
	public int GetHoudiniScore () { return houdinis; }
	public int GetBombasScore () { return bombas; }
	public int GetDueloScore () { return duelos; }
	public int GetScore () { return score; }
	public int GetMonedas () { return numMoneda; }

	/// <summary>
	/// A minion or Houdini reached the hero. Only the first call of a run ends it.
	/// </summary>
	public void KillMaki () {
		if (makiDeath) {
			return;
		}
		makiDeath = true;
		// The dead hero cuts no more; the next run's scene turns swipes on again.
		SwipeManager.Instance.canSwipe = false;
		trooperSpawner.StopSpawning ();
		AnimationManager.Instance.MakiMuerte ();
		StopMusic ();
	}

	/// <summary>
	/// Ends the run: music off, the death sound, and the results 2 s later.
	/// </summary>
	public void StopMusic () {
		SoundFXManager.Instance.StopMusic ();
		SoundFXManager.Instance.MakiDeath ();
		Invoke ("GameOver", 2f);
	}

	/// <summary>
	/// Adds this run's coins to the saved ones before the results show them.
	/// </summary>
	public void GameOver () {
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + numMoneda);
		PlayerPrefs.Save ();
		UIManager.Instance.ResultsUI ();
	}

	/// <summary>
	/// The music reached its tension time: a laser and explosions clear the minions, then the wave's event.
	/// </summary>
	public void CallLaunchEvent () {
		SoundFXManager.Instance.PlayLaser ();
		explosionesVFX.SetActive (true);
		trooperSpawner.StopSpawning ();
		trooperSpawner.killAllEnemies ();
		Invoke ("LaunchEvent", 2f);
	}

	public void LaunchEvent () {
		if (wave % 2 == 1) {
			cameraTransition.CameraTransitionToBombs ();
		} else {
			dueloEvent = true;
			bossColor.SelectRandomBoss ();
			cameraTransition.CameraTransitionToDuel ();
		}
	}

	/// <summary>
	/// Back on the minions after an event: a won duel is counted, spawning and the music start again.
	/// </summary>
	public void LaunchEventMinions () {
		if (dueloEvent) {
			dueloEvent = false;
			duelos++;
			UIManager.Instance.UpdateScore ();
		}
		trooperSpawner.StartSpawning ();
		SoundFXManager.Instance.StartMusic ();
	}

	public void BossEvent_PantallaDeDuelo () {
		duelCamerasEffect.CamerasEffect ();
	}

	public void BossEvent_RegresarPantallaDuelo () {
		cameraTransition.RegresarVistaDuelo ();
	}
}
