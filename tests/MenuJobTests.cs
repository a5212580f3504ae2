using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Base of the job tests: a new player on a fresh save, driven through the host's commands as a player does.
/// </summary>
public abstract class JobTest : GameTest
{
	/// <summary>A level's status line: money, health, wave, aliens and speed.</summary>
	protected static string Status()
	{
		return Shown().Split('\n').Single(line => line.StartsWith("money:"));
	}

	/// <summary>The panels and views listed on the "on screen:" line.</summary>
	protected static string[] OnScreen()
	{
		return Shown().Split('\n').Single(line => line.StartsWith("on screen:")).Substring(10).Split(',').Select(name => name.Trim()).ToArray();
	}

	/// <summary>The number after "name: " on the screen, e.g. Number("money").</summary>
	protected static int Number(string name)
	{
		return int.Parse(Regex.Match(Shown(), "\\b" + name + ": (\\d+)").Groups[1].Value);
	}

	/// <summary>The first Play of a fresh save starts the small tutorial; its Pause button and OK leave it for the menu.</summary>
	protected List<string> SkipTutorial()
	{
		return Run("click Play", "click Pause", "click OK");
	}

	/// <summary>Level 1 with its tips read (the small tutorial skipped first if due): a laser bought on Spot1, the wave not started yet.</summary>
	protected void Level1()
	{
		if (Data.smallTutorial)
			SkipTutorial();
		Run("click Play", "click Day", "click Level1", "wait 3", "click OK", "drag Laser -9 -0.5", "click OK", "click OK", "wait 6", "click OK");
		Assert.Contains("weapons: Spot1 LaserWeapon 100%", Shown());
	}

	/// <summary>
	/// Wins the Day levels 1 to last (2 or more) with the P key, each once its tip has come; ends on the level list,
	/// where the win view's Home leads.
	/// </summary>
	protected void WinDayLevels(int last)
	{
		SkipTutorial();
		Run("click Play", "click Day", "click Level1", "wait 3", "key P", "wait 1", "click OK", "click Next", "wait 3");
		for (int level = 2; level <= last; level++)
		{
			if (level > 2)
				Run("click Level" + level, "wait 3");
			Assert.Contains("level won", Run("key P"));
			Assert.Contains("scene: menu", Run("click WinHome", "wait 2.5"));
			// Back home, the third win brings the upgrade notice and the fourth the rate prompt.
			if (level == 3 && level < last)
				Run("click CloseUpgrade");
			if (level == 4)
				Run("click Cancel");
		}
	}

	/// <summary>A save of earlier play, written by the game, then the program started again on it.</summary>
	protected void ReturnWith(System.Action<DataManager> earlierPlay)
	{
		if (Data.smallTutorial)
			SkipTutorial();
		earlierPlay(Data);
		Restart();
	}

}

/// <summary>What a player does in the menu: start, choosing a level, upgrades, powers, stores, unlocks, settings, social, back key, saves, ads.</summary>
public class MenuJobTests : JobTest
{
	/// <summary>The managers are made once, the save is written, the menu music plays on the main view.</summary>
	[Fact]
	public void TheGameStartsOnTheMainViewWithItsMusicAndASave()
	{
		Assert.StartsWith("scene: menu   view: MainView", Shown());
		Assert.Contains("music: AlienAttake", Shown());
		Assert.Equal(new[] { "MainView" }, OnScreen());
		Assert.True(File.Exists(Path.Combine(saveDir, "aadata")));
		Assert.Contains("scene: menu", SkipTutorial());
		Assert.Single(Object.FindObjectsOfType<UIManager>());
		Assert.Single(Object.FindObjectsOfType<DataManager>());
		Assert.Single(Object.FindObjectsOfType<GameManager>());
		NoScriptErrors();
	}

