/*
 * Checks that values written through Data survive Restart, and that a save file overwritten by
 * hand is reset while the other two keep their values. The first test sets one or more values of
 * many kinds, restarts, and reads them back from the screen text and from Data getters. Next to
 * most of them it checks a neighbouring entry that was never set. The second test writes garbage
 * into one file under saveDir and restarts twice.
 */
using System;
using System.IO;
using Xunit;

/// <summary>DataManager's three saved blobs: the round trip and the reset of an unreadable one.</summary>
public class RuleSaveTests : RuleTest
{
	[Fact]
	public void EverySavedValueComesBackAfterARestart()
	{
		Data.totalStars = 42;
		Data.SetLevelUnlock(7, true);
		Data.SetLevelData(7, 3);
		Data.SetLevelShareOnFB(7, true);
		Data.SetWeaponUpgrade(WeaponType.FlameWeapon, 2);
		Data.SetSpecialPowerCount(Power.SpecialPowerTypes.Shield, 4);
		Data.SetAchievementsState(GameCenterManager.Achievements.MasterOfSnow, true);
		Data.SetWeaponUpgradeAvailableState(WeaponType.TankWeapon, 2, true);
		Data.SetWeaponUpgradeMessageState(WeaponType.TankWeapon, 2, true);
		Data.isWaveWeaponUnlocked = true;
		Data.isMoneyPowerUnlocked = true;
		Data.isLevel12To20Unlocked = true;
		Data.isWeaponUpgradeAvailable = false;
		Data.isAppReated = true;
		Data.isAd = false;
		Data.tutorial = false;
		Data.smallTutorial = false;
		Data.SetIngameTutorial(3, false);
		Data.SetFreeGiftDate("1/2/2020");
		Data.musicVolume = 0.25f;
		Data.rateUsAskedThemeCount = "2";
		Restart();
		Assert.Contains("stars: 42", Shown());
		// Level 7 shows its 3 stars while its neighbours 6 and 8 stay locked, so only the level
		// that was set was written.
		Assert.Contains(" 6:locked 7:3* 8:locked", Shown());
		Assert.True(Data.GetLevelData(7).isShareOnFB);
		Assert.Equal(2, Data.GetWeaponUpgrade(WeaponType.FlameWeapon));
		Assert.Equal(4, Data.GetSpecialPowerCount(Power.SpecialPowerTypes.Shield));
		Assert.True(Data.GetAchievementsState(GameCenterManager.Achievements.MasterOfSnow));
		// MasterOfDay was never set, so the saved state of one achievement must not spill onto
		// another.
		Assert.False(Data.GetAchievementsState(GameCenterManager.Achievements.MasterOfDay));
		Assert.True(Data.GetWeaponUpgradeAvailableState(WeaponType.TankWeapon, 2));
		Assert.True(Data.GetWeaponUpgradeMessageState(WeaponType.TankWeapon, 2));
		Assert.False(Data.GetWeaponUpgradeMessageState(WeaponType.TankWeapon, 1));
		Assert.True(Data.isWaveWeaponUnlocked && Data.isMoneyPowerUnlocked && Data.isLevel12To20Unlocked && Data.isAppReated);
		Assert.False(Data.isWeaponUpgradeAvailable || Data.isAd || Data.tutorial || Data.smallTutorial);
		// Only in-game tutorial 3 was cleared, so tutorial 2 must still be on after the restart.
		Assert.False(Data.GetIngameTutorial(3));
		Assert.True(Data.GetIngameTutorial(2));
		Assert.True(Data.GetFreeGiftStatus("1/2/2020"));
		Assert.Equal(0.25f, Data.musicVolume);
		Assert.Equal("2", Data.rateUsAskedThemeCount);
		NoScriptErrors();
	}

	/// <summary>Each blob that fails to load is replaced by its defaults, written back, and the other two are kept.</summary>
	[Theory]
	[InlineData("aadata")]
	[InlineData("aachristmasdata")]
	[InlineData("aatutorialdata")]
	public void AnUnreadableSaveIsResetAndTheOthersAreKept(string key)
	{
		// The date uses the same d/M/yyyy form as the free gift test, so GetFreeGiftStatus(today)
		// holds while the saved gift date survives.
		string today = DateTime.Now.ToString("d/M/yyyy");
		Data.totalStars = 7;
		Data.SetFreeGiftDate(today);
		Data.smallTutorial = false;
		string file = Path.Combine(saveDir, key);
		File.WriteAllText(file, "changed by hand");
		// The first pass shows the hand-written file was replaced. The second shows that what was
		// written back loads again with the same values.
		for (int start = 0; start < 2; start++)
		{
			Restart();
			Assert.NotEqual("changed by hand", File.ReadAllText(file));
			// Only the corrupted blob loses its value: aadata drops stars to 0, aachristmasdata
			// loses today's gift, and aatutorialdata brings smallTutorial back to true.
			Assert.Contains(key == "aadata" ? "stars: 0" : "stars: 7", Shown());
			Assert.Equal(key != "aachristmasdata", Data.GetFreeGiftStatus(today));
			Assert.Equal(key == "aatutorialdata", Data.smallTutorial);
			NoScriptErrors();
		}
	}
}
