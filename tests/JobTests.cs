/*
 * Drives the game as a player would, with one xUnit Fact per job. Each test sends text commands
 * through Harness.Run (load, wait, click, swipe, press, release, seed), then checks active
 * objects, UI text, PlayerPrefs, the saved catalogue and the captured log. xUnit builds a new
 * instance for every test, so the Harness constructor gives each one a reset engine, freshly
 * registered scenes and an empty save folder. The waits after loads and clicks let start-up code
 * and timers run before the asserts. Until and Defend step frames until a condition holds and fail
 * with "timed out" when the time runs out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, driven as a player drives it.</summary>
public class JobTests : Harness
{
	/// <summary>
	/// Loading Logo logs the intro movie and reaches Fase1 within 0.2 s. The customization panel is
	/// hidden on that first menu and shown on the second load of Fase1 in the same save folder.
	/// </summary>
	[Fact]
	public void StartUpPlaysTheIntroThenTheMenuAndCustomizationFromTheSecondStart ()
	{
		Run ("load Logo", "wait 0.2");
		Assert.Contains ("[movie] dorvevik_intro_comp_android.mp4", log.ToString ());
		Assert.Equal ("Fase1", UnityHost.SceneName);
		Assert.True (Active ("MenuUI"));
		Assert.False (Active ("CustomizationPanel"));
		Assert.True (Sound.menuSource.isPlaying);
		// The position of the one active stage among the three names must equal the saved Stage
		// value. FindIndex gives -1 when none of them is active.
		Assert.Equal (PlayerPrefs.GetInt ("Stage"), new[] { "JardinZen", "Playa", "Ciudad" }.ToList ().FindIndex (Active));
		Run ("load Fase1", "wait 0.2");
		Assert.True (Active ("CustomizationPanel"));
	}

	/// <summary>
	/// Mutes both channels from settings, then reloads Fase1 to check that the mute state and the
	/// disabled sprites come back from the saved choice. A further MusicButton click unmutes the
	/// music.
	/// </summary>
	[Fact]
	public void SettingsMuteMusicAndEffectsAndKeepTheChoiceForTheNextStart ()
	{
		Menu ();
		Run ("click SettingsButton", "click MusicButton", "click SoundFXButton");
		Assert.True (Sound.musica.mute && Sound.swordSlash.mute);
		Assert.Equal ("musicDisabled", Find ("MusicButton").GetComponent<Image> ().sprite.name);
		Run ("click CloseSettingsButton");
		Assert.False (Active ("SettingsUI"));
		Assert.True (Active ("MenuUI"));
		Run ("load Fase1", "wait 0.2");
		Assert.True (Sound.musica.mute && Sound.boton.mute);
		Assert.Equal ("soundDisabled", Find ("SoundFXButton").GetComponent<Image> ().sprite.name);
		Run ("click SettingsButton", "click MusicButton");
		Assert.False (Sound.musica.mute);
	}

	/// <summary>
	/// With tutorialDone false, Menu leaves SwipeTutorial unset. The tutorial trooper appears while
	/// the spawner stays off, and the hand's rotation changes within 0.2 s. Cutting the trooper
	/// saves the flag, ends Game.tutorial and starts the spawner, so the next run shows no Tutorial
	/// object.
	/// </summary>
	[Fact]
	public void SwipeTutorialRunsOnTheFirstRunOnly ()
	{
		Menu (5, tutorialDone: false);
		Run ("click StartButton");
		Until (() => Active ("TrooperTutorial") && Find ("TrooperTutorial").GetComponent<BoxCollider> ().enabled);
		Assert.True (Active ("SwipeMessage"));
		Quaternion hand = Find ("SwipeHand").transform.localRotation;
		Run ("wait 0.2");
		Assert.NotEqual (hand, Find ("SwipeHand").transform.localRotation);
		Assert.False (Active ("TrooperSpawner"));
		Run ("swipe TrooperTutorial", "wait 1.5");
		Assert.True (PlayerPrefsX.GetBool ("SwipeTutorial"));
		Assert.False (Game.tutorial);
		Assert.True (Active ("TrooperSpawner"));
		Run ("load Fase1", "wait 0.2", "click StartButton", "wait 1.5");
		Assert.False (Active ("Tutorial"));
		Assert.True (Active ("TrooperSpawner"));
	}

	/// <summary>
	/// ReadyTrooper waits up to 30 s for a trooper whose readyAttack is true. One cut gives score 1
	/// and the hero's attack animation; the run then plays on until makiDeath.
	/// </summary>
	[Fact]
	public void MinionsAreCutByASwipeAndKillTheHeroWhenTheyReachHim ()
	{
		StartRun ();
		Run ("swipe " + ReadyTrooper ());
		Assert.Equal (1, Game.GetMinionScore ());
		Assert.Equal ("Minions: 1", Text ("MinionScore"));
		Assert.Equal ("MakiAtaque", Game.maki.GetComponent<Animator> ().state);
		// The hero has turned toward his kill; the next trooper still reaches him at his side.
		Until (() => Game.makiDeath, 30);
		// Picks the trooper within 1.5 units of the hero on x. Swiping it after the death must
		// leave the score at 1, and results show 2.1 s later.
		GameObject killer = UnityHost.Objects.First (g => g.tag == "Trooper" && g.activeInHierarchy && System.Math.Abs (g.transform.position.x - Game.maki.transform.position.x) < 1.5f);
		Run ("swipe " + killer.name);
		Assert.Equal (1, Game.GetMinionScore ());
		Run ("wait 2.1");
		Assert.True (Active ("ResultsUI"));
	}

	/// <summary>
	/// Defends until the log holds the laser line. By then the music is at 39 s or later, the
	/// explosions are shown, and every trooper's collider is off. The bomb tutorial follows within
	/// 4.1 s.
	/// </summary>
	[Fact]
	public void TheMusicsTensionTimeBringsTheLaserThenTheWavesEvent ()
	{
		StartRun ();
		Defend (() => log.ToString ().Contains ("LAAASER"));
		Assert.True (Sound.musica.time >= 39);
		Assert.True (Active ("ExplosionesVFX"));
		Assert.DoesNotContain (UnityHost.Objects, g => g.tag == "Trooper" && g.GetComponent<BoxCollider> ().enabled);
		Run ("wait 4.1");
		Assert.True (Active ("BombaTutorial"));
	}

	/// <summary>
	/// The first CutBombs cuts the tutorial bomb, tagged MechaTut. 1.3 s later three Mecha bombs
	/// are live, and cutting them scores 3. 3.5 s after that the wave is 2, swiping is back on and
	/// the music has restarted (under 2 s in).
	/// </summary>
	[Fact]
	public void BombTutorialThenTheRoundAndBackToTheMinions ()
	{
		StartRun ();
		ToEvent ();
		Run ("wait 0.5");
		Assert.True (Active ("BombaTutorial"));
		CutBombs ();
		Run ("wait 1.3");
		Assert.Equal (3, UnityHost.Objects.Count (g => g.tag == "Mecha" && g.activeInHierarchy));
		CutBombs ();
		Assert.Equal (3, Game.GetBombasScore ());
		Run ("wait 3.5");
		Assert.Equal (2, Game.wave);
		Assert.True (Find ("InputManager").GetComponent<SwipeManager> ().enabled);
		Assert.True (Sound.musica.time < 2);
		Assert.True (Active ("PauseButton"));
	}

	/// <summary>
	/// Pressing at the wait sign and releasing once the swipe sign shows wins the duel. The GiraVFX
	/// is not done before the release. 6.5 s later the boss is dead, the wave is 3, the duel score
	/// is 1 and the duel tutorial is saved as done.
	/// </summary>
	[Fact]
	public void DuelWonWhenTheTouchIsReleasedInTheWindow ()
	{
		ToDuel ();
		Until (() => Active ("TutWaitSign"));
		Run ("press");
		Until (() => Active ("TutSwipeSign"));
		Assert.False (Find ("DrawTouchFather").GetComponent<GiraVFX> ().done);
		Run ("release", "wait 6.5");
		Assert.Equal ("BossMuerte", Find ("MakiMalo").GetComponent<Animator> ().state);
		Assert.Equal (3, Game.wave);
		Assert.Equal ("Duelo: 1", Text ("DueloScore"));
		Assert.True (PlayerPrefsX.GetBool ("DuelTutorial"));
	}

	/// <summary>
	/// Wave 3 is set before Start, so the run begins there. Houdini's position differs between 0.3
	/// s and 1.1 s after he appears. One cut once his collider is on scores him. The second Defend
	/// spares him, so he strikes, kills the hero and his material turns red (r 1, g 0 to three
	/// places).
	/// </summary>
	[Fact]
	public void HoudiniJumpsAboutThenStrikesUnlessCut ()
	{
		Menu ();
		Game.wave = 3;
		Run ("click StartButton", "wait 1.5");
		Defend (() => Active ("Houdini"));
		Run ("wait 0.3");
		Vector3 first = Find ("Houdini").transform.position;
		Run ("wait 0.8");
		Assert.NotEqual (first, Find ("Houdini").transform.position);
		Until (() => Find ("Houdini").GetComponent<BoxCollider> ().enabled);
		Run ("swipe Houdini");
		Assert.Equal ("Houdini: 1", Text ("HoudiniScore"));
		Defend (() => Game.makiDeath, 60, spare: g => g.tag == "Houdini");
		Assert.Equal ("Ataque", Find ("Houdini").GetComponent<Animator> ().state);
		Assert.Equal (1f, Find ("Houdini").GetComponent<HoudiniTrooper> ().myMaterial.color.r, 3);
		Assert.Equal (0f, Find ("Houdini").GetComponent<HoudiniTrooper> ().myMaterial.color.g, 3);
		// From wave 12 on he comes every 2 s.
		Menu ();
		Game.wave = 13;
		Run ("click StartButton", "wait 1.5");
		Defend (() => Active ("Houdini"), 5);
	}

	/// <summary>
	/// Seed 3 at wave 2 brings Happosai within 25 s. The first cut drops Coin1, and his speed is
	/// 2.2 either way. Further cuts run while his collider is on and leave 10 or 11 coins. Because
	/// the save folder starts empty, the saved Coins equal the run's coins and the results read "0
	/// + N".
	/// </summary>
	[Fact]
	public void HapposaiGivesACoinASlashAndTheCoinsAreSaved ()
	{
		Menu (3);
		Game.wave = 2;
		Run ("click StartButton", "wait 1.5");
		Defend (() => Active ("Happosai"), 25);
		Run ("wait 0.2", "swipe Happosai");
		Assert.True (Active ("Coin1"));
		float speed = Find ("Happosai").GetComponent<Happosai> ().speed;
		Assert.Equal (2.2f, System.Math.Abs (speed), 3);
		while (Find ("Happosai").GetComponent<BoxCollider> ().enabled) Run ("swipe Happosai");
		Assert.InRange (Game.numMoneda, 10, 11);
		Run ("wait 1.1");
		Assert.False (Active ("Happosai"));
		Until (() => Active ("ResultsUI"), 40);
		Assert.Equal (Game.numMoneda, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("0 + " + Game.numMoneda, Text ("ResultCoins"));
	}

	/// <summary>
	/// While paused, Time.time does not move through a 1 s wait, the music stops and swiping is
	/// off. A second click on PauseButton restores all three.
	/// </summary>
	[Fact]
	public void PauseStopsTimeMusicAndSwipesUntilPressedAgain ()
	{
		StartRun ();
		Run ("click PauseButton");
		float t = Time.time;
		Run ("wait 1");
		Assert.Equal (t, Time.time);
		Assert.True (Active ("PausePanel"));
		Assert.False (Sound.musica.isPlaying);
		Assert.False (SwipeManager.Instance.canSwipe);
		Run ("click PauseButton", "wait 1");
		Assert.True (Time.time > t);
		Assert.True (Sound.musica.isPlaying && SwipeManager.Instance.canSwipe);
	}

	/// <summary>
	/// Starts with 40 saved coins and sets score 250 and 7 coins directly. The results show "40 +
	/// 7", then "47" after 2.1 s, and 250 earns Bronce. Replay restarts the run, Home returns to
	/// the menu, and Customize loads Tienda.
	/// </summary>
	[Fact]
	public void ResultsShowTheRunAndTheirButtonsLeadOn ()
	{
		PlayerPrefs.SetInt ("Coins", 40);
		StartRun ();
		Game.numMoneda = 7;
		Game.score = 250;
		Until (() => Active ("ResultsUI"), 40);
		Assert.Equal ("250", Text ("ResultScore"));
		Assert.Equal ("40 + 7", Text ("ResultCoins"));
		Assert.Equal ("1", Text ("ResultWave"));
		Run ("wait 2.1");
		Assert.Equal ("47", Text ("ResultCoins"));
		Assert.True (PlayerPrefsX.GetBool ("Bronce"));
		Run ("click ReplayButton", "wait 0.2");
		Assert.True (Active ("InGameUI") && Active ("TrooperSpawner"));
		Until (() => Active ("ResultsUI"), 40);
		Run ("click HomeButton", "wait 0.1");
		Assert.True (Active ("MenuUI"));
		Run ("click CustomizeButton", "wait 0.1");
		Assert.Equal ("Tienda", UnityHost.SceneName);
	}

	/// <summary>
	/// With an ad available the banner is interactable. Clicking it opens AdUI, and watching the ad
	/// loads the Gashapon scene.
	/// </summary>
	[Fact]
	public void RewardedAdLeadsToTheGashapon ()
	{
		StartRun ();
		Until (() => Active ("ResultsUI"), 40);
		Assert.True (Find ("AdBanner").GetComponent<Button> ().interactable);
		Run ("click AdBanner");
		Assert.True (Active ("AdUI"));
		Run ("click WatchAdButton", "wait 0.1");
		Assert.Equal ("Gashapon", UnityHost.SceneName);
	}

	/// <summary>
	/// Seed finds the first seed whose first Range(1, 101) draw meets the condition. So each "seed"
	/// command comes just before the click whose draw it must set. A draw of 70 or less takes the
	/// coins from 5 to 15, shown as "5 + 10". Two seconds after the next click they are still 15,
	/// and after the click seeded for 71..90 they reach 40.
	/// </summary>
	[Fact]
	public void GashaponDrawsOnePrizeAtATime ()
	{
		PlayerPrefs.SetInt ("Coins", 5);
		Run ("load Gashapon", "wait 0.1");
		Run ("seed " + Seed (n => n <= 70), "click GashaponButton", "wait 5");
		Assert.True (Find ("GashaponSphere").activeSelf);
		Run ("wait 3.8");
		Assert.Equal (15, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("5 + 10", Text ("CoinText"));
		Run ("click GashaponUI ClickGashapon", "wait 2");
		Assert.Equal (15, PlayerPrefs.GetInt ("Coins"));
		Run ("wait 3", "seed " + Seed (n => n > 70 && n <= 90), "click GashaponUI ClickGashapon", "wait 9");
		Assert.Equal (40, PlayerPrefs.GetInt ("Coins"));
		Run ("click HomeButton", "wait 0.1");
		Assert.Equal ("Fase1", UnityHost.SceneName);
	}

	/// <summary>
	/// Opening Tienda saves a 39-entry catalogue. Buying blunt1 (Giant Axe, 70) from 100 coins
	/// leaves 30, equips the axe with Tuna and marks it acquired. blunt2, also 70, is refused at 30
	/// coins. slashing4 switches the character to Banana, and on reload blunt1 offers Equip again.
	/// </summary>
	[Fact]
	public void ShopBuildsTheCatalogueSellsForCoinsAndEquips ()
	{
		PlayerPrefs.SetInt ("Coins", 100);
		PlayerPrefs.SetString ("CurrentWeapon", "slash_katana_SET1");
		Run ("load Tienda", "wait 0.5");
		var catalogue = Serializer.Load<Dictionary<string, Permanent>> ();
		Assert.Equal (39, catalogue.Count);
		Run ("click blunt1");
		Assert.Equal ("Giant Axe", Text ("ItemName"));
		Assert.Equal ("70", Text ("Price"));
		Run ("click SelectionButton");
		Assert.Equal (30, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("Equipped", Text ("Action"));
		Assert.Equal ("blunt_axe_SET1", PlayerPrefs.GetString ("CurrentWeapon"));
		Assert.Equal ("Tuna", PlayerPrefs.GetString ("CurrentCharacter"));
		Assert.True (Find ("TunaEquipped").GetComponent<Image> ().enabled);
		Assert.True (Serializer.Load<Dictionary<string, Permanent>> () ["blunt1"].acquired);
		Run ("click blunt2", "click SelectionButton");
		Assert.Equal (30, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("70", Text ("Price"));
		Run ("click slashing4", "click SelectionButton");
		Assert.Equal ("Banana", PlayerPrefs.GetString ("CurrentCharacter"));
		Assert.True (Find ("BananaEquipped").GetComponent<Image> ().enabled);
		Run ("load Tienda", "wait 0.1", "click blunt1");
		Assert.Equal ("Equip", Text ("Action"));
		Run ("click ReturnButton", "wait 0.1");
		Assert.Equal ("Fase1", UnityHost.SceneName);
	}

	/// <summary>
	/// Tienda is loaded first so the catalogue file exists. Each Restore resets the engine, marks
	/// the given SKUs as paid, and presses Restore Purchases from settings; the panel must be gone
	/// within 0.2 s. With nothing paid, no money item is acquired. The two SKUs unlock four
	/// specials and the foodBundle flag, leaving five money items unowned.
	/// </summary>
	[Fact]
	public void RestorePurchasesGivesBackWhatTheStoreHoldsAsPaid ()
	{
		Run ("load Tienda", "wait 0.5");
		// A new launch: the billing plug-in knows nothing until the restore connects it.
		void Restore (params string[] paid)
		{
			UnityHost.Reset ();
			foreach (string sku in paid) AndroidInAppPurchaseManager.instance.MarkPurchased (sku);
			Menu ();
			Run ("click SettingsButton", "click RestorePurchasesButton");
			Assert.True (Active ("RestoringPurchasesPanel"));
			Run ("wait 0.2");
			Assert.False (Active ("RestoringPurchasesPanel"));
		}
		Restore ();
		Assert.DoesNotContain (Serializer.Load<Dictionary<string, Permanent>> ().Values, p => p.modalidad == Permanent.Modalidad.Dinero && p.acquired);
		Restore ("shiba.foodbundle", "shiba.piercingspecial4");
		var catalogue = Serializer.Load<Dictionary<string, Permanent>> ();
		Assert.True (catalogue ["slashSpecial3"].acquired && catalogue ["piercingSpecial5"].acquired && catalogue ["bluntSpecial3"].acquired);
		Assert.True (catalogue ["piercingSpecial4"].acquired);
		Assert.True (PlayerPrefsX.GetBool ("foodBundle"));
		Assert.Equal (5, catalogue.Values.Count (p => p.modalidad == Permanent.Modalidad.Dinero && !p.acquired));
	}

	/// <summary>
	/// The equipped weapon sets the scene when Fase1 loads. dogeSword gives the night skybox and
	/// disco lights, and glitch gives the day skybox with no Vaina. The Tempura weapon with Avocado
	/// sets the effort sound's pitch to 1.5 and shows a Tempura child on the cut trooper.
	/// </summary>
	[Fact]
	public void WeaponsChangeTheRun ()
	{
		PlayerPrefs.SetString ("CurrentWeapon", "slash_dogeSword_SET2");
		Menu ();
		Assert.Equal ("skybox_Night", RenderSettings.skybox.name);
		Assert.True (Active ("DiscoModeLights"));
		PlayerPrefs.SetString ("CurrentWeapon", "slash_glitch_SET2");
		Run ("load Fase1", "wait 0.1");
		Assert.Null (Find ("Vaina"));
		Assert.Equal ("skybox_Day", RenderSettings.skybox.name);
		PlayerPrefs.SetString ("CurrentWeapon", "slash_TempuraTransform_SET2");
		PlayerPrefs.SetString ("CurrentCharacter", "Avocado");
		Run ("load Fase1", "wait 0.1", "click StartButton", "wait 1.5");
		Assert.Equal (1.5f, Sound.esfuerzo.pitch);
		string trooper = ReadyTrooper ();
		Run ("swipe " + trooper);
		Assert.True (Find (trooper).transform.Find ("Tempura").gameObject.activeSelf);
		// The fork's big heads, on the bosses' first appearance too.
		PlayerPrefs.SetString ("CurrentWeapon", "piercing_fork_SET2");
		Menu (3);
		Game.wave = 3;
		Run ("click StartButton", "wait 1.5");
		Defend (() => Active ("Happosai"), 25);
		Defend (() => Active ("Houdini"), 25);
		Run ("wait 0.1");
		// The fork scales both bosses' heads to 2 on their first appearance.
		Assert.Equal (new Vector3 (2, 2, 2), Find ("HappoHead").transform.localScale);
		Assert.Equal (new Vector3 (2, 2, 2), Find ("HoudiniHead").transform.localScale);
	}

	[Fact]
	public void ArrowWavesAreCutOrKillTheHero ()
	{
		// Seed 4 fixes the Dif1 arrow layout that the spacing check below reads.
		Run ("seed 4", "load Dif1", "wait 0.3");
		var arrows = UnityHost.Objects.Where (g => g.tag == "Obstaculo").Select (g => g.transform.position).ToList ();
		Assert.True (arrows.Count >= 3);
		Vector3 step = arrows [1] - arrows [0];
		// Zip pairs each arrow with the one before it, so positions 0, 2 and 4 on x give
		// differences 2 and 2. Every difference must equal the first exactly.
		Assert.True (arrows.Skip (1).Zip (arrows, (a, b) => a - b).All (d => d == step));
		// Every wave cut in time, until the waves are over and the event comes.
		Until (() => {
			while (UnityHost.Objects.Any (g => g.tag == "Obstaculo" && g.activeInHierarchy)) Run ("swipe Flecha(Clone)");
			return Active ("BombaTutorial");
		});
		Assert.DoesNotContain ("perdiste", log.ToString ());
		// Dif3Button sets a wait of 3 s between arrows, and an uncut wave then logs "perdiste" and
		// kills the hero.
		Run ("click Dif3Button", "wait 3.3");
		Assert.Equal (3f, Find ("SpawnObstacleTest").GetComponent<SpawnObstacleTest> ().tiempoEspera);
		Assert.Contains ("perdiste", log.ToString ());
		Assert.Equal ("MakiMuerte", Game.maki.GetComponent<Animator> ().state);
	}

	/// <summary>
	/// A cloud moves toward +x within 1 s on the menu with no input, and ThrownCoin is gone 4 s
	/// after load.
	/// </summary>
	[Fact]
	public void SceneryRunsByItself ()
	{
		Menu ();
		float x = Find ("Nube1").transform.position.x;
		Run ("wait 1");
		Assert.True (Find ("Nube1").transform.position.x > x);
		Run ("wait 3");
		Assert.Null (Find ("ThrownCoin"));
	}
}

/// <summary>
/// Matches by name among what the Transform enumerates (in Unity, its direct children). First
/// throws when no child matches, so a test fails rather than getting null.
/// </summary>
static class TransformFind
{
	public static Transform Find (this Transform t, string name) => t.Cast<Transform> ().First (c => c.name == name);
}