	/// <summary>Play, the modes with the locked ones, the level list and its groups, the level loading; the saved tutorial setting alone keeps no view away.</summary>
	[Fact]
	public void PlayLeadsThroughTheModesAndTheLevelListToTheLevel()
	{
		SkipTutorial();
		Data.tutorial = true;
		Assert.Contains("view: LevelModeView", Run("click Play"));
		Assert.Equal(new[] { "LevelModeView", "TopBar" }, OnScreen().Where(panel => panel == "LevelModeView" || panel == "TopBar"));
		Data.tutorial = false;
		Assert.Contains("modes: Day, Snow locked, Desert locked, Night locked", Shown());
		Assert.Contains("Snow can't be touched now", Run("click Snow"));
		Run("click Day");
		Assert.Contains("Group1", OnScreen());
		Assert.Contains("Level2 can't be touched now", Run("click Level2"));
		Run("click LevelForward");
		Assert.Contains("Group2", OnScreen());
		Assert.DoesNotContain("Group1", OnScreen());
		Run("click LevelBack");
		Assert.Contains("Group1", OnScreen());
		List<string> lines = Run("click Level1", "wait 1");
		Assert.Equal(new[] { "view: LoadingView", "scene: level 1", "view: InGameView" }, lines.Where(line => line.StartsWith("view: ") || line.StartsWith("scene: ")));
		Assert.Contains("money: 100   health: 100   wave: 0/2", Shown());
		NoScriptErrors();
	}

	/// <summary>Back in the menu after a win on level 3 the upgrade view comes by itself; stars buy the laser's next step; closing it goes back.</summary>
	[Fact]
	public void AWinOnLevelThreeBringsTheUpgradeViewWhereStarsUpgradeTheLaser()
	{
		WinDayLevels(3);
		Assert.Contains("UpgradePanel", OnScreen());
		Assert.Equal(15, Data.totalStars);
		Assert.Contains("UpLaser2 can't be touched now", Run("click UpLaser2"));
		Assert.True(Popup(Run("click UpLaser1"), "Now LASER weapon is more powerfull"));
		Assert.Equal(1, Data.GetWeaponUpgrade(WeaponType.LaserWeapon));
		Assert.Equal(10, Data.totalStars);
		Run("click OK", "click CloseUpgrade");
		Assert.DoesNotContain("UpgradePanel", OnScreen());
		Assert.Contains("view: LevelSelectionView", Shown());
		Assert.Equal(10, Data.totalStars);
		NoScriptErrors();
	}

	/// <summary>Twenty stars from four wins unlock the money power on the power screen.</summary>
	[Fact]
	public void ThePowerScreenUnlocksTheMoneyPowerForTwentyStars()
	{
		WinDayLevels(4);
		Assert.Equal(20, Data.totalStars);
		Run("click Powers");
		Assert.Contains("PowersPanel", OnScreen());
		Assert.Contains("StockMoney can't be touched now", Run("click StockMoney"));
		Run("click UnlockMoneyPower");
		Assert.True(Data.isMoneyPowerUnlocked);
		Assert.Equal(0, Data.totalStars);
		Assert.DoesNotContain("(money power locked)", Shown());
		Assert.Contains("UnlockMoneyPower is not on screen", Run("click UnlockMoneyPower"));
		Run("click ClosePowers");
		Assert.DoesNotContain("PowersPanel", OnScreen());
		NoScriptErrors();
	}

	/// <summary>The store shows its products, an unpaid purchase fails, no video ad gives no star; the in-game store pauses.</summary>
	[Fact]
	public void TheStoresOpenAndAnUnpaidPurchaseFails()
	{
		SkipTutorial();
		Run("click Play", "click Store");
		Assert.Contains("products: BuyStars10 (no price), BuyStars20 (no price)", Shown());
		Assert.Contains("popup: Purchase Failed  [OK]", Run("click BuyStars40", "wait 1"));
		Assert.DoesNotContain("StorePanel", OnScreen());
		Run("click OK", "click Store", "click FreeStars", "wait 1");
		Assert.DoesNotContain("StorePanel", OnScreen());
		Assert.Equal(0, Data.totalStars);
		Run("click Back");
		Level1();
		Assert.Contains("MoneyPlus is not on screen", Run("click MoneyPlus"));
		Run("drag Laser 2 0.5", "drag Laser -2 0.5", "click MoneyPlus");
		Assert.Contains("ShopPanel", OnScreen());
		Assert.Contains("products: BuyMoney300 (no price)", Shown());
		Assert.Contains("speed: paused", Shown());
		Run("click CloseShop");
		Assert.DoesNotContain("ShopPanel", OnScreen());
		Assert.Contains("speed: 1x", Shown());
		Assert.Contains("popup: Purchase Failed  [OK]", Run("click MoneyPlus", "click BuyMoney300", "wait 1"));
		Assert.DoesNotContain("ShopPanel", OnScreen());
		Assert.Contains("view: InGameView", Shown());
		Run("click OK");
		Assert.Contains("speed: 1x", Shown());
		NoScriptErrors();
	}

