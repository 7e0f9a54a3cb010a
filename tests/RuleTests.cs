/*
 * Checks the rules the jobs rest on: bomb counts and fuses, a single explosion, the tank's shell,
 * combo scoring, duel timing, trophies, the ad banner, paid purchases and gashapon weapon prizes.
 * It uses the same Harness commands as the job tests. Several tests switch the bomb spawner on
 * directly or set Game's wave, score or coins, instead of playing up to that point. The two
 * helpers read the live bombs and the spawner's SpawnBombas.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests : Harness
{
	/// <summary>
	/// Counts only Mecha-tagged bombs, so the tutorial bomb tagged MechaTut is left out.
	/// </summary>
	int ActiveBombs => UnityHost.Objects.Count (g => g.tag == "Mecha" && g.activeInHierarchy);
	SpawnBombas Bombs => Find ("BombasSpawner").GetComponent<SpawnBombas> ();

	/// <summary>
	/// Switching the spawner on starts a round. Wave 1 gives 3 bombs with a 5 s fuse, wave 4 gives
	/// 6 with 8 s, and wave 9 gives 9 with 9 s.
	/// </summary>
	[Fact]
	public void BombCountAndFuseGrowWithTheWaveUpToNine ()
	{
		Menu ();
		Find ("BombasSpawner").SetActive (true);
		Assert.Equal (3, ActiveBombs);
		Assert.Equal (5f, Bombs.getTimeToBlow ());
		CutBombs ();
		Run ("wait 1.3");
		Assert.Equal (2, Game.wave);
		Game.wave = 4;
		Find ("BombasSpawner").SetActive (true);
		Assert.Equal (6, ActiveBombs);
		Assert.Equal (8f, Bombs.getTimeToBlow ());
		CutBombs ();
		Run ("wait 1.3");
		Game.wave = 9;
		Find ("BombasSpawner").SetActive (true);
		Assert.Equal (9, ActiveBombs);
		Assert.Equal (9f, Bombs.getTimeToBlow ());
	}

	/// <summary>
	/// A cut to Body 1 s in logs one boom and ends the run. Waiting past the flash must not log a
	/// second one, and the coins are saved once: 20 + 5 = 25.
	/// </summary>
	[Fact]
	public void ABlownBombEndsTheRunOnceAndSavesItsCoinsOnce ()
	{
		PlayerPrefs.SetInt ("Coins", 20);
		Menu ();
		Game.numMoneda = 5;
		Find ("BombasSpawner").SetActive (true);
		Run ("wait 1", "swipe Body");
		Assert.Equal (1, Count ("boom"));
		Run ("wait 4.5");
		Assert.True (Find ("FlashingBomb") == null);
		Run ("wait 3");
		Assert.Equal (1, Count ("boom"));
		Assert.Equal (25, PlayerPrefs.GetInt ("Coins"));
		Assert.True (Active ("ResultsUI"));
	}

	/// <summary>
	/// Defend spares tanks until one is ready. The first cut leaves it alive and unscored and
	/// pushes its shell, which shows as recorded forces on leftCol. The second cut scores it.
	/// </summary>
	[Fact]
	public void ATankLosesItsShellBeforeItDies ()
	{
		Menu (1);
		Game.wave = 2;
		Run ("click StartButton", "wait 1.5");
		GameObject tank = null;
		System.Func<GameObject, bool> isTank = g => g.GetComponent<Trooper> ()?.myType == Enemytype.Tank;
		Defend (() => (tank = UnityHost.Objects.FirstOrDefault (g => g.activeInHierarchy && isTank (g) && g.GetComponent<Trooper> ().readyAttack)) != null, spare: isTank);
		Run ("swipe " + tank.name);
		Assert.True (tank.activeSelf);
		Assert.Equal (0, Game.GetTortugaScore ());
		Assert.NotEmpty (tank.GetComponent<Trooper> ().caparazon.GetComponent<ArmorDeath> ().leftCol.forces);
		Run ("swipe " + tank.name);
		Assert.Equal (1, Game.GetTortugaScore ());
	}

	/// <summary>
	/// Two kills in a row score 1 + 2 = 3. A swipe between two screen points that cuts nothing
	/// resets the combo, so the next kill adds 1, for 4.
	/// </summary>
	[Fact]
	public void TheNthKillOfAComboScoresNAndAMissResetsIt ()
	{
		StartRun ();
		Run ("swipe " + ReadyTrooper ());
		Run ("swipe " + ReadyTrooper ());
		Assert.Equal (3, Game.GetScore ());
		Run ("swipe 100 1050 300 1050");
		Run ("swipe " + ReadyTrooper ());
		Assert.Equal (4, Game.GetScore ());
	}

	/// <summary>
	/// Releasing during the wait sign shows TooSoon. The hero dies, results follow, and the wave
	/// stays 2.
	/// </summary>
	[Fact]
	public void ADuelReleasedTooSoonIsLost ()
	{
		ToDuel ();
		Until (() => Active ("TutWaitSign"));
		Run ("press", "release", "wait 1");
		Assert.True (Active ("TooSoon"));
		Run ("wait 4.2");
		Assert.Equal ("MakiMuerteDuelo", Game.maki.GetComponent<Animator> ().state);
		Assert.True (Active ("ResultsUI"));
		Assert.Equal (2, Game.wave);
	}

	/// <summary>
	/// The swipe window is 6 s with the duel tutorial and 1.8 s without it. TooSlow appears about
	/// 0.8 s after the window closes, for example 1.8 + 0.8 = 2.6 s after SwipeSign, within 0.1 s.
	/// </summary>
	[Theory]
	[InlineData (false, "TutSwipeSign", 6f)]
	[InlineData (true, "SwipeSign", 1.8f)]
	public void ADuelNotReleasedInItsWindowIsTooSlow (bool tutorialDone, string sign, float window)
	{
		ToDuel (tutorialDone);
		Until (() => Active (sign), 15);
		float start = Time.time;
		Until (() => Active ("TooSlow"), 15);
		Assert.Equal (window + 0.8, Time.time - start, 0.1);
		Run ("wait 4.1");
		Assert.True (Active ("ResultsUI"));
	}

	[Fact]
	public void ADuelTouchHeldThroughItsWindowIsTooSlow ()
	{
		ToDuel (true);
		Until (() => Active ("WaitSign"), 15);
		Run ("press");
		// The assignment sets the run's coins to 5 and adds that 5 to the saved total expected at
		// the end.
		int coins = PlayerPrefs.GetInt ("Coins") + (Game.numMoneda = 5);
		Until (() => Active ("TooSlow"), 15);
		Run ("release", "wait 4.1");
		Assert.Equal ("MakiMuerteDuelo", Game.maki.GetComponent<Animator> ().state);
		Assert.True (Active ("ResultsUI"));
		Assert.Equal (coins, PlayerPrefs.GetInt ("Coins"));
	}

	/// <summary>
	/// Each tier resets the engine and opens the results directly. Below 200 no trophy exists, so
	/// the null-conditional yields null to match. 800 earns Bronce and Oro but not Plata.
	/// </summary>
	[Fact]
	public void TrophiesGoByScore ()
	{
		var tiers = new (int score, string material, string[] won)[] {
			(199, null, new string[0]), (200, "bronce", new[] { "Bronce" }), (400, "plata", new[] { "Bronce", "Plata" }), (800, "oro", new[] { "Bronce", "Oro" }) };
		foreach (var (score, material, won) in tiers) {
			UnityHost.Reset ();
			Menu ();
			Game.score = score;
			Run ("click UIManager ResultsUI");
			GameObject trophy = Find ("TrofeoShiba(Clone)");
			Assert.Equal (material, trophy?.GetComponent<MeshRenderer> ().material.name);
			Assert.Equal (won, new[] { "Bronce", "Plata", "Oro" }.Where (PlayerPrefsX.GetBool));
		}
	}

	/// <summary>
	/// With no ad available, the banner is dimmed to alpha 0.08 and clicking it does not open AdUI.
	/// </summary>
	[Fact]
	public void WithNoAdReadyTheBannerIsDimmed ()
	{
		Advertisement.available = false;
		StartRun ();
		Until (() => Active ("ResultsUI"), 40);
		Assert.Equal (0.08f, Find ("AdBanner").GetComponent<Image> ().color.a, 3);
		Run ("click AdBanner");
		Assert.False (Active ("AdUI"));
	}

	/// <summary>
	/// An unpaid SKU gives nothing and closes the wait panel within 0.2 s. After MarkPurchased, the
	/// same SelectionButton click grants 150 coins, or acquires and equips slashSpecial2 as the
	/// fire sword.
	/// </summary>
	[Fact]
	public void AStorePurchaseIsUnpaidUnlessTheTestPays ()
	{
		Run ("load Tienda", "wait 0.5", "click StoreButton", "click Pack_small", "click SelectionButton", "wait 0.2");
		Assert.Equal (0, PlayerPrefs.GetInt ("Coins"));
		Assert.False (Active ("WaitPanel"));
		AndroidInAppPurchaseManager.instance.MarkPurchased ("shiba.smallcoin");
		Run ("click SelectionButton", "wait 0.2");
		Assert.Equal (150, PlayerPrefs.GetInt ("Coins"));
		Run ("click WeaponsButton", "click slashSpecial2", "click SelectionButton", "wait 0.2");
		Assert.False (Serializer.Load<Dictionary<string, Permanent>> () ["slashSpecial2"].acquired);
		AndroidInAppPurchaseManager.instance.MarkPurchased ("shiba.slashspecial2");
		Run ("click SelectionButton", "wait 0.2");
		Assert.True (Serializer.Load<Dictionary<string, Permanent>> () ["slashSpecial2"].acquired);
		Assert.Equal ("slash_fireSword_SET3", PlayerPrefs.GetString ("CurrentWeapon"));
	}

	/// <summary>
	/// Tienda is loaded first to save the catalogue. A draw of 91..95 wins a Normal weapon and
	/// 96..100 an Especial one. Single fails unless exactly one acquired entry of that kind remains
	/// once the three excluded names are set aside.
	/// </summary>
	[Theory]
	[InlineData (91, 95, Permanent.Modalidad.Normal)]
	[InlineData (96, 100, Permanent.Modalidad.Especial)]
	public void GashaponWeaponPrizesAreAcquiredSavedAndEquipped (int from, int to, Permanent.Modalidad kind)
	{
		Run ("load Tienda", "wait 0.1", "load Gashapon", "wait 0.1");
		int seed = Seed (n => n >= from && n <= to);
		Run ("seed " + seed, "click GashaponButton", "wait 12.5");
		Permanent prize = Serializer.Load<Dictionary<string, Permanent>> ().Values.Single (p => p.acquired && p.modalidad == kind && p.nombre != "slashing4" && p.nombre != "piercing6" && p.nombre != "blunt4");
		Assert.Equal (prize.nombrePantalla, Text ("WeaponName"));
		Assert.True (Active ("WeaponLabel"));
		Run ("click EquipButton");
		Assert.Equal (prize.resourceName, PlayerPrefs.GetString ("CurrentWeapon"));
		Assert.Equal (prize.personaje.ToString (), PlayerPrefs.GetString ("CurrentCharacter"));
	}
}
