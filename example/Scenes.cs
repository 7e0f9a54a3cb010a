// The scenes the scripts load, built as the Unity editor's scenes would hold them: the objects the
// scripts look up, their public fields set as the inspector would, and blank placeholders for art
// and sound (clips with a length).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Fills UnityHost.Scenes with one builder per scene name; loading a name runs its builder, which
/// creates the objects the scene's scripts look up and sets their public fields by hand. Game
/// builds the whole run (managers, stage, hero, enemies, UI, tutorials, duel and bomb rounds) and
/// returns the hero, which Arrows reuses to add the arrow waves of Dif1 to Dif3. Tienda and
/// Gashapon build the shop and the capsule machine. The helpers Go, Box, Label, Click and Fill do
/// the repeated work, and Fill touches only fields that are still null, so anything set before it
/// is kept.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program.Main calls this before loading anything and uses these keys to tell whether an
	/// argument is a scene or a command file.
	/// </summary>
	public static void Register ()
	{
		UnityHost.Scenes ["Logo"] = () => Go ("Logo").AddComponent<PlayLogo> ();
		// The loading scene builds only its text, then asks for Fase1 from inside its own builder.
		UnityHost.Scenes ["LoadingScreen"] = () => { Go ("LoadingText"); Application.LoadLevel ("Fase1"); };
		UnityHost.Scenes ["Fase1"] = () => Game ();
		UnityHost.Scenes ["Tienda"] = Tienda;
		UnityHost.Scenes ["Gashapon"] = Gashapon;
		// The three difficulties differ only in the wait passed to the arrow waves: 5, 4 and 3.
		UnityHost.Scenes ["Dif1"] = () => Arrows (5f);
		UnityHost.Scenes ["Dif2"] = () => Arrows (4f);
		UnityHost.Scenes ["Dif3"] = () => Arrows (3f);
	}

	// ---------- helpers ----------

	static GameObject Go (string name, GameObject parent = null, Vector3? pos = null, bool active = true, string tag = null)
	{
		// A child of a RectTransform gets one too, so everything under a Canvas is a UI object;
		// other objects get a plain Transform.
		GameObject g = new GameObject (name, parent != null && parent.transform is RectTransform ? new[] { typeof (RectTransform) } : new Type[0]);
		// worldPositionStays is false, so the local position set next is measured from the parent.
		if (parent != null) g.transform.SetParent (parent.transform, false);
		if (pos.HasValue) g.transform.localPosition = pos.Value;
		if (tag != null) g.tag = tag;
		if (!active) g.SetActive (false);
		return g;
	}

	static BoxCollider Box (GameObject g, Vector3 center, Vector3 size, bool trigger = false)
	{
		BoxCollider c = g.AddComponent<BoxCollider> ();
		c.center = center; c.size = size; c.isTrigger = trigger;
		return c;
	}

	static Text Label (string name, GameObject parent, string text = "")
	{
		Text t = Go (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	/// <summary>
	/// The button gets an Image beside it and its action on onClick, which is what Commands.Press
	/// invokes; passing active false builds it hidden.
	/// </summary>
	static Button Click (string name, GameObject parent, UnityAction action, bool active = true)
	{
		GameObject g = Go (name, parent, null, active);
		g.AddComponent<Image> ();
		Button b = g.AddComponent<Button> ();
		b.onClick.AddListener (action);
		return b;
	}

	/// <summary>
	/// The inspector's share of the work: every unset sound, sprite or material field gets a blank
	/// placeholder, and every unset AudioSource field a child object with its own source.
	/// </summary>
	static T Fill<T> (T c, float clipLength = 2f) where T : Component
	{
		// Reads the public instance fields of the static type T, so the type the caller declares
		// decides which fields are seen.
		foreach (FieldInfo f in typeof (T).GetFields (BindingFlags.Instance | BindingFlags.Public)) {
			// Fields already set are skipped: a caller that needs a particular clip or source sets
			// it before calling Fill.
			if (f.GetValue (c) != null) continue;
			if (f.FieldType == typeof (AudioClip)) f.SetValue (c, new AudioClip (f.Name, clipLength));
			else if (f.FieldType == typeof (AudioClip[])) f.SetValue (c, Enumerable.Range (0, 10).Select (i => new AudioClip (f.Name + i, 1f)).ToArray ());
			else if (f.FieldType == typeof (Sprite)) f.SetValue (c, new Sprite { name = f.Name });
			else if (f.FieldType == typeof (Material)) f.SetValue (c, new Material (f.Name));
			else if (f.FieldType == typeof (AudioSource)) f.SetValue (c, Go (f.Name, c.gameObject).AddComponent<AudioSource> ());
		}
		return c;
	}

	static Camera MainCamera (Vector3 pos, Quaternion rot)
	{
		// Tagged MainCamera, the tag Camera.main looks for; Commands.SwipeAcross projects through
		// that camera.
		GameObject cam = Go ("Main Camera", null, pos, true, "MainCamera");
		cam.transform.rotation = rot;
		cam.AddComponent<Camera> ();
		return cam.GetComponent<Camera> ();
	}

	// ---------- Fase1: the game ----------

	public static readonly Vector3 CameraPos = new Vector3 (0, 6, -12);
	/// <summary>
	/// A 20 degree pitch down from a point 6 up and 12 back; the camera markers, the tutorial
	/// camera and the bomb camera reuse this pose or position.
	/// </summary>
	public static readonly Quaternion CameraRot = Quaternion.Euler (20, 0, 0);

	/// <summary>
	/// Returns the hero so that Arrows can hand him to its swipe handler.
	/// </summary>
	static GameObject Game ()
	{
		// Managers first, GameManager before UIManager, so that their Start runs first.
		GameManager gm = Go ("GameManager").AddComponent<GameManager> ();
		UIManager ui = Fill (Go ("UIManager").AddComponent<UIManager> ());
		GameObject sfxGo = Go ("SoundFXManager");
		sfxGo.AddComponent<AudioSource> ().loop = true;
		SoundFXManager sfx = sfxGo.AddComponent<SoundFXManager> ();
		// The ambience clips are set before Fill, so they keep their 30 s length instead of Fill's
		// 2 s default.
		sfx.ambientalZen = new AudioClip ("ambientalZen", 30); sfx.ambientalPlaya = new AudioClip ("ambientalPlaya", 30); sfx.ambientalCiudad = new AudioClip ("ambientalCiudad", 30);
		// The level music is longer than its tension time (52, 39, 43 s) and loops.
		sfx.musicaZen = new AudioClip ("musicaZen", 180); sfx.musicaPlaya = new AudioClip ("musicaPlaya", 180); sfx.musicaCiudad = new AudioClip ("musicaCiudad", 180);
		sfx.menuSound = new AudioClip ("menuSound", 60);
		// musica and menuSource are used only after Fill, which creates any AudioSource field
		// still null.
		Fill (sfx);
		sfx.musica.loop = true; sfx.menuSource.loop = true;
		ComboManager combo = Go ("ComboManager").AddComponent<ComboManager> ();
		AnimationManager anims = Go ("AnimationManager").AddComponent<AnimationManager> ();
		EffectsManager effects = Go ("EffectsManager").AddComponent<EffectsManager> ();

		Camera cam = MainCamera (CameraPos, CameraRot);
		CameraTransition camTrans = cam.gameObject.AddComponent<CameraTransition> ();
		cam.gameObject.AddComponent<ShakeCamera> ();

		// Stage.
		StagesManager stages = Fill (Go ("StagesManager").AddComponent<StagesManager> ());
		stages.jardinZen = Go ("JardinZen"); stages.playa = Go ("Playa"); stages.ciudad = Go ("Ciudad");
		stages.lucesDia = Go ("LucesDia"); stages.floorCol = Go ("FloorCollider");
		// The disco lights start off; the two water effects are inactive children of the beach.
		stages.discoModeLights = Go ("DiscoModeLights", null, null, false);
		stages.particulas = new[] { Go ("Agua1", stages.playa, null, false), Go ("Agua2", stages.playa, null, false) };

		// The hero, with the two trigger zones a trooper walks into: the outer one makes it attack,
		// the inner one kills the hero. They ignore raycasts, so swipes pass through them. They stand
		// at his position, not under him, so that they stay put when he turns toward a kill.
		GameObject maki = Go ("Maki");
		Animator makiAnim = maki.AddComponent<Animator> ();
		maki.AddComponent<BorraVaina> ().vaina = Go ("Vaina", maki);
		// The slash effect starts hidden under the hero and is later handed to EffectsManager.
		GameObject slash = Go ("SlashEffect", maki, null, false);
		GameObject attackZone = Go ("AttackZone", null, maki.transform.position);
		attackZone.layer = 2;
		// Both zones are centred 1 up and span 12 along z, enough for the trooper rows at z 0 to
		// 4.5. The attack box is 5 wide, so a 1-wide trooper overlaps it once its centre is within
		// 3 of the hero along x.
		Box (attackZone, new Vector3 (0, 1, 0), new Vector3 (5, 2, 12), true);
		attackZone.AddComponent<TropperAttack> ();
		GameObject killZone = Go ("KillZone", null, maki.transform.position);
		killZone.layer = 2;
		// The kill box is 1.6 wide: the same trooper overlaps it only within 1.3, after it has
		// entered the attack zone.
		Box (killZone, new Vector3 (0, 1, 0), new Vector3 (1.6f, 2, 12), true);
		killZone.AddComponent<ColliderToKillMaki> ();

		// The boss of the duels, with its seven heads.
		Vector3 bossPos = new Vector3 (0, 0, 6);
		// The boss starts hidden at z 6; the same bossPos goes to GameManager and to the boss
		// death particle.
		GameObject boss = Go ("MakiMalo", null, bossPos, false);
		Animator bossAnim = boss.AddComponent<Animator> ();
		BossColor bossColor = Fill (Go ("BossColor").AddComponent<BossColor> ());
		// The heads, BossHead1 to BossHead7, are children of the boss, so they hide and show with
		// it.
		GameObject[] heads = Enumerable.Range (1, 7).Select (i => Go ("BossHead" + i, boss)).ToArray ();
		bossColor.head1 = heads [0]; bossColor.head2 = heads [1]; bossColor.head3 = heads [2]; bossColor.head4 = heads [3];
		bossColor.head5 = heads [4]; bossColor.head6 = heads [5]; bossColor.head7 = heads [6];
		// Nineteen colours spread over the channels; i = 1 gives (1/19, 18/19, 7/19), the blue
		// using i*7 mod 19 so that it does not follow red or green.
		for (int i = 0; i < 19; i++) bossColor.myColors.Add (new Color (i / 19f, 1 - i / 19f, (i * 7 % 19) / 19f));

		// Troopers: four each side, facing the hero along their right axis; active so their Start parks them.
		var troopers = new List<GameObject> ();
		for (int i = 0; i < 8; i++) {
			bool left = i < 4;
			// i 0 to 3 stand at x −14 and i 4 to 7 at x 14, in rows at z 0, 1.5, 3 and 4.5 on each
			// side: Trooper6 (i 5) is at (14, 0, 1.5).
			GameObject t = Go ("Trooper" + (i + 1), null, new Vector3 (left ? -14 : 14, 0, (i % 4) * 1.5f), true, "Trooper");
			// Yaw 180 on the right side turns the right axis toward −x, at the hero, who stands at
			// the origin.
			t.transform.rotation = Quaternion.Euler (0, left ? 0 : 180, 0);
			t.AddComponent<Animator> ();
			Box (t, new Vector3 (0, 1, 0), new Vector3 (1, 2, 1));
			Trooper tr = t.AddComponent<Trooper> ();
			tr.hiSpeed = 4; tr.minSpeed = 1; tr.maxSpeed = 3; tr.maki = maki;
			// Every effect and food model starts as a hidden child of its trooper; only the head
			// and the cat model stay active.
			tr.spawnParticleDeath = Go ("SpawnParticleDeath", t, null, false);
			tr.head = Go ("Head", t, new Vector3 (0, 1.8f, 0));
			tr.cuboHielo = Go ("CuboHielo", t, null, false); tr.takoyaki = Go ("Takoyaki", t, null, false);
			tr.pescado = Go ("Pescado", t, null, false); tr.tempura = Go ("Tempura", t, null, false);
			tr.ragdoll = Go ("Ragdoll", t, null, false); tr.ash = Go ("Ash", t, null, false);
			// The ragdoll's parts go back to their pose (PosRot) each time it is shown.
			Go ("RagdollBody", tr.ragdoll, new Vector3 (0, 1, 0));
			Go ("RagdollHead", tr.ragdoll, new Vector3 (0, 1.8f, 0));
			// The Rigidbody sits on the ragdoll root, above its two posed parts.
			tr.ragdoll.AddComponent<Rigidbody> ();
			tr.ragdoll.AddComponent<BorrarPendejo> ();
			tr.modeloGato = Go ("ModeloGato", t);
			tr.caparazon = Go ("Caparazon", t, null, false);
			ArmorDeath armor = tr.caparazon.AddComponent<ArmorDeath> ();
			armor.leftArmor = Go ("LeftArmor", tr.caparazon); armor.rightArmor = Go ("RightArmor", tr.caparazon); armor.frontArmor = Go ("FrontArmor", tr.caparazon);
			// Each armor piece carries its own Rigidbody, stored in the matching Col field.
			armor.leftCol = armor.leftArmor.AddComponent<Rigidbody> (); armor.rightCol = armor.rightArmor.AddComponent<Rigidbody> (); armor.frontCol = armor.frontArmor.AddComponent<Rigidbody> ();
			troopers.Add (t);
		}

		// Houdini jumps between points in front of the hero.
		GameObject houdini = Go ("Houdini", null, new Vector3 (0, 0, 3), false, "Houdini");
		houdini.AddComponent<Animator> ();
		Box (houdini, new Vector3 (0, 1, 0), new Vector3 (1, 2, 1));
		HoudiniTrooper hou = houdini.AddComponent<HoudiniTrooper> ();
		hou.maki = maki; hou.head = Go ("HoudiniHead", houdini); hou.modelo1 = Go ("Modelo1", houdini); hou.modelo2 = Go ("Modelo2", houdini);
		hou.particleDeath = Go ("HoudiniDeath", houdini, null, false); hou.myMaterial = new Material ("houdini");
		hou.vfxDesaparece = Go ("VFXDesaparece");
		hou.vfxDesaparece.AddComponent<Animator> ();
		// The points are named HoudiniPoint0 to HoudiniPoint3 by index and kept as a list of
		// transforms.
		hou.movePoints = new[] { new Vector3 (-3, 0, 2), new Vector3 (3, 0, 2), new Vector3 (-1.5f, 0, 4), new Vector3 (1.5f, 0, 4) }
			.Select ((p, i) => Go ("HoudiniPoint" + i, null, p).transform).ToList ();

		// Happosai spins where the coins it drops can be seen.
		GameObject happo = Go ("Happosai", null, new Vector3 (4, 0, 4), false, "Happosai");
		Box (happo, new Vector3 (0, 1, 0), new Vector3 (1.5f, 2, 1.5f));
		Happosai hap = happo.AddComponent<Happosai> ();
		hap.modeloHappo = Go ("ModeloHappo", happo); hap.deathParticle = Go ("HappoDeath", happo, null, false); hap.head = Go ("HappoHead", happo);
		// Three hidden coins, each with a Coin script, wait 2 above Happosai as its children.
		GameObject[] coins = Enumerable.Range (1, 3).Select (i => Go ("Coin" + i, happo, new Vector3 (0, 2, 0), false)).ToArray ();
		foreach (GameObject c in coins) c.AddComponent<Coin> ();
		hap.coin = coins [0]; hap.coin2 = coins [1]; hap.coin3 = coins [2];

		// The laser's explosions: they switch themselves off in Awake and come on at the event.
		GameObject explosions = Go ("ExplosionesVFX");
		explosions.AddComponent<ExplosionVFX> ();
		// Each explosion gets an Animator, a sprite, a filled ExplosionChildVFX and a Dome child
		// with DomeVFX.
		for (int i = 1; i <= 3; i++) {
			GameObject e = Go ("Explosion" + i, explosions);
			e.AddComponent<Animator> (); e.AddComponent<SpriteRenderer> ();
			Fill (e.AddComponent<ExplosionChildVFX> ());
			Go ("Dome" + i, e).AddComponent<DomeVFX> ();
		}

		// The spawner starts inactive; Enemy1 to Enemy4 are the left-side troopers, Enemy5 to
		// Enemy8 the right.
		TrooperSpawner spawner = Go ("TrooperSpawner", null, null, false).AddComponent<TrooperSpawner> ();
		spawner.Enemy1 = troopers [0]; spawner.Enemy2 = troopers [1]; spawner.Enemy3 = troopers [2]; spawner.Enemy4 = troopers [3];
		spawner.Enemy5 = troopers [4]; spawner.Enemy6 = troopers [5]; spawner.Enemy7 = troopers [6]; spawner.Enemy8 = troopers [7];
		spawner.myHoudini = houdini; spawner.myHapposai = happo; spawner.ExplosionesVFX = explosions;

		// UI.
		GameObject canvas = new GameObject ("Canvas", typeof (RectTransform));
		GameObject menu = Go ("MenuUI", canvas);
		// Menu buttons call UIManager methods directly; Commands.Press reaches them by object
		// name.
		Click ("StartButton", menu, ui.StartGameButton);
		Click ("SettingsButton", menu, ui.SettingButton);
		Click ("CustomizeButton", menu, ui.CustomizeButton);
		// The customization panel is a hidden child of the menu, so it can only show while the
		// menu is active.
		GameObject customization = Go ("CustomizationPanel", menu, null, false);
		GameObject settings = Go ("SettingsUI", canvas, null, false);
		SettingsUI settingsUI = settings.AddComponent<SettingsUI> ();
		settingsUI.MenuUI = menu;
		Button music = Click ("MusicButton", settings, ui.MusicButton);
		Button soundFx = Click ("SoundFXButton", settings, ui.SoundFXButton);
		Button restore = Click ("RestorePurchasesButton", settings, ui.RestorePurchases);
		Click ("CloseSettingsButton", settings, settingsUI.CloseSettings);

		GameObject inGame = Go ("InGameUI", canvas, null, false);
		InGameUI inGameUI = inGame.AddComponent<InGameUI> ();
		// The score labels are children of InGameUI, so they show, and Show lists them, only while
		// it is active.
		inGameUI.mainScore = Label ("MainScore", inGame); inGameUI.minionScore = Label ("MinionScore", inGame);
		inGameUI.tortugaScore = Label ("TortugaScore", inGame); inGameUI.houdiniScore = Label ("HoudiniScore", inGame);
		inGameUI.dueloScore = Label ("DueloScore", inGame); inGameUI.bombaScore = Label ("BombaScore", inGame);
		inGameUI.resultsScore = Label ("ResultsScore", inGame);
		inGameUI.item1 = Go ("Item1", inGame).AddComponent<Image> (); inGameUI.item2 = Go ("Item2", inGame).AddComponent<Image> ();
		inGameUI.weapon = Go ("WeaponIcon", inGame).AddComponent<Image> ();
		// The pause panel sits on the Canvas, outside InGameUI, and goes to both InGameUI and
		// UIManager.
		GameObject pause = Go ("PausePanel", canvas, null, false);
		inGameUI.pausePanel = pause;
		Button pauseButton = Click ("PauseButton", inGame, ui.PauseGameButton);
		combo.comboBarra = Go ("ComboBarra", inGame);
		combo.overlay = Go ("Overlay", inGame);

		GameObject results = Go ("ResultsUI", canvas, null, false);
		// The result labels are children of ResultsUI, which UIManager holds as results_UI; the
		// separate empty Results object goes in its results field.
		ui.score = Label ("ResultScore", results); ui.coins = Label ("ResultCoins", results); ui.wave = Label ("ResultWave", results);
		Click ("ReplayButton", results, ui.ReplayButton);
		Click ("HomeButton", results, ui.Home);
		Click ("GashaponButton", results, ui.Gashapon);
		Click ("CustomizeResultsButton", results, ui.CustomizeButton);
		// UIManager gets the ad banner's Image, not the button, as addBanner.
		Button banner = Click ("AdBanner", results, ui.AdUI);

		// Active when the scene loads, so its OnEnable readies the ad service; the menu then hides it.
		GameObject adPanel = Go ("AdUI", canvas);
		AdUI ad = adPanel.AddComponent<AdUI> ();
		Click ("WatchAdButton", adPanel, ad.ClickAdReward);

		// The cross-fade's Animator is later handed to CameraTransition.
		GameObject crossFade = Go ("CrossFade", canvas, null, false);
		crossFade.AddComponent<Animator> ();
		// The tutorial camera starts off at the main camera's position; the duel draws touches
		// through its Camera.
		GameObject tutCamera = Go ("TutCamera", null, CameraPos, false);
		tutCamera.AddComponent<Camera> ();
		GameObject drawContainer = Go ("DrawTouchContainer", canvas);
		// DrawTouchFather is a hidden child of an active container and holds GiraVFX, its VFX
		// panel and the DrawTouch object.
		GameObject drawFather = Go ("DrawTouchFather", drawContainer, null, false);
		GiraVFX gira = drawFather.AddComponent<GiraVFX> ();
		gira.vfxPanel = Go ("VFXPanel", drawFather);
		GameObject drawTouch = Go ("DrawTouch", drawFather);

		ui.customization = customization; ui.settingsUI = settings; ui.results = Go ("Results", canvas, null, false);
		ui.menu_UI = menu; ui.results_UI = results; ui.inGame_UI = inGame; ui.ad_UI = adPanel;
		ui.addBanner = banner.GetComponent<Image> ();
		ui.tutCamera = tutCamera; ui.crossFade = crossFade; ui.pausePanel = pause; ui.drawTouchContainer = drawContainer;
		ui.soundFxButton = new[] { soundFx.GetComponent<Image> () };
		ui.musicButton = new[] { music.GetComponent<Image> () };
		ui.botonPausa = pauseButton.gameObject;
		// The trophy is registered through UnityHost.Asset instead of being built with Go, then
		// gets a MeshRenderer.
		ui.trofeoShiba = UnityHost.Asset (new GameObject ("TrofeoShiba"));
		ui.trofeoShiba.AddComponent<MeshRenderer> ();
		ui.luzTrofeo = Go ("LuzTrofeo", null, null, false);
		ui.adManager = ad;
		ui.restorePurchaseButton = restore.gameObject;
		ui.restoringPurchasesPanel = Go ("RestoringPurchasesPanel", canvas, null, false);

		// The swipe tutorial and its minion.
		GameObject tutorial = Go ("Tutorial", null, null, false);
		Tutorial tut = tutorial.AddComponent<Tutorial> ();
		// The tutorial minion has its own tag and stands at x −6, level with the second trooper
		// row.
		GameObject minionTut = Go ("TrooperTutorial", null, new Vector3 (-6, 0, 1.5f), false, "TrooperTut");
		minionTut.AddComponent<Animator> ();
		Box (minionTut, new Vector3 (0, 1, 0), new Vector3 (1, 2, 1));
		TrooperTutorial trooperTut = minionTut.AddComponent<TrooperTutorial> ();
		trooperTut.tut = tut;
		trooperTut.modeloGato = Go ("ModeloGato", minionTut);
		trooperTut.myDeathParticle = Go ("DeathParticle", minionTut, null, false);
		trooperTut.spawnParticleDeath = Go ("SpawnParticleDeath", minionTut, null, false);
		tut.minionTut = minionTut;
		tut.panel = Go ("TutPanel", tutorial, null, false);
		tut.panel.AddComponent<SpriteRenderer> ();
		// One swipe hand and one swipe message are shared by Tutorial and TrooperTutorial.
		tut.swipeAnim = trooperTut.swipeAnim = Go ("SwipeHand", tutorial, null, false);
		// SwipeAnim's trail2 is an Image on the same object as the hand.
		tut.swipeAnim.AddComponent<SwipeAnim> ().trail2 = tut.swipeAnim.AddComponent<Image> ();
		tut.swipeMessage = trooperTut.swipeMessage = Go ("SwipeMessage", tutorial, null, false);
		tut.tutCamera = tutCamera;
		// gatoAnim is the Animator on the tutorial minion's cat model.
		tut.gatoAnim = trooperTut.modeloGato.AddComponent<Animator> ();
		tut.trooperScript = trooperTut;

		// Input: swipes in the run, the duel's held touch (off until a duel).
		GameObject input = Go ("InputManager");
		SwipeManager swipe = input.AddComponent<SwipeManager> ();
		// The run, the duel and the arrow swipes all use a minimum magnitude of 50 and a 0.5 s
		// limit.
		swipe.maki = maki; swipe.tSpawner = spawner; swipe.minMagnitud = 50; swipe.maxSwipeTime = 0.5f;
		SwipeDuel duel = input.AddComponent<SwipeDuel> ();
		// SwipeManager, SwipeDuel and InputManager share one object; the duel script starts
		// disabled.
		duel.enabled = false;
		input.AddComponent<InputManager> ();
		// The duel draws with the tutorial camera's Camera and the DrawTouch objects.
		duel.drawTouch = drawTouch; duel.drawTouchFather = drawFather; duel.drawTouchCamera = tutCamera.GetComponent<Camera> ();
		duel.camTrans = camTrans; duel.maki = maki; duel.makiMalo = boss; duel.minMagnitud = 50; duel.maxSwipeTime = 0.5f;
		// All duel signs start as hidden Canvas children.
		duel.spriteSwipe = Go ("SwipeSign", canvas, null, false); duel.spriteWait = Go ("WaitSign", canvas, null, false);
		duel.tutSwipe = Go ("TutSwipeSign", canvas, null, false); duel.tutWait = Go ("TutWaitSign", canvas, null, false);
		duel.tooSoon = Go ("TooSoon", canvas, null, false); duel.tooSlow = Go ("TooSlow", canvas, null, false);
		duel.vfxDuelo = Go ("VFXDuelo", canvas).AddComponent<Image> ();
		duel.particleDeath = Go ("BossDeathParticle", null, bossPos, false);

		DuelCamerasEffect duelCams = Go ("DuelCameras").AddComponent<DuelCamerasEffect> ();
		// Both duel cameras start disabled; the boss camera is also given to BossColor.
		duelCams.camMaki = Go ("CamMaki").AddComponent<Camera> (); duelCams.camMaki.enabled = false;
		duelCams.camBoss = Go ("CamBoss").AddComponent<Camera> (); duelCams.camBoss.enabled = false;
		duelCams.stareVFX_maki = Go ("StareVFXMaki", null, null, false); duelCams.stareVFX_boss = Go ("StareVFXBoss", null, null, false);
		bossColor.bossCamera = duelCams.camBoss;

		// The bomb round: nine spawn points (an appear effect, then the bomb with its fuse and body).
		GameObject bombCamera = Go ("BombCamera", null, CameraPos, false);
		bombCamera.AddComponent<Camera> ();
		GameObject panelTrasero = Go ("PanelTrasero", null, null, false);
		panelTrasero.AddComponent<SpriteRenderer> ();
		GameObject bombExplosion = Go ("BombExplosion", null, null, false);
		GameObject bombs = Go ("BombasSpawner", null, null, false);
		SpawnBombas spawnBombas = bombs.AddComponent<SpawnBombas> ();
		spawnBombas.transitions = camTrans; spawnBombas.explosionParticles = bombExplosion;
		spawnBombas.panelTrasero = panelTrasero; spawnBombas.bombCamera = bombCamera;
		spawnBombas.spawnPoints = new List<GameObject> ();
		for (int i = 0; i < 9; i++) {
			// The points form a 3 by 3 wall at z −6: x is −3.5, 0 or 3.5 by i mod 3 and height is
			// 3.5, 5.7 or 7.9 by i / 3, so BombSpawn6 (i 5) sits at (3.5, 5.7).
			GameObject point = Go ("BombSpawn" + (i + 1), bombs, new Vector3 (-3.5f + 3.5f * (i % 3), 3.5f + 2.2f * (i / 3), -6), false);
			// The appear effect is the point's first child: TerminaBombas switches it off.
			Go ("BombVFX" + (i + 1), point).AddComponent<VFXBomba> ().miBomba = Bomb ("Bomba" + (i + 1), point, "Mecha", "Bomba");
			spawnBombas.spawnPoints.Add (point);
		}
		GameObject bombTutorial = Go ("BombaTutorial", null, null, false);
		BombaTutorial bombaTut = bombTutorial.AddComponent<BombaTutorial> ();
		bombaTut.bombCamera = bombCamera; bombaTut.panelTrasero = panelTrasero; bombaTut.transitions = camTrans;
		bombaTut.explosionParticles = bombExplosion; bombaTut.spawnBombas = bombs;
		// The tutorial bomb has its own hidden point, centred at height 5.
		bombaTut.spawnPoint = Go ("TutBombSpawn", bombTutorial, new Vector3 (0, 5, -6), false);
		bombaTut.swipeMessage = Go ("TutBombSwipeMessage", bombTutorial); bombaTut.vfxSwipe = Go ("TutBombVFXSwipe", bombTutorial);
		// Built with the tags MechaTut and Untagged, it gets TutBomba and neither BombaExplota nor
		// FlashingBomb.
		Bomb ("TutBomba", bombaTut.spawnPoint, "MechaTut", "Untagged");

		camTrans.trooperSpawner = spawner; camTrans.maki = maki; camTrans.inputManager = input;
		// CamOriginalPos and CameraArrow copy the main camera's pose; CameraBombas keeps its
		// position but looks straight ahead.
		camTrans.myCamOriginalPos = Marker ("CamOriginalPos", CameraPos, CameraRot);
		camTrans.bossFrontviewCamera = Marker ("BossFrontView", new Vector3 (0, 2, -4), Quaternion.identity);
		camTrans.cameraArrow = Marker ("CameraArrow", CameraPos, CameraRot);
		camTrans.cameraBombas = Marker ("CameraBombas", CameraPos, Quaternion.identity);
		camTrans.cameraBoss = Marker ("CameraBoss", new Vector3 (0, 2, -2), Quaternion.identity);
		camTrans.crossFadeAnim = crossFade.GetComponent<Animator> ();
		camTrans.BombasSpawner = bombs; camTrans.spawnBombaTut = bombTutorial;
		camTrans.fondoNegro = Go ("FondoNegro", null, null, false);
		camTrans.fondoNegro.AddComponent<SpriteRenderer> ();
		camTrans.bombCamera = bombCamera.GetComponent<Camera> ();

		// GameManager is wired last, once every object it refers to exists.
		gm.maki = maki; gm.bossPos = bossPos; gm.trooperSpawner = spawner; gm.cameraTransition = camTrans;
		gm.duelCamerasEffect = duelCams; gm.tutorialObject = tutorial; gm.explosionesVFX = explosions; gm.bossColor = bossColor;
		anims.makiAnim = makiAnim; anims.bossAnim = bossAnim;
		effects.slashEffect = slash;

		// Scenery that runs by itself: drifting clouds, and a coin lobbed off the edge that falls away.
		for (int i = 1; i <= 2; i++) {
			// The clouds start at x −5 and 10, 12 up and 20 away, with a right limit of 25 and a
			// spawn x of −25.
			SpeedNube nube = Go ("Nube" + i, null, new Vector3 (-20 + 15 * i, 12, 20)).AddComponent<SpeedNube> ();
			nube.limitXRight = 25; nube.spawnPointX = -25;
		}
		ThrowSimulation thrower = Go ("Thrower", null, new Vector3 (-8, 2, 10)).AddComponent<ThrowSimulation> ();
		// The target lies 16 to the right of the thrower and 6 below it; the thrown coin starts at
		// the thrower's own position.
		thrower.Target = Go ("ThrowTarget", null, new Vector3 (8, -4, 10)).transform;
		GameObject thrown = Go ("ThrownCoin", null, new Vector3 (-8, 2, 10));
		thrown.AddComponent<CoinDestroy> ();
		thrower.Projectile = thrown.transform;
		return maki;
	}

	/// <summary>
	/// An empty object's transform, placed and rotated, used as a camera marker.
	/// </summary>
	static Transform Marker (string name, Vector3 pos, Quaternion rot)
	{
		GameObject g = Go (name, null, pos);
		g.transform.rotation = rot;
		return g.transform;
	}

	/// <summary>A bomb: the object that holds its script carries the fuse's hit box; its body is a child.</summary>
	static GameObject Bomb (string name, GameObject point, string fuseTag, string bodyTag)
	{
		GameObject bomba = Go (name, point, null, true, fuseTag);
		// The fuse box, 0.4 by 0.6 by 0.4 and centred 0.8 up, sits on the same object as the Mecha
		// child at that height; the body has its own 1-unit box.
		Box (bomba, new Vector3 (0, 0.8f, 0), new Vector3 (0.4f, 0.6f, 0.4f));
		GameObject mecha = Go ("Mecha", bomba, new Vector3 (0, 0.8f, 0));
		GameObject mechaVFX = Go ("MechaVFX", bomba);
		GameObject body = Go ("Body", bomba, null, true, bodyTag);
		Box (body, Vector3.zero, new Vector3 (1, 1, 1));
		body.AddComponent<MeshRenderer> ().material = new Material ("bomb");
		// Only the fuse tag Mecha gives a Bomba with BombaExplota and a flashing 1 by 1 texture;
		// any other tag gives TutBomba.
		if (fuseTag == "Mecha") {
			body.AddComponent<BombaExplota> ();
			body.AddComponent<FlashingBomb> ().bombTexture = new Texture2D (1, 1, TextureFormat.ARGB32, false);
			Bomba b = bomba.AddComponent<Bomba> ();
			// Both kinds share the fuse objects and a target 1.5 above the bomb.
			b.mecha = mecha; b.mechaVFX = mechaVFX; b.targetPos = new Vector3 (0, 1.5f, 0);
		} else {
			TutBomba b = bomba.AddComponent<TutBomba> ();
			b.mecha = mecha; b.mechaVFX = mechaVFX; b.targetPos = new Vector3 (0, 1.5f, 0);
		}
		return bomba;
	}

	// ---------- Dif1-3: the game plus the arrow waves ----------

	static void Arrows (float tiempoEspera)
	{
		GameObject maki = Game ();
		// The arrow is registered through UnityHost.Asset, tagged Obstaculo, and given a box and
		// the Obstacle script.
		GameObject arrow = UnityHost.Asset (new GameObject ("Flecha") { tag = "Obstaculo" });
		Box (arrow, Vector3.zero, new Vector3 (1.2f, 1.2f, 0.6f));
		arrow.AddComponent<Obstacle> ();
		GameObject grid = Go ("SpawnObstacleTest", null, new Vector3 (0, 0, -4));
		for (int y = 0; y < 4; y++)
			for (int x = 0; x < 4; x++) {
				// A 4 by 4 grid at z −4: x runs −2.25 to 2.25 and height 1 to 5.5 in steps of 1.5,
				// numbered y*4 + x, so SpawnPoint6 is at (0.75, 2.5).
				GameObject p = Go ("SpawnPoint" + (y * 4 + x), grid, new Vector3 (-2.25f + 1.5f * x, 1 + 1.5f * y, 0), true, "SpawnPoint");
				Box (p, Vector3.zero, new Vector3 (0.4f, 0.4f, 0.4f));
				p.AddComponent<SpawnPoint> ();
			}
		SpawnObstacleTest waves = grid.AddComponent<SpawnObstacleTest> ();
		// The wait chosen by Dif1 to Dif3 goes to tiempoEspera.
		waves.prefab = arrow; waves.tiempoEspera = tiempoEspera; waves.arrowsForward = Go ("ArrowsForward");
		SwipeObstacles swipe = Go ("SwipeObstacles").AddComponent<SwipeObstacles> ();
		// The arrow swipes drive the same hero that Game returned.
		swipe.minMagnitud = 50; swipe.maxSwipeTime = 0.5f; swipe.makiSwipe = maki;
		GameObject buttons = Go ("Cambiadif");
		Cambiadif dif = buttons.AddComponent<Cambiadif> ();
		Click ("Dif1Button", buttons, dif.fase1); Click ("Dif2Button", buttons, dif.fase2); Click ("Dif3Button", buttons, dif.fase3);
	}

	// ---------- Tienda: the shop ----------

	static void Tienda ()
	{
		MainCamera (new Vector3 (0, 1, -10), Quaternion.identity);
		GameObject sound = Go ("SoundFXStoreManager");
		sound.AddComponent<AudioSource> ();
		Fill (sound.AddComponent<SoundFXStoreManager> ());

		GameObject canvas = new GameObject ("Canvas", typeof (RectTransform));
		// The list button prefab: key text, character text, icon with its "equipped" mark.
		GameObject item = UnityHost.Asset (new GameObject ("ShopItem", typeof (RectTransform), typeof (Image), typeof (Button)));
		Label ("Key", item); Label ("Character", item);
		GameObject icon = Go ("Icon", item);
		icon.AddComponent<Image> ();
		Go ("EquippedMark", icon).AddComponent<Image> ();

		GameObject shopGo = Go ("Shop");
		Shop shop = Fill (shopGo.AddComponent<Shop> ());
		shopGo.AddComponent<Store> ();
		shop.button = item;
		shop.imagenObjeto = Go ("ImagenObjeto", canvas).AddComponent<Image> ();
		GameObject weapons = Go ("WeaponsPanel", canvas);
		GameObject store = Go ("StorePanel", canvas, null, false);
		foreach (string pack in new[] { "small", "medium", "big", "food", "elemental", "anime" })
			Click ("Pack_" + pack, store, () => shop.PackageSelectionButton (pack));
		// The selection button starts hidden and carries the Price and Action labels.
		shop.selectionButton = Click ("SelectionButton", canvas, shop.SelectionButtonPressed, false).gameObject;
		Label ("Price", shop.selectionButton); Label ("Action", shop.selectionButton);
		shop.itemTag = Go ("ItemTag", canvas, null, false);
		Label ("ItemName", shop.itemTag);
		shop.hintSinTienda = Go ("HintSinTienda", canvas, null, false);
		shop.hintRealizandoCompra = Go ("HintRealizandoCompra", canvas, null, false);
		shop.shopInfo = Label ("ShopInfo", canvas);
		shop.containerBanana = Go ("BananaList", weapons).transform;
		shop.containerAvocado = Go ("AvocadoList", weapons).transform;
		shop.containerTuna = Go ("TunaList", weapons).transform;
		shop.coinIcon = Go ("CoinIcon", canvas, null, false);
		Text coins = Label ("Coins", canvas);
		coins.gameObject.AddComponent<Animator> ();
		shop.coinShow = coins.gameObject.AddComponent<CoinGetter> ();
		shop.weaponsPanel = weapons; shop.storePanel = store;
		shop.weaponButton = Click ("WeaponsButton", canvas, shop.LoadWeaponpanel);
		// Weapons starts non-interactable, so Commands.Press reports that it can't be pressed.
		shop.weaponButton.interactable = false;
		shop.storeButton = Click ("StoreButton", canvas, shop.LoadStorePanel);
		shop.waitPanel = Go ("WaitPanel", canvas, null, false);
		shop.directionalLight = Go ("DirectionalLight");
		shop.bananaEquipped = Go ("BananaEquipped", canvas).AddComponent<Image> ();
		shop.avocadoEquipped = Go ("AvocadoEquipped", canvas).AddComponent<Image> ();
		shop.tunaEquipped = Go ("TunaEquipped", canvas).AddComponent<Image> ();
		Click ("ReturnButton", canvas, shop.Return);
	}

	// ---------- Gashapon: the capsule machine ----------

	static void Gashapon ()
	{
		MainCamera (new Vector3 (0, 1, -12), Quaternion.identity);
		GameObject sound = Go ("SoundFXManagerGashapon");
		SoundFXManagerGashapon sfx = Fill (sound.AddComponent<SoundFXManagerGashapon> ());
		// The four sources, created by Fill if still unset, each get a one-second clip named after
		// their object.
		foreach (AudioSource s in new[] { sfx.boton, sfx.compra, sfx.tension, sfx.hint }) s.clip = new AudioClip (s.name, 1);

		GameObject canvas = new GameObject ("Canvas", typeof (RectTransform));
		GameObject machine = Go ("GashaponMachine", null, new Vector3 (6, 0, 0));
		// The capsule sphere is a hidden child of the machine, with a Rigidbody and a renderer.
		GameObject sphere = Go ("GashaponSphere", machine, new Vector3 (0, 1, 0), false);
		sphere.AddComponent<Rigidbody> ();
		sphere.AddComponent<MeshRenderer> ();
		GameObject ui = Go ("GashaponUI");
		GashaponUI gash = ui.AddComponent<GashaponUI> ();
		// The machine is built at origPos (6, 0, 0); targetPos is the origin.
		gash.targetPos = new Vector3 (0, 0, 0); gash.origPos = new Vector3 (6, 0, 0); gash.targetPosGash = new Vector3 (0, 0.5f, -6.5f);
		gash.gashaponMachine = machine; gash.gashaponSphere = sphere;
		gash.gashaponHandle = Go ("GashaponHandle", machine, new Vector3 (0, 2, -1));
		gash.SpriteFondo = Go ("Fondo").AddComponent<SpriteRenderer> ();
		// The background starts as fully transparent black.
		gash.SpriteFondo.color = new Color (0, 0, 0, 0);
		gash.explosion = Go ("CapsuleBurst", null, null, false);
		gash.gashaponButton = Click ("GashaponButton", canvas, gash.ClickGashapon).gameObject;
		gash.coinIcon = Go ("CoinIcon", canvas, null, false);
		gash.coinText = Label ("CoinText", canvas).gameObject;
		// The coin text gets its CoinGetter before it is hidden.
		gash.coinText.AddComponent<CoinGetter> ();
		gash.coinText.SetActive (false);
		// The equip and home buttons start hidden; the equip button carries the Equip label.
		gash.equipButton = Click ("EquipButton", canvas, gash.EquipWeapon, false).gameObject;
		Label ("EquipText", gash.equipButton, "Equip");
		gash.weaponLabel = Go ("WeaponLabel", canvas, null, false);
		Label ("WeaponName", gash.weaponLabel);
		gash.returnButton = Click ("HomeButton", canvas, gash.ClickHome, false).gameObject;
	}
}