	/// <summary>Level 12 asks to unlock levels 12-20; declining goes home, a share unlocks them.</summary>
	[Fact]
	public void LevelTwelveAsksForTheUnlockThatAShareGivesAndDecliningGoesHome()
	{
		ReturnWith(data => data.SetLevelUnlock(12, true));
		Run("click Play", "click Desert", "click Level12", "wait 1");
		Assert.Contains("Unlocker", OnScreen());
		List<string> lines = Run("click CloseUnlocker", "wait 1");
		Assert.Contains("scene: menu", lines);
		Assert.False(Data.isLevel12To20Unlocked);
		Run("click Level12", "wait 1", "click ShareUnlock");
		Assert.True(Data.isLevel12To20Unlocked);
		Assert.DoesNotContain("Unlocker", OnScreen());
		Assert.Contains("scene: level 12", Shown());
		NoScriptErrors();
	}

	/// <summary>The first gift of the day is given and said (seed 8 rolls a power); a second one the same day is refused.</summary>
	[Fact]
	public void TheDailyFreeGiftIsGivenOnce()
	{
		Random.seed = 8;
		Assert.True(Popup(Run("click FreeGift"), "You have been awarded 1 "));
		Assert.Equal(1, Held());
		Assert.True(Popup(Run("click OK", "click FreeGift"), "Please come next day to claim your free gift"));
		Assert.Equal(1, Held());
		NoScriptErrors();
	}

	/// <summary>The sliders set and keep the volumes, the tutorial is switched off, help, about and more info open.</summary>
	[Fact]
	public void SettingsSetTheVolumesAndTheTutorialAndOpenHelpAndAbout()
	{
		Run("click Settings", "click Options");
		Assert.Contains("settings: music 1, sound 1, tutorial On", Shown());
		Run("drag MusicSlider -1 0", "drag SoundSlider 0 0", "click TutorialOnOff");
		Assert.Contains("settings: music 0.25, sound 0.5, tutorial Off", Shown());
		Assert.Contains("url: www.studio.example", Run("click MoreInfo"));
		Run("click CloseSettings", "click Settings", "click Help");
		Assert.Contains("HelpView", OnScreen());
		Run("click CloseHelp", "click Settings", "click About");
		Assert.Contains("AboutView", OnScreen());
		Run("click CloseAbout");
		Assert.Equal(new[] { "MainView" }, OnScreen());
		Assert.Contains("\"AAMusicVolume\":\"f:0.25\"", File.ReadAllText(Path.Combine(saveDir, "PlayerPrefs.json")));
		Assert.Contains("view: LevelModeView", Run("click Play"));
		Assert.False(Data.tutorial);
		NoScriptErrors();
	}

	/// <summary>Rating gives two stars, feedback and the page like one each, once only.</summary>
	[Fact]
	public void RateFeedbackAndLikeGiveTheirStarsOnce()
	{
		List<string> lines = Run("click RateUs", "wait 2");
		Assert.Contains("url: https://store.example/aliensattack", lines);
		Assert.Contains("popup: Congratulation!!! 2 Star Awarded.  [OK]", lines);
		Assert.True(Popup(Run("click OK", "click Feedback", "wait 2"), "Congratulation!!! 1 Star Awarded."));
		Assert.True(Popup(Run("click OK", "click Like", "wait 2"), "Congratulation!!! 1 Star Awarded."));
		Assert.Equal(4, Data.totalStars);
		lines = Run("click OK", "click RateUs", "click Feedback", "click Like", "wait 2");
		Assert.Equal(3, lines.Count(line => line.StartsWith("url: ")));
		Assert.False(Popup(lines, "Congratulation"));
		Assert.Equal(4, Data.totalStars);
		NoScriptErrors();
	}

