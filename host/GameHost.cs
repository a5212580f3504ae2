// The host's surface for the program and the tests: Start builds the scenes and starts the game at scene 0,
// Execute runs one command on the simulated clock and returns what the player would see, Find gives the UI item
// of a name, Show the state of the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class GameHost
{
	public const float FrameTime = 1f / 30f;
	/// <summary>Game time after a click, tap, key or drag, for the views to animate.</summary>
	public const float SettleTime = 1;

	/// <summary>Where the output goes as it is printed (besides Execute's result); null for none.</summary>
	public static TextWriter Out = Console.Out;
	/// <summary>True once the game asked to quit or the quit command came.</summary>
	public static bool Finished { get; private set; }

	static List<string> output = new List<string>();
	static string lastScene, lastView, lastPopup, lastNote;
	static bool urlHooked;

	/// <summary>
	/// Starts the game as a fresh process would: static event lists emptied, the engine reset, layers, screen and
	/// save folder set, the scenes registered, scene 0 loaded and one second run.
	/// </summary>
	public static void Start(string saveDir, bool fullTutorial = false)
	{
		foreach (Type type in typeof(GameEvents).Assembly.GetTypes())
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (typeof(Delegate).IsAssignableFrom(field.FieldType) && !type.ContainsGenericParameters)
					field.SetValue(null, null);
		Engine.Reset();
		Screen.SetResolution(1366, 768, true);
		Engine.AddLayer("Enemy", 8);
		Engine.AddLayer("FlyingEnemy", 9);
		Engine.AddLayer("Weapon", 10);
		Directory.CreateDirectory(saveDir);
		Application.persistentDataPath = Path.GetFullPath(saveDir);
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Finished = false;
		lastScene = lastView = lastPopup = lastNote = null;
		if (!urlHooked)
			Application.urlOpened += url => Print("url: " + url);
		urlHooked = true;
		GameEvents.onNewWaveLaunch += wave => Print("wave " + wave + " of " + Singleton<GameManager>.Instance.waveCount);
		GameEvents.onGameOver += won => Print(won ? "level won" : "level lost");
		Scenes.Register(fullTutorial);
		Engine.LoadFirstScene(0);
		Frames(1);
	}

	/// <summary>Runs one command line and returns the lines printed for it.</summary>
	public static List<string> Execute(string commandLine)
	{
		output = new List<string>();
		string[] words = commandLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		int arguments = words.Length - 1;
		bool numbers = arguments < 2 || (Number(words[arguments - 1], out x) && Number(words[arguments], out y));
		string command = words.Length > 0 ? words[0].ToLowerInvariant() : "";
		if (command == "click" && arguments == 1)
			Click(words[1]);
		else if (command == "drag" && arguments == 3 && numbers)
			Drag(words[1], x, y);
		else if (command == "tap" && arguments == 2 && numbers)
			Tap(new Vector3(x, y, 0));
		else if (command == "key" && arguments == 1)
			Key(words[1]);
		else if (command == "wait" && arguments == 1 && Number(words[1], out x))
			Frames(x);
		else if (command == "show" && arguments == 0)
			foreach (string line in Show().Split('\n'))
				Print(line);
		else if (command == "quit" && arguments == 0)
			Finished = true;
		else if (command != "")
			Print("commands: click NAME, drag NAME X Y, tap X Y, key NAME, wait SECONDS, show, quit");
		return output;
	}

	static bool Number(string text, out float value)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>
	/// The UI item of this name (a touchable one first, then one on screen, then a hidden one of the UI); for a spot
	/// holding a weapon, the weapon's.
	/// </summary>
	public static tk2dUIItem Find(string name)
	{
		tk2dUIItem found = null;
		List<tk2dUIItem> items = new List<tk2dUIItem>(UnityEngine.Object.FindObjectsOfType<tk2dUIItem>());
		GameObject managers = GameObject.FindGameObjectWithTag(Constants.MANAGERS);
		if (managers != null)
			items.AddRange(managers.GetComponentsInChildren<tk2dUIItem>(true));
		foreach (tk2dUIItem item in items)
			if (item.name == name && (found == null || Rank(item) > Rank(found)))
				found = item;
		if (found == null || !found.IsTouchable)
		{
			Weapon weapon = WeaponAt(name);
			if (weapon != null)
				found = weapon.GetComponent<tk2dUIItem>();
		}
		return found;
	}

	static int Rank(tk2dUIItem item)
	{
		return item.IsTouchable ? 2 : item.gameObject.activeInHierarchy ? 1 : 0;
	}

	static void Print(string line)
	{
		output.Add(line);
		if (Out != null)
			Out.WriteLine(line);
	}

	#region Input

	/// <summary>
	/// A tap on the item: touch down, the item pressed, touch up, the item released (its click). The item reacts
	/// after the scripts have seen the touch of that frame, as the 2D Toolkit's camera does.
	/// </summary>
	static void Click(string name)
	{
		tk2dUIItem item = Reachable(name);
		if (item == null)
			return;
		Vector3 screen = ScreenPoint(item.transform.position);
		Engine.SetTouch(true, screen);
		Frame();
		item.SimulateDown();
		Engine.SetTouch(false, screen);
		Frame();
		item.SimulateRelease();
		Frames(SettleTime);
	}

	/// <summary>
	/// Presses the item and moves the touch so that the dragged weapon (drawn above the finger) reaches X,Y, then
	/// lets go; on a slider, moves its thumb to X along its 4 units.
	/// </summary>
	static void Drag(string name, float x, float y)
	{
		tk2dUIItem item = Reachable(name);
		if (item == null)
			return;
		Vector3 from = item.transform.position, target = new Vector3(x, y, 0), touch = from;
		Engine.SetTouch(true, ScreenPoint(from));
		Frame();
		item.SimulateDown();
		tk2dUIScrollbar slider = item.GetComponent<tk2dUIScrollbar>();
		if (slider != null)
			slider.Value = Mathf.InverseLerp(from.x - 2, from.x + 2, x);
		Weapon dragged = null;
		foreach (Weapon weapon in UnityEngine.Object.FindObjectsOfType<Weapon>())
			if (!weapon.isPlaced && !weapon.isActive)
				dragged = weapon;
		for (int i = 1; i <= 15 && slider == null; i++)
		{
			Vector3 offset = dragged != null ? dragged.transform.position - touch : Vector3.zero;
			offset.z = 0;
			touch = Vector3.Lerp(from, target, i / 15f) - offset;
			Engine.SetTouch(true, ScreenPoint(touch));
			Frame();
		}
		Engine.SetTouch(false, ScreenPoint(touch));
		Frame();
		item.SimulateRelease();
		Frames(SettleTime);
	}

	static void Tap(Vector3 world)
	{
		Vector3 screen = ScreenPoint(world);
		Engine.SetTouch(true, screen);
		Frame();
		Engine.SetTouch(false, screen);
		Frame();
		Frames(SettleTime);
	}

	static void Key(string name)
	{
		KeyCode key;
		if (!Enum.TryParse(name, true, out key))
		{
			Print("no key " + name);
			return;
		}
		Engine.PressKey(key);
		Frame();
		Frames(SettleTime);
	}

	/// <summary>
	/// The item if a touch can reach it now: active, enabled with its collider, on screen (in a view that is shown,
	/// not moved away or scaled to nothing), and inside the popup while one is open.
	/// </summary>
	static tk2dUIItem Reachable(string name)
	{
		tk2dUIItem item = Find(name);
		if (item == null || !item.gameObject.activeInHierarchy)
		{
			Print(name + " is not on screen");
			return null;
		}
		GameObject popup = Singleton<UIManager>.Instance.popUpView.animationHelper.gameObject;
		bool inPopup = false, hidden = false;
		for (Transform t = item.transform; t != null; t = t.parent)
		{
			HostShown view = t.GetComponent<HostShown>();
			hidden |= view != null && !view.shown;
			inPopup |= t.gameObject == popup;
		}
		Vector3 screen = ScreenPoint(item.transform.position);
		bool offScreen = screen.x < 0 || screen.x > Screen.width || screen.y < 0 || screen.y > Screen.height || item.transform.lossyScale.x == 0;
		if (!item.IsTouchable || hidden || offScreen || (popup.activeInHierarchy && !inPopup))
		{
			Print(name + " can't be touched now");
			return null;
		}
		return item;
	}

	static Vector3 ScreenPoint(Vector3 world)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(world);
		screen.z = 0;
		return screen;
	}

	#endregion

	#region Frames and what they show

	static void Frames(float seconds)
	{
		for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0 && !Finished; i--)
			Frame();
	}

	/// <summary>One frame, then what changed on screen: scene, view, popup, loading note, quit.</summary>
	static void Frame()
	{
		Engine.Step(FrameTime);
		Changed(ref lastScene, SceneName(), "scene: ");
		UIManager ui = Singleton<UIManager>.Instance;
		if (ui != null)
		{
			Changed(ref lastView, ui.GetCurrentActivatedView().ToString(), "view: ");
			Changed(ref lastPopup, PopupText(ui.popUpView), "popup: ");
			Changed(ref lastNote, ui.popUpView.loadingObject.activeInHierarchy ? ui.popUpView.loadingText.text : null, "loading: ");
		}
		if (Engine.quitRequested && !Finished)
		{
			Print("the game quits");
			Finished = true;
		}
	}

	static void Changed(ref string last, string now, string label)
	{
		if (now != last && now != null)
			Print(label + now);
		last = now;
	}

	static string SceneName()
	{
		int level = Application.loadedLevel;
		return level == 0 ? "menu" : level == 22 ? "tutorial" : "level " + level;
	}

	/// <summary>The open popup's message and buttons, or null.</summary>
	static string PopupText(PopupView popup)
	{
		if (!popup.animationHelper.gameObject.activeInHierarchy)
			return null;
		string ok = popup.okButtonText.text == "OK" ? "[OK]" : "[OK: " + popup.okButtonText.text + "]";
		string cancel = !popup.cancelButton.gameObject.activeSelf ? "" : popup.cancelButtonText.text == "Cancel" ? " [Cancel]" : " [Cancel: " + popup.cancelButtonText.text + "]";
		return string.Join(" ", popup.messageText.text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)) + "  " + ok + cancel;
	}

	static Weapon WeaponAt(string spotName)
	{
		GameObject spots = GameObject.FindGameObjectWithTag(Constants.WEAPON_PLACE_POINTS);
		Transform spot = spots != null ? spots.transform.Find(spotName) : null;
		if (spot != null)
			foreach (Weapon weapon in UnityEngine.Object.FindObjectsOfType<Weapon>())
				if (weapon.isPlaced && Vector3.Distance(weapon.transform.position, spot.position) <= Constants.WEAPON_PLACEMENT_DISTANCE_THRESHOLD)
					return weapon;
		return null;
	}

	static string SpotOf(Weapon weapon)
	{
		for (int i = 1; i <= Scenes.Spots.Length; i++)
			if (WeaponAt("Spot" + i) == weapon)
				return "Spot" + i;
		return "(" + weapon.transform.position.x.ToString("0.#") + ", " + weapon.transform.position.y.ToString("0.#") + ")";
	}

	#endregion

	#region Show

	static readonly string[] Panels = { "SharePanel", "SettingsMenu", "TopBar", "OptionsPanel", "HelpView", "AboutView", "UpgradePanel",
		"PowersPanel", "StorePanel", "ShopPanel", "Unlocker", "WeaponMenu", "WeaponView", "Confirm", "PauseView", "WinView", "LoseView", "Timer" };

	/// <summary>What the screen shows: scene, view, stars, banner, music, popup, open panels; in the menu the levels,
	/// upgrades and powers; in a level money, health, wave, aliens, speed, weapons, the weapon bar and the powers.</summary>
	public static string Show()
	{
		UIManager ui = Singleton<UIManager>.Instance;
		DataManager data = Singleton<DataManager>.Instance;
		AdmobManager ads = Singleton<AdmobManager>.Instance;
		StringBuilder text = new StringBuilder();
		text.Append("scene: " + SceneName() + "   view: " + ui.GetCurrentActivatedView() + "   stars: " + data.totalStars);
		text.Append("   banner: " + (ads.isBannerShown ? (ads.isBannerAtBottom ? "bottom" : "top") : "hidden"));
		text.Append("   music: " + (AudioController.currentMusic != null && AudioController.currentMusic.IsPlaying() ? AudioController.currentMusic.audioID : "off"));
		string popup = PopupText(ui.popUpView);
		if (popup != null)
			text.Append("\npopup: " + popup);
		List<string> open = new List<string>();
		foreach (string name in new[] { "MainView", "LevelModeView", "Group1", "Group2", "Group3", "Group4", "LoadingView" })
		{
			GameObject view = GameObject.Find(name);
			if (view != null && view.GetComponent<HostShown>().shown)
				open.Add(name);
		}
		foreach (string name in Panels)
			if (GameObject.Find(name) != null)
				open.Add(name);
		text.Append("\non screen: " + string.Join(", ", open));
		GameSettingsView settings = ui.gameSettingsView;
		if (settings.animationHelper.gameObject.activeInHierarchy)
			text.Append("\nsettings: music " + settings.musicSlider.Value + ", sound " + settings.soundSlider.Value + ", tutorial " + settings.tutorialOnOffText.text);
		foreach (InGameStoreView store in new[] { ui.storeView, ui.inGameStoreView })
			if (store.animationHelper.gameObject.activeInHierarchy)
				text.Append("\nproducts: " + string.Join(", ", Array.ConvertAll(store.inAppProductPurchaseButtons, b => b.name + " " + (b.priceText.text == "" ? "(no price)" : b.priceText.text))));
		if (Application.loadedLevel == 0)
		{
			if (open.Contains("LevelModeView"))
				text.Append("\nmodes: " + string.Join(", ", Array.ConvertAll(ui.levelModeView.levelModesColliders, c => c.name + (c.enabled ? "" : " locked"))));
			List<string> levels = new List<string>();
			foreach (LevelData level in data.GetLevelData())
				if (level.levelNo <= 20)
					levels.Add(level.levelNo + (level.isLock ? ":locked" : ":" + level.achievedStars + "*"));
			text.Append("\nlevels: " + string.Join(" ", levels) + (data.isLevel12To20Unlocked ? "" : "  (12-20 need unlocking)"));
			List<string> upgrades = new List<string>();
			foreach (WeaponType type in Enum.GetValues(typeof(WeaponType)))
				upgrades.Add(type + " " + data.GetWeaponUpgrade(type));
			text.Append("\nupgrades: " + string.Join(", ", upgrades) + (data.isWaveWeaponUnlocked ? "" : "  (wave weapon locked)"));
		}
		else
			ShowLevel(text, ui, data);
		List<string> powers = new List<string>();
		foreach (Power.SpecialPowerTypes type in Enum.GetValues(typeof(Power.SpecialPowerTypes)))
			if (type != Power.SpecialPowerTypes.None)
				powers.Add(type + " " + data.GetSpecialPowerCount(type));
		text.Append("\npowers: " + string.Join(", ", powers) + (data.isMoneyPowerUnlocked ? "" : "  (money power locked)"));
		List<string> sounds = new List<string>();
		foreach (AudioObject sound in AudioController.playing)
			if (sound != AudioController.currentMusic && sound.IsPlaying() && !sounds.Contains(sound.audioID))
				sounds.Add(sound.audioID);
		if (sounds.Count > 0)
			text.Append("\nsounds: " + string.Join(", ", sounds));
		return text.ToString();
	}

	static void ShowLevel(StringBuilder text, UIManager ui, DataManager data)
	{
		GameManager game = Singleton<GameManager>.Instance;
		PowerManager power = Singleton<PowerManager>.Instance;
		InGameView view = ui.inGameView;
		float scale = Time.timeScale;
		text.Append("\nmoney: " + data.totalMoney + "   health: " + game.thisLevelHealth + "   wave: " + game.wave + "/" + game.waveCount
			+ (game.isCurrentWaveIsPaused ? " (stopped)" : " (running)") + "   aliens: " + game.enemiesAlive
			+ "   speed: " + (scale == 0 ? "paused" : scale + "x"));
		List<string> weapons = new List<string>();
		foreach (Weapon weapon in UnityEngine.Object.FindObjectsOfType<Weapon>())
			if (weapon.isPlaced)
				weapons.Add(SpotOf(weapon) + " " + weapon.weaponType + " " + Mathf.RoundToInt(100 * weapon.GetComponent<Health>().normalizedHealthFactor) + "%"
					+ (weapon.isActive ? "" : " (not confirmed)"));
		text.Append("\nweapons: " + (weapons.Count > 0 ? string.Join(", ", weapons) : "none"));
		List<string> free = new List<string>();
		for (int i = 0; i < Scenes.Spots.Length; i++)
			if (WeaponAt("Spot" + (i + 1)) == null)
				free.Add("Spot" + (i + 1) + " " + Scenes.Spots[i].x + "," + Scenes.Spots[i].y);
		text.Append("\nfree spots: " + string.Join("  ", free));
		List<string> bar = new List<string>();
		foreach (tk2dUIItem item in view.weaponsUIItemReferences)
			bar.Add(ItemState(item));
		text.Append("\nbar: " + string.Join(", ", bar));
		if (view.weaponRoundSelectionView.gameObject.activeInHierarchy)
		{
			List<string> menu = new List<string>();
			foreach (tk2dUIItem item in view.weaponsUIItemRefForTouch)
				if (item.gameObject.activeInHierarchy)
					menu.Add(ItemState(item));
			text.Append("\nspot menu: " + string.Join(", ", menu));
		}
		if (view.weaponView.activeInHierarchy)
			text.Append("\nweapon menu: Repair " + view.weaponRepairText.text + ", Sell " + view.weaponSellText.text);
		if (view.winViewObject.activeInHierarchy)
		{
			int stars = 0;
			foreach (SpriteRenderer star in view.stars)
				stars += star.transform.localScale.x > 0 ? 1 : 0;
			text.Append("\nvictory: " + stars + " stars, health " + view.healthAnimationText.text);
		}
		if (view.loseViewObject.activeInHierarchy)
			text.Append("\ndefeat");
		List<string> active = new List<string>();
		foreach (KeyValuePair<string, PowerManager.SpecialPower> p in new Dictionary<string, PowerManager.SpecialPower> {
			{ "blast", power.blastPower }, { "freeze", power.freezePower }, { "shield", power.shieldPower }, { "money", power.moneyPower } })
			if (p.Value.isActive)
				active.Add(p.Key);
		if (power.totalTwisters > 0)
			active.Add("twister");
		if (active.Count > 0)
			text.Append("\nactive powers: " + string.Join(", ", active) + (view.timerView.gameObject.activeInHierarchy ? " (" + view.timerText.text + " s)" : ""));
	}

	static string ItemState(tk2dUIItem item)
	{
		UIWeapon weapon = item.GetComponent<UIWeapon>();
		return item.name + " " + weapon.weaponPrice + (weapon.isLocked ? " locked" : weapon.isEnabled ? "" : " off");
	}

	#endregion
}
