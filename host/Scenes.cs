// The scenes' content, built in code with the engine stand-in: scene 0 (camera and GameInitializer with the
// Managers prefab: managers, services, pools and the whole UI), levels 1-20 and the tutorial scene 22.
// Only the objects and references that the scripts look up, wire or read; art is a blank placeholder.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// What a 2D Toolkit item of the scene sends (tk2d's message target and method name): on click, on press
/// (onDown), or on the change of the toggle button or scrollbar on its object. Fields, so Instantiate keeps them.
/// </summary>
public class HostMessage : MonoBehaviour
{
	/// <summary>
	/// Read when the event fires, not when Awake hooks it, so values set after AddComponent still
	/// apply.
	/// </summary>
	public MonoBehaviour target;
	public string method;
	public bool onDown;

	/// <summary>
	/// Chooses one source in this order: toggle, scrollbar, press, click. An object with a toggle
	/// therefore never also sends on click. The toggle or scrollbar must already be on the object
	/// when Awake runs, which is why InGame and Slider add it before calling Make.Wire.
	/// </summary>
	void Awake()
	{
		tk2dUIToggleButton toggle = GetComponent<tk2dUIToggleButton>();
		tk2dUIScrollbar scrollbar = GetComponent<tk2dUIScrollbar>();
		if (toggle != null)
			toggle.OnToggle += t => target.SendMessage(method, t);
		else if (scrollbar != null)
			scrollbar.OnScroll += s => target.SendMessage(method, s);
		else if (onDown)
			GetComponent<tk2dUIItem>().OnDown += Send;
		else
			GetComponent<tk2dUIItem>().OnClick += Send;
	}

	/// <summary>
	/// Sends the method name with no argument, unlike the toggle and scrollbar paths, which pass
	/// the component.
	/// </summary>
	void Send()
	{
		target.SendMessage(method);
	}
}

/// <summary>
/// Whether an animated view is on screen (its items can be touched): its Show clips start with HostShow, its Hide
/// clips end with HostHide.
/// </summary>
public class HostShown : MonoBehaviour
{
	/// <summary>
	/// Starts false. Make.Clips sets HostShow at time 0 of Show clips and HostHide at the end of
	/// Hide clips, so a view counts as shown from the moment it starts to appear until its hiding
	/// ends. GameHost.Reachable and GameHost.Show read this flag.
	/// </summary>
	public bool shown;

	void HostShow() { shown = true; }
	void HostHide() { shown = false; }
}

/// <summary>
/// Small builders shared by Scenes. Each returns the new object or component so callers can wire
/// references.
/// </summary>
static class Make
{
	/// <summary>
	/// One clip length for every panel and view animation. Managers sets the level loading wait to
	/// twice this, 0.6 seconds.
	/// </summary>
	public const float ClipLength = 0.3f;