	/// <summary>Share menu logins; achievements give stars once signed in; a posted win gives a star once per level.</summary>
	[Fact]
	public void AchievementsAndAWinPostedOnFacebookGiveStars()
	{
		Run("click Share");
		Assert.Contains("SharePanel", OnScreen());
		Run("click Twitter", "click Achievement");
		Assert.True(Singleton<TwitterManager>.Instance.isLoggedIn);
		Assert.DoesNotContain("SharePanel", OnScreen());
		WinDayLevels(5);
		Assert.Equal(25 + 5 + 5, Data.totalStars);
		Assert.True(Data.GetAchievementsState(GameCenterManager.Achievements.MasterOfDay));
		Run("click CloseUpgrade", "click LevelForward", "click Level6", "wait 3", "key P", "wait 1");
		List<string> lines = Run("click PostFacebook", "wait 2");
		Assert.Contains("loading: Please wait, sharing on facebook", lines);
		Assert.True(Popup(lines, "1 STAR Awarded !!!"));
		Assert.Equal(41, Data.totalStars);
		Assert.DoesNotContain(Run("click OK", "click PostTwitter"), line => line.StartsWith("popup: "));
		Assert.Equal(41, Data.totalStars);
		Run("click WinRetry", "wait 3", "key P", "wait 1", "click PostFacebook", "wait 2");
		Assert.Equal(41, Data.totalStars);
		NoScriptErrors();
	}

	/// <summary>Back on the level list from a level, the back key goes back view by view to the main view, where it asks to quit; OK quits.</summary>
	[Fact]
	public void BackGoesBackViewByViewAndQuitsFromTheMainView()
	{
		ReturnWith(data =>
		{
			data.SetLevelData(3, 5);
			data.SetLevelUnlock(4, true);
		});
		Run("click Play", "click Day", "click Level4", "wait 3");
		Assert.Contains("UpgradePanel", OnScreen());
		Run("click CloseUpgrade", "key P", "wait 1", "click OK", "click WinHome", "wait 2.5", "click Powers");
		Assert.Contains("view: LevelSelectionView", Run("key Escape"));
		Assert.Contains("view: LevelModeView", Run("key Escape"));
		Assert.Contains("view: MainView", Run("key Escape"));
		Assert.Contains("popup: Do you want to quit Aliens Attack  [OK] [Cancel]", Run("key Escape"));
		Run("click Cancel", "wait 1");
		Assert.False(GameHost.Finished);
		Assert.Contains("the game quits", Run("key Escape", "click OK"));
		Assert.True(GameHost.Finished);
		NoScriptErrors();
	}

	/// <summary>Progress stays over a restart; P wins, S plays a sound, F resets the save.</summary>
	[Fact]
	public void ProgressSurvivesARestartAndTheTestKeysWinSoundAndReset()
	{
		SkipTutorial();
		Run("click Play", "click Day", "click Level1", "wait 3");
		Assert.Contains("level won", Run("key P"));
		Restart();
		Assert.Contains("stars: 5", Shown());
		Assert.Contains("levels: 1:5* 2:0* 3:locked", Shown());
		Run("key S");
		Assert.Contains("sounds: LaserFire", Shown());
		Assert.Contains("view: LevelModeView", Run("click Play"));
		Debug.isDebugBuild = false;
		Run("key F");
		Assert.Contains("stars: 5", Shown());
		Debug.isDebugBuild = true;
		Run("key F");
		Assert.Contains("stars: 0", Shown());
		Restart();
		Assert.Contains("stars: 0", Shown());
		Assert.Contains("levels: 1:0* 2:locked", Shown());
		Assert.Contains("scene: tutorial", Run("click Play"));
		NoScriptErrors();
	}

	/// <summary>The banner shows at the level list and the pause, hides in play; a paid purchase turns ads off.</summary>
	[Fact]
	public void TheBannerComesAndGoesUntilAPurchaseTurnsAdsOff()
	{
		SkipTutorial();
		Run("click Play", "click Day");
		Assert.Contains("banner: bottom", Shown());
		Run("click LevelBack");
		Assert.Contains("banner: hidden", Shown());
		Run("click Day", "click Level1", "wait 1");
		Assert.Contains("banner: hidden", Shown());
		Run("click Pause");
		Assert.Contains("banner: bottom", Shown());
		Run("click Home", "wait 2", "click Store");
		InAppPurchaseManager.payForTests = true;
		Assert.True(Popup(Run("click BuyStars10", "wait 1"), "Congratulations!!! 10 Stars purchase successfull."));
		Assert.False(Data.isAd);
		Run("click OK", "click LevelBack", "click Day", "wait 1");
		Assert.Contains("banner: hidden", Shown());
		NoScriptErrors();
	}
}