	/// <summary>
	/// Parents with worldPositionStays false, then sets the local position, so x and y are relative
	/// to the parent. An inactive object is switched off only after parenting.
	/// </summary>
	public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (!active)
			go.SetActive(false);
		return go;
	}

	public static tk2dTextMesh Text(string name, GameObject parent, string text = "")
	{
		tk2dTextMesh mesh = Go(name, parent).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>A touchable 2D Toolkit item: sprite, collider and tk2dUIItem.</summary>
	public static tk2dUIItem Item(string name, GameObject parent, float x = 0, float y = 0, string tag = null)
	{
		// The optional tag is used for the weapon items, tagged by weapon constant, and the speed
		// items, tagged by speed constant.
		GameObject go = Go(name, parent, x, y);
		if (tag != null)
			go.tag = tag;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider>();
		return go.AddComponent<tk2dUIItem>();
	}

	/// <summary>
	/// Only stores the target, method and onDown. The choice of event happens in HostMessage.Awake
	/// from the components already present.
	/// </summary>
	public static void Wire(GameObject go, MonoBehaviour target, string method, bool onDown = false)
	{
		HostMessage message = go.AddComponent<HostMessage>();
		message.target = target;
		message.method = method;
		message.onDown = onDown;
	}

	/// <summary>Buttons given as "Name:Method" of the target, side by side.</summary>
	public static tk2dUIItem[] Buttons(GameObject parent, MonoBehaviour target, params string[] buttons)
	{
		// Sends on click. The other overload lets repair/sell and yes/no send on press.
		return Buttons(parent, target, false, buttons);
	}

	public static tk2dUIItem[] Buttons(GameObject parent, MonoBehaviour target, bool onDown, params string[] buttons)
	{
		// Each entry must hold a colon, since parts[1] is read. The items stand 1.5 units apart:
		// for "Play:OnPlay", "Share:OnShare" the second sits at x 1.5.
		tk2dUIItem[] items = new tk2dUIItem[buttons.Length];
		for (int i = 0; i < buttons.Length; i++)
		{
			string[] parts = buttons[i].Split(':');
			items[i] = Item(parts[0], parent, 1.5f * i, 0);
			Wire(items[i].gameObject, target, parts[1], onDown);
		}
		return items;
	}

	/// <summary>A view moved by an AnimationHelper; one that hides starts inactive and is switched off when closed.</summary>
	public static AnimationHelper Panel(string name, GameObject parent, float x = 0, float y = 0, bool hides = true)
	{
		// A panel that hides is created inactive and marked isDeactive. One that does not hide
		// starts active. Its from and to positions both equal the start position.
		AnimationHelper helper = Go(name, parent, x, y, !hides).AddComponent<AnimationHelper>();
		helper.fromPosition = helper.toPosition = new Vector3(x, y, 0);
		helper.isLocal = true;
		helper.animationCurve = new Curve();
		helper.time = ClipLength;
		helper.isDeactive = hides;
		return helper;
	}

	/// <summary>A BaseView with its Animator; tracked views tell the host when they are on screen.</summary>
	public static T View<T>(string name, GameObject parent, bool tracked = false) where T : BaseView
	{
		// Every view gets the view events on its clips. HostShown is added only when tracked, and
		// only then does GameHost know whether the view is shown.
		GameObject go = Go(name, parent);
		Clips(go.AddComponent<Animator>(), true, tracked);
		if (tracked)
			go.AddComponent<HostShown>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The Show, ShowDown, Hide and HideDown clips; a view's clips carry OnAnimationOver50 half way and
	/// OnAnimationOver at the end, as the scene's animations do; a tracked one's also HostShow and HostHide.
	/// </summary>
	public static void Clips(Animator animator, bool viewEvents, bool tracked)
	{
		// For a tracked view, Show clips get HostShow at 0 and Hide clips HostHide at 0.3. With
		// view events each clip also gets OnAnimationOver50 at 0.15 and OnAnimationOver at 0.3.
		// The level groups pass viewEvents false and keep only the tracking pair.
		foreach (string clip in new[] { "Show", "ShowDown", "Hide", "HideDown" })
		{
			bool show = clip.StartsWith("Show");
			List<AnimationEvent> events = new List<AnimationEvent>();
			if (tracked)
				events.Add(new AnimationEvent { time = show ? 0 : ClipLength, functionName = show ? "HostShow" : "HostHide" });
			if (viewEvents)
			{
				events.Add(new AnimationEvent { time = ClipLength / 2, functionName = "OnAnimationOver50" });
				events.Add(new AnimationEvent { time = ClipLength, functionName = "OnAnimationOver" });
			}
			animator.AddClip(clip, new AnimationClip(ClipLength, events.ToArray()));
		}
	}
}

static class Scenes
{
	// In InGameView's order: laser, freezer, missile, tank, wave, flame.
	public static readonly string[] WeaponNames = { "Laser", "Freezer", "Missile", "Tank", "Wave", "Flame" };
	/// <summary>
	/// Parallel to WeaponNames. WeaponItem reads the tag and cost by the same index.
	/// </summary>
	static readonly string[] WeaponTags = { Constants.LASER_WEAPON, Constants.FREEZER_WEAPON, Constants.MISSILE_GUN_WEAPON, Constants.TANK_WEAPON, Constants.WAVE_WEAPON, Constants.FLAME_WEAPON };
	static readonly int[] WeaponCosts = { Constants.LASER_WEAPON_COST, Constants.FREEZER_WEAPON_COST, Constants.MISSILE_WEAPON_COST, Constants.TANK_WEAPON_COST, Constants.WAVE_WEAPON_COST, Constants.FLAME_WEAPON_COST };
	// Place in the bar: the reveal slots 1-6 (laser, freezer, flame, missile, wave, tank) at 13.54 - WEAPON_UI_slot_POS.x,
	// so that the last slot revealed sits at the right edge wherever the bar stands.
	static readonly float[] BarX = { 0, 1.54f, 4.54f, 7.99f, 6.04f, 3 };
	/// <summary>
	/// Order of the power buttons from top to bottom. Index 4, Money, is the one Screens hangs the
	/// unlock button on.
	/// </summary>
	static readonly Power.SpecialPowerTypes[] Powers = { Power.SpecialPowerTypes.Twister, Power.SpecialPowerTypes.Freeze, Power.SpecialPowerTypes.Shield, Power.SpecialPowerTypes.Blast, Power.SpecialPowerTypes.Money };

	/// <summary>
	/// World positions of the six spots. Level names them Spot1 to Spot6 by index + 1, and
	/// GameHost.WeaponAt and ShowLevel use the same names.
	/// </summary>
	public static readonly Vector2[] Spots = { new Vector2(-9, -0.5f), new Vector2(-5, 3.5f), new Vector2(-2, 0.5f), new Vector2(2, 0.5f), new Vector2(6, 0.5f), new Vector2(1, -2.5f) };
	/// <summary>
	/// Three paths crossing from x -13 to 13. The first bends down through two middle points, the
	/// second runs along the bottom at y -4, the third slopes near the top.
	/// </summary>
	static readonly Vector3[][] Paths = {
		new[] { new Vector3(-13, 1.5f), new Vector3(-5, 1.5f), new Vector3(-1, -1.5f), new Vector3(13, -1.5f) },
		new[] { new Vector3(-13, -4), new Vector3(13, -4) },
		new[] { new Vector3(-13, 5), new Vector3(13, 3) } };

	public static void Register(bool fullTutorial)
	{
		GameObject managers = null;
		// The Build callback fills the managers variable that the scene 0 builder captures.
		// Build's callback must therefore have run before scene 0 is built, or GameInitializer
		// gets null.
		Engine.Build(() => { Prefabs.Build(); managers = Managers(); });
		Engine.RegisterScene(0, () =>
		{
			MainCamera();
			Make.Go("GameInitializer").AddComponent<GameInitializer>().managers = managers;
		});
		for (int level = 1; level <= 20; level++)
		{
			// A fresh copy each pass, so each level's closure keeps its own number instead of the
			// loop variable's last value.
			int n = level;
			Engine.RegisterScene(n, () => Level(n, false));
		}
		// Scene 21 is never registered. Scene 22 is the tutorial and is the only one the
		// fullTutorial flag reaches.
		Engine.RegisterScene(22, () => Level(22, fullTutorial));
	}

	static void MainCamera()
	{
		GameObject go = Make.Go("Main Camera");
		// Camera.main finds the camera by this tag; GameHost.ScreenPoint and Reachable depend on
		// it.
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		go.AddComponent<Camera>().orthographicSize = 7.68f;
		go.AddComponent<AudioListener>();
	}

	#region Levels

	/// <summary>
	/// A level: LevelManager (money grows with the level, level 5 has the price of the tank its tutorial points at;
	/// flame opens at 2, missile at 3, freezer at 4, tank at 5), six spots, three paths and their Ways, the waves and,
	/// in levels 1-5 and 22, the tutorial.
	/// </summary>
	static void Level(int n, bool fullTutorial)
	{
		MainCamera();
		LevelManager manager = Make.Go("LevelManager").AddComponent<LevelManager>();
		manager.tag = Constants.LEVEL_MANAGER;
		// Money: level 1 gets 100, level 10 gets 100 + 15 × 9 = 235, level 20 gets 385. Level 5
		// gets exactly the tank's cost and the tutorial gets 1000.
		manager.initialLevelMoney = n == 22 ? 1000 : n == 5 ? Constants.TANK_WEAPON_COST : 100 + 15 * (n - 1);
		// In level 1 all four are locked; in level 4 only the tank is.
		manager.isFireWeaponLocked = n < 2;
		manager.isMissileWeaponLocked = n < 3;
		manager.isFreezerWeaponLocked = n < 4;
		manager.isTankerWeaponLocked = n < 5;

		// The same constant is both name and tag. GameHost.WeaponAt finds the object by the tag
		// and each spot by its child name.
		GameObject points = Make.Go(Constants.WEAPON_PLACE_POINTS);
		points.tag = Constants.WEAPON_PLACE_POINTS;
		WeaponSpotWobble[] glows = new WeaponSpotWobble[Spots.Length];
		for (int i = 0; i < Spots.Length; i++)
		{
			GameObject spot = Make.Go("Spot" + (i + 1), points, Spots[i].x, Spots[i].y);
			spot.AddComponent<SpriteRenderer>();
			// Each glow starts inactive. The array goes to whichever tutorial component is added
			// below.
			glows[i] = Make.Go("Glow", spot, 0, 0, false).AddComponent<WeaponSpotWobble>();
		}

		CurvySpline[] paths = new CurvySpline[Paths.Length];
		for (int i = 0; i < Paths.Length; i++)
		{
			paths[i] = Make.Go("Path" + (i + 1)).AddComponent<CurvySpline>();
			paths[i].points.AddRange(Paths[i]);
		}
		// Way1 follows path 1 and Way2 path 3. Way3 picks between paths 1 and 2 with equal weight
		// 1.
		Way[] ways = { Way(1, paths[0]), Way(2, paths[2]), Way(3, paths[0], paths[1]) };
		Make.Go("WaveManager").AddComponent<WaveManager>().waves = Waves(n, ways);

		// Levels 6 to 20 stop here with no tutorial object.
		if (n > 5 && n != 22)
			return;
		GameObject tutorial = Make.Go("Tutorial");
		// Both hands start inactive and get an Animator.
		GameObject hand = Make.Go("Hand", tutorial, 0, 0, false), blastHand = Make.Go("BlastHand", tutorial, 0, 0, false);
		hand.AddComponent<Animator>();
		blastHand.AddComponent<Animator>();
		// Scene 22 gets Tutorial with the flag and TutorialSimple without it. Levels 1 to 5 get
		// InGameTutorial, the only variant with the PinchZoom object.
		if (n == 22 && fullTutorial)
		{
			Tutorial full = tutorial.AddComponent<Tutorial>();
			full.wobbleSpots = glows;
			full.handTutorialObject = hand;
			full.blastHandAnimation = blastHand;
			full.wobbleCurve = new Curve();
		}
		else if (n == 22)
		{
			TutorialSimple simple = tutorial.AddComponent<TutorialSimple>();
			simple.wobbleSpots = glows;
			simple.handTutorialObject = hand;
			simple.blastHandAnimation = blastHand;
			simple.wobbleCurve = new Curve();
		}
		else
		{
			InGameTutorial inGame = tutorial.AddComponent<InGameTutorial>();
			inGame.wobbleSpots = glows;
			inGame.handTutorialObject = hand;
			inGame.blastHandAnimation = blastHand;
			inGame.wobbleCurve = new Curve();
			inGame.pinchZoomAnimation = Make.Go("PinchZoom", tutorial, 0, 0, false);
		}
	}

	/// <summary>
	/// Fills path and frequency side by side, so entry i of one matches entry i of the other.
	/// </summary>
	static Way Way(int number, params CurvySpline[] paths)
	{
		Way way = Make.Go("Way" + number).AddComponent<Way>();
		way.randomPaths = new RandomPaths();
		foreach (CurvySpline path in paths)
		{
			way.randomPaths.path.Add(path);
			way.randomPaths.frequency.Add(1);
		}
		return way;
	}

	/// <summary>
	/// Two waves up to level 2, then three; walkers grow with the square of the level (above 100 aliens in
	/// level 20, so an undefended level 20 is lost), shooters come from level 2, flyers from level 6. The
	/// tutorial has five waves of two small aliens, one for each new weapon, and a long last wave with shooters
	/// for the repair, speed and power steps.
	/// </summary>
	static List<WaveOptions> Waves(int n, Way[] ways)
	{
		List<WaveOptions> waves = new List<WaveOptions>();
		// Wave count: 6 in the tutorial, 2 in levels 1 and 2, 3 from level 3 on.
		int count = n == 22 ? 6 : n < 3 ? 2 : 3;
		// Gap between aliens: 1.5 - 0.06n gives 1.44 at level 1 and 0.9 at level 10. It reaches
		// the 0.4 floor from level 19, where 1.5 - 1.14 = 0.36.
		float gap = Mathf.Max(0.4f, 1.5f - 0.06f * n);
		for (int w = 1; w <= count; w++)
		{
			WaveOptions wave = new WaveOptions();
			if (n == 22)
			{
				// Tutorial waves 1 to 5 send two Alien2 and the sixth two Alien3, 3 seconds apart.
				// The sixth also sends 25 Alien1 after 5 seconds, 1.5 seconds apart.
				Group(wave, w < count ? Prefabs.alien2 : Prefabs.alien3, 2, 0, ways[0], 3);
				if (w == count)
					Group(wave, Prefabs.alien1, 25, 5, ways[0], 1.5f);
			}
			else
			{
				// Integer division. In level 20, 400 / 12 = 33, so waves 1 to 3 send 36, 37 and 38
				// walkers, 111 in all. In level 1, 1 / 8 = 0 gives 3 and 4. Levels up to 3 use
				// Alien2, later ones Alien1. From level 8 the walkers take Way3 and its random
				// path.
				Group(wave, n <= 3 ? Prefabs.alien2 : Prefabs.alien1, 2 + n * n / (4 * count) + w, 0, ways[n >= 8 ? 2 : 0], gap);
				if (n >= 2 && w >= 2)
					Group(wave, Prefabs.alien3, 1 + n / 3, 3, ways[0], gap * 2);
				if (n >= 6 && w == count)
					Group(wave, Prefabs.alien7, n / 2, 5, ways[1], gap * 2);
			}
			waves.Add(wave);
		}
		return waves;
	}

	static void Group(WaveOptions wave, GameObject alien, int count, float startDelay, Way way, float gap)
	{
		// Appends one entry to each of six parallel lists, keeping them the same length. The
		// maximum delay is 1.5 times the minimum, so a gap of 0.4 gives 0.4 to 0.6 seconds.
		wave.enemyPrefab.Add(alien);
		wave.enemyCount.Add(count);
		wave.startDelay.Add(startDelay);
		wave.delayBetweenMin.Add(gap);
		wave.delayBetweenMax.Add(gap * 1.5f);
		wave.path.Add(way);
	}

	#endregion

	#region Managers prefab

	/// <summary>
	/// The Managers prefab (tag Managers): the managers and services each on their object, the two pools, the UI,
	/// and UIManager last, so that every view has woken when UIManager's Awake uses it.
	/// </summary>
	static GameObject Managers()
	{
		// Only the root is made a prefab; everything else is built as its children. The tag is how
		// GameHost.Find reaches the hidden UI items.
		GameObject root = Make.Go("Managers").MakePrefab();
		root.tag = Constants.MANAGERS;
		Make.Go("DataManager", root).AddComponent<DataManager>();
		GameManager game = Make.Go("GameManager", root).AddComponent<GameManager>();
		game.laserWeaponPrefab = Prefabs.laser;
		game.freezeWeaponPrefab = Prefabs.freezer;
		game.missileWeaponPrefab = Prefabs.missile;
		game.tankWeaponPrefab = Prefabs.tank;
		game.waveWeaponPrefab = Prefabs.wave;
		game.flameWeaponPrefab = Prefabs.flame;
		game.blastPrefab = Prefabs.blast;
		game.touchScriptPrefab = Prefabs.touchScript;
		Make.Go("SoundManager", root).AddComponent<SoundManager>();
		Make.Go("PowerManager", root).AddComponent<PowerManager>().twisterPrefab = Prefabs.twister;
		Make.Go("AchievementManager", root).AddComponent<AchievementManager>();
		GameObject services = Make.Go("Services", root);
		services.AddComponent<AdmobManager>();
		services.AddComponent<FacebookManager>();
		services.AddComponent<TwitterManager>();
		services.AddComponent<GameCenterManager>();
		services.AddComponent<VideoAdManager>();
		services.AddComponent<InAppPurchaseManager>();
		services.AddComponent<GameAnalyticsManager>();
		foreach (string pool in new[] { Constants.ENEMIES_POOL, Constants.BULLETS_POOL })
			Make.Go(pool, root).AddComponent<SpawnPool>().poolName = pool;

		// Built outside the root and parented only at the end, after Menu, InGame and Screens have
		// filled its references.
		GameObject managerObject = new GameObject("UIManager");
		UIManager ui = managerObject.AddComponent<UIManager>();
		GameObject canvas = Make.Go("UI", root);
		ui.mainSpriteObject = Make.Go("MenuBackground", canvas);
		ui.mainSpriteObject.AddComponent<SpriteRenderer>();
		// Longer than a panel's clip, so that a view being hidden (pause, win) is gone before the scene changes.
		ui.levelLoadingWaitTime = 2 * Make.ClipLength;
		ui.moneyRewardCurve = new Curve();
		ui.alienRewardPrefab = Prefabs.reward;
		// Starts inactive.
		ui.santa = Make.Go("Santa", canvas, 0, 0, false);
		Menu(ui, canvas);
		InGame(ui, canvas);
		Screens(ui, canvas);
		managerObject.transform.SetParent(root.transform, false);
		return root;
	}

	static void Menu(UIManager ui, GameObject canvas)
	{
		MainView main = ui.mainView = Make.View<MainView>("MainView", canvas, true);
		GameObject m = main.gameObject;
		// All eight buttons are wired to UIManager. Index 1 is Share, whose sprite renderer gets
		// the up and down sprites.
		tk2dUIItem[] buttons = Make.Buttons(m, ui, "Play:OnPlay", "Share:OnShare", "Settings:OnSettings", "Achievement:OnAchievement",
			"RateUs:OnRateUs", "Feedback:OnFeedback", "Like:OnFBLikeUse", "FreeGift:GetFreeGift");
		main.spriteRenderer = buttons[1].GetComponent<SpriteRenderer>();
		main.shareUpSprite = new Sprite { name = "ShareUp" };
		main.shareDownSprite = new Sprite { name = "ShareDown" };
		// Both sub-panels are children of MainView and start inactive, as panels that hide.
		main.sharePopup = Make.Panel("SharePanel", m);
		Make.Buttons(main.sharePopup.gameObject, ui, "Facebook:OnFacebook", "Twitter:OnTwitter");
		main.settingAnimationHelper = Make.Panel("SettingsMenu", m);
		Make.Buttons(main.settingAnimationHelper.gameObject, ui, "Options:OnRealSettings", "Help:OnHelp", "About:OnAbout");

		ui.topBar = Make.Panel("TopBar", canvas);
		tk2dUIItem[] top = Make.Buttons(ui.topBar.gameObject, ui, "Back:OnLevelModeBack", "Upgrade:OnUpgrade", "Store:OnStore", "Powers:OnPowerPurchase");
		// top[1] is the Upgrade button.
		ui.topBarUpgradeWobble = top[1].gameObject.AddComponent<ScaleWobble>();

		LevelModeView modes = ui.levelModeView = Make.View<LevelModeView>("LevelModeView", canvas, true);
		modes.starText = Make.Text("StarText", modes.gameObject);
		tk2dUIItem[] modeButtons = Make.Buttons(modes.gameObject, ui, "Day:OnDayMode", "Snow:OnSnowMode", "Desert:OnDezertMode", "Night:OnNightMode");
		// Indexed like the buttons: Day, Snow, Desert, Night. GameHost.Show reports a mode whose
		// collider is disabled as locked.
		modes.levelModesColliders = new BoxCollider[4];
		modes.levelModesLockSprites = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			modes.levelModesColliders[i] = modeButtons[i].GetComponent<BoxCollider>();
			modes.levelModesLockSprites[i] = Make.Go("Lock", modeButtons[i].gameObject, 0, 0, false);
		}

		// Not tracked itself. Each of the four groups below gets the tracking clips without view
		// events, and GameHost.Show lists them by name.
		LevelSelectionView levels = ui.levelSelectionView = Make.View<LevelSelectionView>("LevelSelectionView", canvas);
		levels.levelModeAnimator = new Animator[4];
		levels.levelFixtures = new LevelFixtures[20];
		for (int g = 0; g < 4; g++)
		{
			GameObject group = Make.Go("Group" + (g + 1), levels.gameObject);
			Make.Clips(levels.levelModeAnimator[g] = group.AddComponent<Animator>(), false, true);
			group.AddComponent<HostShown>();
			for (int k = 0; k < 5; k++)
			{
				// Levels run 1 to 20 by group and column: group 3, column 4 (g 2, k 3) is level
				// 14. Columns stand at x -4, -2, 0, 2, 4.
				int n = g * 5 + k + 1;
				tk2dUIItem item = Make.Item("Level" + n, group, 2 * k - 4, 0);
				LevelFixtures fixture = levels.levelFixtures[n - 1] = item.gameObject.AddComponent<LevelFixtures>();
				fixture.levelNo = n;
				fixture.uiItem = item;
				fixture.lockObject = Make.Go("Lock", item.gameObject, 0, 0, false);
				fixture.stars = new SpriteRenderer[5];
				for (int s = 0; s < 5; s++)
					fixture.stars[s] = Make.Go("Star" + (s + 1), item.gameObject).AddComponent<SpriteRenderer>();
			}
		}
		levels.backButton = PanelButton("LevelBack", levels.gameObject, ui, "OnBackLevel");
		levels.forwardButton = PanelButton("LevelForward", levels.gameObject, ui, "OnForwardLevel");

		LoadingView loading = ui.loadingView = Make.View<LoadingView>("LoadingView", canvas, true);
		loading.blackImage = loading.gameObject.AddComponent<SpriteRenderer>();
		// The loading view is tracked, so GameHost sees when it covers the screen.
		loading.fadeTime = 0.5f;
		loading.hints = new[] { "Tip: a weapon's range shows when you touch it.", "Tip: repair damaged weapons before they blow up.", "Tip: powers help when a wave gets hard." };
		loading.hintText = Make.Text("Hint", loading.gameObject);
	}

	/// <summary>A button that is itself an AnimationHelper view (the level list's back and forward).</summary>
	static AnimationHelper PanelButton(string name, GameObject parent, MonoBehaviour target, string method)
	{
		// Starts inactive like any hiding panel, then gets the parts a touch needs and is wired to
		// the UIManager method.
		AnimationHelper helper = Make.Panel(name, parent);
		helper.gameObject.AddComponent<SpriteRenderer>();
		helper.gameObject.AddComponent<BoxCollider>();
		helper.gameObject.AddComponent<tk2dUIItem>();
		Make.Wire(helper.gameObject, target, method);
		return helper;
	}

	/// <summary>
	/// The level UI: status texts, the weapon bar, the round and row weapon menus of a spot, wave, speed and pause
	/// buttons, powers, the in-game store opener, the repair/sell menu, the placing confirmation and the
	/// pause/win/lose view. The repair/sell and yes/no buttons act on press, as the touch that closes them comes on
	/// release.
	/// </summary>
	static void InGame(UIManager ui, GameObject canvas)
	{
		InGameView game = ui.inGameView = Make.View<InGameView>("InGameView", canvas);
		GameObject g = game.gameObject;
		// Status, bar, buttons and powers all hang under this one object, stored as
		// inGameControlViewObject.
		GameObject controls = game.inGameControlViewObject = Make.Go("Controls", g);

		GameObject status = Make.Go("Status", controls, Constants.GAME_STASTICS_POS.x, Constants.GAME_STASTICS_POS.y);
		status.AddComponent<ScaleWobble>();
		game.gameStatusView = status.transform;
		game.healthText = Make.Text("HealthText", status);
		game.totalMoneyText = Make.Text("MoneyText", status);
		game.currentWaveText = Make.Text("WaveText", status);
		game.totalWaveText = Make.Text("TotalWaveText", status);
		game.totalStars = Make.Text("StarsText", status);
		game.moneyPlus = Make.Buttons(status, ui, "MoneyPlus:OnInGameStore")[0].gameObject;
		game.waveDefetedText = Make.Text("WaveDefeated", controls);
		game.newWaveText = Make.Text("NewWave", controls);

		GameObject bar = Make.Go("WeaponBar", controls, Constants.WEAPON_UI_6_POS.x, Constants.WEAPON_UI_6_POS.y);
		game.weaponSelectionView = bar.transform;
		game.weaponsUIItemReferences = new tk2dUIItem[6];
		// Bar items use the names of WeaponNames, so "click Laser" in GameHost finds the laser's
		// bar item.
		for (int i = 0; i < 6; i++)
			game.weaponsUIItemReferences[i] = WeaponItem(WeaponNames[i], bar, i, BarX[i], 0);
		// Maps each bar item to its named field by WeaponNames index: 0 laser, through 5 flame.
		UIWeapon[] barWeapons = System.Array.ConvertAll(game.weaponsUIItemReferences, item => item.GetComponent<UIWeapon>());
		game.laserWeapon = barWeapons[0];
		game.freezeWeapon = barWeapons[1];
		game.missileWeapon = barWeapons[2];
		game.tankWeapon = barWeapons[3];
		game.waveWeapon = barWeapons[4];
		game.flameWeapon = barWeapons[5];

		// The spot menu starts inactive. GameHost.ShowLevel lists its items only while it is
		// active.
		GameObject menu = Make.Go("WeaponMenu", g, 0, 0, false);
		menu.AddComponent<Animator>();
		game.weaponRoundSelectionView = menu.transform;
		game.weaponSelectionRoundObj = Make.Go("Round", menu);
		game.weaponSelectionHorizontalObj = Make.Go("Row", menu);
		// Twelve items interleaved: even indices are the round menu, odd the row. Round item i
		// sits 1.5 units out at i × 60°, so item 1 is at about (0.75, 1.3). Row item i is at x
		// 1.2i - 3, from -3 to 3.
		game.weaponsUIItemRefForTouch = new tk2dUIItem[12];
		for (int i = 0; i < 6; i++)
		{
			float angle = i * Mathf.PI / 3;
			game.weaponsUIItemRefForTouch[2 * i] = WeaponItem("Round" + WeaponNames[i], game.weaponSelectionRoundObj, i, 1.5f * Mathf.Cos(angle), 1.5f * Mathf.Sin(angle));
			game.weaponsUIItemRefForTouch[2 * i + 1] = WeaponItem("Row" + WeaponNames[i], game.weaponSelectionHorizontalObj, i, 1.2f * i - 3, 0);
		}

		float buttonsY = Constants.GAME_BUTTONS_Y_POS;
		tk2dUIItem waveButton = Make.Item("StartWave", controls, -12.5f, buttonsY);
		// The toggle is added before Make.Wire, so HostMessage.Awake picks OnToggle and sends
		// OnToggleWave with the toggle.
		game.waveToggleButton = waveButton.gameObject.AddComponent<tk2dUIToggleButton>();
		waveButton.gameObject.AddComponent<ScaleWobble>();
		Make.Wire(waveButton.gameObject, ui, "OnToggleWave");
		game.wavePauseButton = waveButton.transform;
		GameObject speeder = Make.Go("Speeder", controls, -10.5f, buttonsY);
		speeder.AddComponent<ScaleWobble>();
		game.gameSpeederButton = speeder.transform;
		game.gameSpeederObjects = new tk2dUIItem[4];
		string[] speeds = { Constants.ONE_X, Constants.TWO_X, Constants.FOUR_X, Constants.EIGHT_X };
		for (int i = 0; i < 4; i++)
		{
			game.gameSpeederObjects[i] = Make.Item("Speed" + speeds[i], speeder, 0, 0, speeds[i]);
			// Only the 1x item starts active. Each speed item is tagged with its speed constant.
			game.gameSpeederObjects[i].gameObject.SetActive(i == 0);
		}
		tk2dUIItem pause = Make.Buttons(controls, ui, "Pause:OnBackFromInGameView")[0];
		pause.transform.localPosition = new Vector3(12.5f, 6.5f, 0);
		pause.gameObject.AddComponent<ScaleWobble>();
		game.gamePauseButton = pause.transform;

		// hides is false, so the power panel is active from the start.
		game.specialPowerView = Make.Panel("PowerMenuPanel", controls, Constants.POWERUPS_PANEL_POS.x, Constants.POWERUPS_PANEL_POS.y, false);
		GameObject powers = game.specialPowerView.gameObject;
		// The opener is wired to InGameView itself rather than UIManager.
		game.powerViewButton = Make.Buttons(powers, game, "PowerMenu:OnClickPowerOpener")[0].gameObject.AddComponent<ScaleWobble>();
		// An empty prefix leaves the names as the power types, such as "Twister".
		game.specialPowerButtons = PowerButtons(powers, "");
		game.specialPowerScaleWobbleButtons = System.Array.ConvertAll(game.specialPowerButtons, b => b.gameObject.AddComponent<ScaleWobble>());
		game.inGamePurchasePowerView = Make.Panel("ShopOpener", controls, 11.7f, -1, false);
		Make.Buttons(game.inGamePurchasePowerView.gameObject, ui, "Shop:OnInGameStore");
		// The timer hides, so it starts inactive. ShowLevel prints its text only while it is
		// active.
		game.timerView = Make.Panel("Timer", g, 0, 6);
		game.timerText = Make.Text("TimerText", game.timerView.gameObject);
		game.testButtons = Make.Go("TestButtons", controls);
		Make.Buttons(game.testButtons, ui, "WinTest:OnWinGameOver", "PlusMoney:PlusMoney", "MinusMoney:MinusMoney");

		game.weaponView = Make.Go("WeaponView", g, 0, 0, false);
		tk2dUIItem[] weaponButtons = Make.Buttons(game.weaponView, ui, true, "Repair:RepairWeapon", "Sell:SellWeapon");
		game.repairButton = weaponButtons[0].transform;
		game.sellButton = weaponButtons[1].transform;
		// The price texts are children of the repair and sell buttons.
		game.weaponRepairText = Make.Text("RepairPrice", weaponButtons[0].gameObject);
		game.weaponSellText = Make.Text("SellPrice", weaponButtons[1].gameObject);
		game.weaponPlaceConfirmationView = Make.Go("Confirm", g, 0, 0, false);
		Make.Buttons(game.weaponPlaceConfirmationView, ui, true, "PlaceYes:OnWeaponPlaceTrue", "PlaceNo:OnWeaponPlaceFalse");

		game.blackSprite = Make.Go("Black", g).AddComponent<SpriteRenderer>();
		// Pause, win and lose share this one panel and each starts inactive.
		game.genericView = Make.Panel("ResultPanel", g);
		GameObject result = game.genericView.gameObject;
		game.pauseViewObject = Make.Go("PauseView", result, 0, 0, false);
		Make.Buttons(game.pauseViewObject, ui, "Resume:OnResume", "Home:OnHome", "Retry:OnRetry");
		game.winViewObject = Make.Go("WinView", result, 0, 0, false);
		tk2dUIItem[] win = Make.Buttons(game.winViewObject, ui, "Next:OnNextLevel", "WinHome:OnHome", "WinRetry:OnRetry", "PostFacebook:OnInGameFacebook", "PostTwitter:OnInGameTwitter");
		// win[3] is the PostFacebook button.
		game.facebookWobble = win[3].gameObject.AddComponent<ScaleWobble>();
		game.healthAnimationText = Make.Text("HealthScore", game.winViewObject);
		game.stars = new SpriteRenderer[5];
		game.starParticleSystem = new ParticleSystem[5];
		// Five stars, each with a sparkle. GameHost counts a star as earned when its x scale is
		// above 0.
		for (int i = 0; i < 5; i++)
		{
			game.stars[i] = Make.Go("Star" + (i + 1), game.winViewObject).AddComponent<SpriteRenderer>();
			game.starParticleSystem[i] = Make.Go("Sparkle", game.stars[i].gameObject).AddComponent<ParticleSystem>();
		}
		game.loseViewObject = Make.Go("LoseView", result, 0, 0, false);
		Make.Buttons(game.loseViewObject, ui, "LoseHome:OnHome", "LoseRetry:OnRetry");
		game.levelImageReference = Make.Go("LevelImage", result).AddComponent<SpriteRenderer>();
		game.levelsSprite = new Sprite[20];
		// Named Level1 to Level20, so level n's sprite is at index n - 1.
		for (int i = 0; i < 20; i++)
			game.levelsSprite[i] = new Sprite { name = "Level" + (i + 1) };
		game.viewAnimationCurve = new Curve();
		game.starAnimationCurve = new Curve();
	}

	static tk2dUIItem WeaponItem(string name, GameObject parent, int weapon, float x, float y)
	{
		// The weapon index picks tag and cost from the arrays parallel to WeaponNames. The round
		// and row items share the bar item's tag and price.
		tk2dUIItem item = Make.Item(name, parent, x, y, WeaponTags[weapon]);
		UIWeapon uiWeapon = item.gameObject.AddComponent<UIWeapon>();
		uiWeapon.weaponPrice = WeaponCosts[weapon];
		uiWeapon.weaponPriceText = Make.Text("Price", item.gameObject, WeaponCosts[weapon].ToString());
		uiWeapon.spriteRenderer = item.GetComponent<SpriteRenderer>();
		uiWeapon.disableColor = Color.gray;
		// The lock starts inactive.
		uiWeapon.lockObject = Make.Go("Lock", item.gameObject, 0, 0, false);
		return item;
	}

	static SpecialPowerButton[] PowerButtons(GameObject parent, string prefix)
	{
		SpecialPowerButton[] buttons = new SpecialPowerButton[Powers.Length];
		for (int i = 0; i < Powers.Length; i++)
		{
			// Names are prefix plus power type, so the level buttons ("Twister") and the stock
			// buttons ("StockTwister") differ for GameHost.Find. They stack downward from y -1.2
			// to -6 for Money.
			tk2dUIItem item = Make.Item(prefix + Powers[i], parent, 0, -1.2f * (i + 1));
			SpecialPowerButton button = buttons[i] = item.gameObject.AddComponent<SpecialPowerButton>();
			button.uiItem = item;
			button.powerType = Powers[i];
			button.countText = Make.Text("Count", item.gameObject, "0");
			button.lockObject = Make.Go("Lock", item.gameObject, 0, 0, false);
		}
		return buttons;
	}

	/// <summary>Upgrade, powers, stores, popup, level unlocker, settings, help and about.</summary>
	static void Screens(UIManager ui, GameObject canvas)
	{
		UpgradeView upgrade = ui.upgradeView = Make.View<UpgradeView>("UpgradeView", canvas);
		GameObject up = (upgrade.animationHelper = Make.Panel("UpgradePanel", upgrade.gameObject)).gameObject;
		upgrade.starText = Make.Text("StarText", up);
		upgrade.enableSprite = new Sprite { name = "UpgradeOn" };
		upgrade.disableSprite = new Sprite { name = "UpgradeOff" };
		upgrade.inGameBackground = Make.Go("InGameBackground", up, 0, 0, false);
		upgrade.laserWeaponButtons = UpgradeButtons(up, "Laser", WeaponType.LaserWeapon);
		upgrade.freezerWeaponButtons = UpgradeButtons(up, "Freezer", WeaponType.FreezerWeapon);
		upgrade.missileWeaponButtons = UpgradeButtons(up, "Missile", WeaponType.MissileGunWeapon);
		upgrade.fireWeaponButtons = UpgradeButtons(up, "Flame", WeaponType.FlameWeapon);
		upgrade.waveWeaponButtons = UpgradeButtons(up, "Wave", WeaponType.WaveWeapon);
		upgrade.tankWeaponButtons = UpgradeButtons(up, "Tank", WeaponType.TankWeapon);
		// Created active, unlike the panels. It holds the button that unlocks the wave weapon.
		upgrade.waveWeaponLock = Make.Go("WaveLock", up);
		Make.Buttons(upgrade.waveWeaponLock, ui, "UnlockWave:UnlockWaveWeapon");
		Make.Buttons(up, ui, "CloseUpgrade:OnCloseUpgrade");

		PowerView power = ui.powerView = Make.View<PowerView>("PowerView", canvas);
		GameObject powers = (power.animationHelper = Make.Panel("PowersPanel", power.gameObject)).gameObject;
		power.powerButtons = PowerButtons(powers, "Stock");
		// On the money power's lock (the last button), so that it goes with the lock once unlocked.
		power.unlockMoneyPowerButton = Make.Item("UnlockMoneyPower", power.powerButtons[4].lockObject);
		Make.Buttons(powers, ui, "ClosePowers:OnClosePower");

		StoreView store = ui.storeView = Make.View<StoreView>("StoreView", canvas);
		GameObject products = (store.animationHelper = Make.Panel("StorePanel", store.gameObject)).gameObject;
		store.inAppProductPurchaseButtons = Products(products, InAppPurchaseManager.InAppProducts.Stars10, InAppPurchaseManager.InAppProducts.Stars20,
			InAppPurchaseManager.InAppProducts.Stars40, InAppPurchaseManager.InAppProducts.Stars100, InAppPurchaseManager.InAppProducts.UpgradeAllWeapons,
			InAppPurchaseManager.InAppProducts.UnlockAllLevels, InAppPurchaseManager.InAppProducts.UnlockEverything);
		Make.Buttons(products, ui, "FreeStars:GetFreeStars", "CloseStore:OnCloseStore");

		InGameStoreView shop = ui.inGameStoreView = Make.View<InGameStoreView>("ShopView", canvas);
		GameObject money = (shop.animationHelper = Make.Panel("ShopPanel", shop.gameObject)).gameObject;
		shop.inAppProductPurchaseButtons = Products(money, InAppPurchaseManager.InAppProducts.Money300, InAppPurchaseManager.InAppProducts.Money600,
			InAppPurchaseManager.InAppProducts.Money1000);
		Make.Buttons(money, ui, "CloseShop:OnCloseInGameStoreView");

		PopupView popup = ui.popUpView = Make.View<PopupView>("PopupView", canvas);
		GameObject panel = (popup.animationHelper = Make.Panel("PopupPanel", popup.gameObject)).gameObject;
		popup.messageText = Make.Text("Message", panel);
		popup.okButton = Make.Item("OK", panel);
		// GameHost.PopupText prints "[OK]" while this label still reads "OK", and the label
		// otherwise; it does the same for Cancel.
		popup.okButtonText = Make.Text("Label", popup.okButton.gameObject, "OK");
		popup.cancelButton = Make.Item("Cancel", panel, 1.5f, 0);
		popup.cancelButtonText = Make.Text("Label", popup.cancelButton.gameObject, "Cancel");
		// The busy note hangs under the popup view rather than its panel and starts inactive.
		popup.loadingObject = Make.Go("Busy", popup.gameObject, 0, 0, false);
		popup.loadingText = Make.Text("Note", popup.loadingObject);
		popup.tutorialTexts = TutorialTexts();

		ui.levelUnlockerView = Make.Panel("Unlocker", canvas);
		Make.Buttons(ui.levelUnlockerView.gameObject, ui, "UnlockLevels:OnStarToUnlock20Levels", "ShareUnlock:OnShareOnFB", "CloseUnlocker:OnCloseLevelUnlocker");

		GameSettingsView settings = ui.gameSettingsView = Make.View<GameSettingsView>("SettingsView", canvas);
		GameObject options = (settings.animationHelper = Make.Panel("OptionsPanel", settings.gameObject)).gameObject;
		// The music slider sits at y 2, the sound slider at y 1.
		settings.musicSlider = Slider("MusicSlider", options, ui, "OnScrollMusic", 2);
		settings.soundSlider = Slider("SoundSlider", options, ui, "OnScrollSound", 1);
		settings.tutorialOnOffText = Make.Text("TutorialState", options);
		Make.Buttons(options, ui, "TutorialOnOff:OnTutorialOnOff", "MoreInfo:OnMoreInfo", "RestorePurchase:OnRestorePurchase", "CloseSettings:OnCloseSettings");
		ui.helpView = Make.Panel("HelpView", canvas);
		Make.Buttons(ui.helpView.gameObject, ui, "CloseHelp:OnCloseHelp");
		ui.aboutView = Make.Panel("AboutView", canvas);
		Make.Buttons(ui.aboutView.gameObject, ui, "CloseAbout:OnCloseAbout");
	}

	static UIUpgradeButton[] UpgradeButtons(GameObject parent, string weapon, WeaponType type)
	{
		UIUpgradeButton[] buttons = new UIUpgradeButton[2];
		for (int i = 0; i < 2; i++)
		{
			tk2dUIItem item = Make.Item("Up" + weapon + (i + 1), parent);
			UIUpgradeButton button = buttons[i] = item.gameObject.AddComponent<UIUpgradeButton>();
			// Two steps per weapon, costing 5 and 10 stars, for upgrade levels 1 and 2, named e.g.
			// "UpLaser1" and "UpLaser2".
			button.star = 5 * (i + 1);
			button.weaponType = type;
			button.upgradeLevel = (UpgradeLevel)(i + 1);
			button.uiItem = item;
			button.spriteRenderer = item.GetComponent<SpriteRenderer>();
			button.starGroup = Make.Go("Stars", item.gameObject);
			item.gameObject.AddComponent<ScaleWobble>();
		}
		return buttons;
	}

	static InAppProductPurchaseButton[] Products(GameObject parent, params InAppPurchaseManager.InAppProducts[] products)
	{
		InAppProductPurchaseButton[] buttons = new InAppProductPurchaseButton[products.Length];
		for (int i = 0; i < products.Length; i++)
		{
			// Named "Buy" plus the product and stacked one unit apart downward. GameHost.Show
			// prints "(no price)" while the price text is empty.
			tk2dUIItem item = Make.Item("Buy" + products[i], parent, 0, -i);
			InAppProductPurchaseButton button = buttons[i] = item.gameObject.AddComponent<InAppProductPurchaseButton>();
			button.inAppProduct = products[i];
			button.priceText = Make.Text("Price", item.gameObject);
			button.uiItem = item;
		}
		return buttons;
	}

	/// <summary>A slider 4 units wide: its value is where the thumb is dragged along it.</summary>
	static tk2dUIScrollbar Slider(string name, GameObject parent, MonoBehaviour target, string method, float y)
	{
		// The thumb is a single item with a scrollbar added before wiring, so HostMessage sends
		// the scrollbar on each change. GameHost.Drag sets the value as x's place between the
		// thumb's x - 2 and x + 2.
		tk2dUIItem thumb = Make.Item(name, parent, 0, y);
		tk2dUIScrollbar scrollbar = thumb.gameObject.AddComponent<tk2dUIScrollbar>();
		Make.Wire(thumb.gameObject, target, method);
		return scrollbar;
	}

	static PopupView.TutorialText[] TutorialTexts()
	{
		// Flat pairs: each even slot must be a TutorialAction and the next a string, or the casts
		// below throw.
		object[] texts = {
			TutorialAction.WeaponSpot, "Weapons stand on these glowing spots.",
			TutorialAction.HandTutorial, "Drag the laser from the bar onto a spot, or tap a spot and pick it.",
			TutorialAction.LazerWeaponDesc, "The laser shoots the nearest alien.",
			TutorialAction.WavePlayButtonDesc, "Press play to start the aliens' wave.",
			TutorialAction.GameStausDesc, "Here are your health, money and wave.",
			TutorialAction.FirstWaveDefeated, "Wave defeated! A new weapon is ready.",
			TutorialAction.SecondWaveDefeated, "Wave defeated! Another weapon is ready.",
			TutorialAction.FreezerWeaponDesc, "The freezer slows aliens down.",
			TutorialAction.FlameWeaponDesc, "The flame burns every alien in its range.",
			TutorialAction.MissileWeaponDesc, "The missile gun hits hard from far away.",
			TutorialAction.WaveWeaponDesc, "The sonic wave hits every alien in its range.",
			TutorialAction.TankerWeaponDesc, "The tank is the strongest weapon.",
			TutorialAction.SpeederDesc, "This button speeds the game up.",
			TutorialAction.DamageWeapon, "Aliens damaged a weapon: touch it to repair or sell it.",
			TutorialAction.PowerIntro, "Special powers help in hard times: open them here.",
			TutorialAction.PowerClick, "Pick a power to use it.",
			TutorialAction.TwisterPowerDesc, "The twister sweeps the aliens off their paths.",
			TutorialAction.FreezerPowerDesc, "Freeze stops every alien for a while.",
			TutorialAction.ShieldPowerDesc, "The shield keeps your weapons from harm.",
			TutorialAction.BlastPowerDesc, "Blast: tap aliens to blow them up.",
			TutorialAction.BlastPowerInstructionMessage, "Tap the aliens now!",
			TutorialAction.PinchZoomMessage, "Pinch to zoom in and out." };
		// 44 entries give 22 texts. An odd length would silently drop the last action.
		PopupView.TutorialText[] result = new PopupView.TutorialText[texts.Length / 2];
		for (int i = 0; i < result.Length; i++)
			result[i] = new PopupView.TutorialText { action = (TutorialAction)texts[2 * i], text = (string)texts[2 * i + 1] };
		return result;
	}

	#endregion
}
