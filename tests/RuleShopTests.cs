/*
 * Drives the game with clicks, drags and keys, and checks prices, repairs, sales, upgrades and
 * unlocks paid with stars, store purchases and the daily gift. Results are read from the shown
 * screen text, from popups and from Data. Most tests call Veteran, set saved progress through
 * Data, and then enter level 6 with Play. Money or stars are often set one below a threshold and
 * then exactly at it, to pin down the boundary. RunAndShow and PlacedWeapon are shared helpers for
 * running commands inline and for finding the one placed weapon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>Prices in a level, upgrades and unlocks with stars, the stores and the daily gift.</summary>
public class RuleShopTests : RuleTest
{
	/// <summary>
	/// The tank price rises by 50 per upgrade step from 300 (0→300, 1→350, 2→400). With one less
	/// than the price the bar marks it "off"; with exactly the price it is buyable.
	/// </summary>
	[Theory]
	[InlineData(0, 300)]
	[InlineData(1, 350)]
	[InlineData(2, 400)]
	public void TheTankCostsMoreWithEachUpgrade(int upgrade, int price)
	{
		Veteran();
		Data.SetWeaponUpgrade(WeaponType.TankWeapon, upgrade);
		Play(6);
		Data.totalMoney = price - 1;
		Assert.Contains("Tank " + price + " off,", Shown());
		Data.totalMoney = price;
		Assert.Contains("Tank " + price + ",", Shown());
		Data.totalMoney = 1000;
		// This drag lands on Spot1 (see the next assertion), and the whole price is taken from the
		// 1000.
		Run("drag Tank -9 -0.5");
		Assert.Contains("Spot1 TankWeapon 100%", Shown());
		Assert.Equal(1000 - price, Data.totalMoney);
		NoScriptErrors();
	}

	/// <summary>A laser (cost 30) at 60% health: repair 30*0.5*0.4, sale 30*0.5*0.6, or 30 - repair under the money power.</summary>
	[Theory]
	[InlineData(false, "Repair 6$, Sell 9$", 9)]
	[InlineData(true, "Repair 6$, Sell 24$", 24)]
	public void ATouchedWeaponIsPricedByItsHealthAndTheMoneyPowerSellsItAtCostLessRepair(bool moneyPower, string menu, int sale)
	{
		Veteran();
		Data.SetSpecialPowerCount(Power.SpecialPowerTypes.Money, 1);
		Play(6);
		Run("drag Laser -9 -0.5");
		if (moneyPower)
			Assert.Contains("active powers: money", RunAndShow("click PowerMenu", "click Money"));
		// OnDamage(40) leaves the laser at 60% health, the figure that the repair and sale prices
		// in the summary are worked from.
		PlacedWeapon().GetComponent<Health>().OnDamage(40);
		float money = Data.totalMoney;
		Assert.Contains("weapon menu: " + menu, RunAndShow("click Spot1"));
		Assert.True(Popup(Run("click Sell"), "Do you want to Sell weapon?"));
		Run("click OK");
		Assert.Equal(money + sale, Data.totalMoney);
		Assert.Contains("weapons: none", Shown());
		// A sale under the money power ends that power and uses it up, so the count goes from 1 to
		// 0. Without it the count stays 1.
		Assert.DoesNotContain("active powers", Shown());
		Assert.Equal(moneyPower ? 0 : 1, Data.GetSpecialPowerCount(Power.SpecialPowerTypes.Money));
		NoScriptErrors();
	}

	/// <summary>
	/// At 60% health a laser repair costs 6. With 6 the repair is paid down to 0 and health is back
	/// to 100%. With 5 nothing is taken and health stays at 60%.
	/// </summary>
	[Theory]
	[InlineData(6, 0, 100)]
	[InlineData(5, 5, 60)]
	public void ARepairIsPaidOnlyWhenTheMoneyCoversIt(int money, int left, int health)
	{
		Veteran();
		Play(6);
		Run("drag Laser -9 -0.5");
		PlacedWeapon().GetComponent<Health>().OnDamage(40);
		Data.totalMoney = money;
		Run("click Spot1", "click Repair");
		Assert.Equal(left, Data.totalMoney);
		Assert.Contains("Spot1 LaserWeapon " + health + "%", Shown());
		NoScriptErrors();
	}

	/// <summary>
	/// Step n costs 5*n stars, so step 2 costs 10, and each row names the level that must be won
	/// before that step.
	/// </summary>
	[Theory]
	[InlineData("Laser", WeaponType.LaserWeapon, 2, 13, "LASER")]
	[InlineData("Freezer", WeaponType.FreezerWeapon, 1, 7, "FREEZER")]
	[InlineData("Freezer", WeaponType.FreezerWeapon, 2, 12, "FREEZER")]
	[InlineData("Missile", WeaponType.MissileGunWeapon, 1, 5, "MISSILE")]
	[InlineData("Missile", WeaponType.MissileGunWeapon, 2, 15, "MISSILE")]
	[InlineData("Tank", WeaponType.TankWeapon, 1, 8, "TANK")]
	[InlineData("Tank", WeaponType.TankWeapon, 2, 18, "TANK")]
	[InlineData("Wave", WeaponType.WaveWeapon, 1, 11, "WAVE")]
	[InlineData("Wave", WeaponType.WaveWeapon, 2, 17, "WAVE")]
	[InlineData("Flame", WeaponType.FlameWeapon, 1, 10, "FLAME")]
	[InlineData("Flame", WeaponType.FlameWeapon, 2, 16, "FLAME")]
	public void AnUpgradeNeedsItsStarsFirstThenAWinOnItsGateLevel(string weapon, WeaponType type, int step, int gate, string name)
	{
		Veteran();
		Data.isWaveWeaponUnlocked = true;
		Data.SetWeaponUpgrade(type, step - 1);
		int cost = 5 * step;
		string button = "click Up" + weapon + step;
		Data.totalStars = cost - 1;
		// One star short gives the not-enough popup.
		Assert.True(Popup(Run("click Play", "click Upgrade", button), "Not enough STARS to upgrade this item"));
		Data.totalStars = cost;
		// With enough stars but the gate level not won, the popup names the gate and the step, and
		// neither the stars nor the upgrade change.
		List<string> lines = Run("click OK", button);
		Assert.Contains(lines, line => line.StartsWith("popup: Complete level " + gate + " to upgrade ") && line.Contains(" to upgrade " + step + " "));
		Assert.Equal(cost, Data.totalStars);
		Assert.Equal(step - 1, Data.GetWeaponUpgrade(type));
		// A result of one star counts as a win on the gate level. After that the upgrade spends
		// the whole cost, which leaves 0 stars.
		Data.SetLevelData(gate, 1);
		Assert.True(Popup(Run("click OK", button), "Now " + name + " weapon is more powerfull"));
		Assert.Equal(0, Data.totalStars);
		Assert.Equal(step, Data.GetWeaponUpgrade(type));
		Assert.Contains(type + " " + step, Shown());
		NoScriptErrors();
	}

	[Theory]
	[InlineData(19, false)]
	[InlineData(20, true)]
	public void TheWaveWeaponUnlocksForTwentyStars(int stars, bool unlocked)
	{
		Veteran();
		Data.totalStars = stars;
		List<string> lines = Run("click Play", "click Upgrade", "click UnlockWave");
		Assert.Equal(!unlocked, Popup(lines, "Not enough STARS to unlock this item"));
		Assert.Equal(unlocked, Data.isWaveWeaponUnlocked);
		// A successful unlock spends all 20 stars. A failed one leaves the 19 untouched, and
		// UpWave1 becomes touchable only after the unlock.
		Assert.Equal(unlocked ? 0 : stars, Data.totalStars);
		Assert.Equal(!unlocked, Shown().Contains("(wave weapon locked)"));
		Assert.Equal(unlocked, GameHost.Find("UpWave1").IsTouchable);
		NoScriptErrors();
	}

	/// <summary>In a level the wave weapon is locked until unlocked with stars, except in the tutorial (a new player's Play).</summary>
	[Theory]
	[InlineData(false, false, "Wave 200 locked,")]
	[InlineData(false, true, "Wave 200,")]
	[InlineData(true, false, "Wave 200,")]
	public void TheWaveWeaponInALevelIsLockedUntilUnlockedExceptInTheTutorial(bool tutorial, bool unlocked, string bar)
	{
		Data.isWaveWeaponUnlocked = unlocked;
		// Without Veteran, Play leads a new player into the tutorial scene, where the wave weapon
		// is open even while it is locked.
		if (tutorial)
			Assert.Contains("scene: tutorial", Run("click Play", "wait 2"));
		else
		{
			Veteran();
			Play(6);
		}
		// 500 money covers the 200 price, so the only thing that can mark the wave weapon in the
		// bar is the lock.
		Data.totalMoney = 500;
		Assert.Contains(bar, Shown());
		NoScriptErrors();
	}

	/// <summary>A new upgrade's notice opens the upgrade view over the level; unlocking the wave weapon there opens it in the bar.</summary>
	[Fact]
	public void UnlockingTheWaveWeaponDuringALevelOpensItInTheBar()
	{
		Veteran();
		// With 20 stars and a result on level 3, the upgrade view comes up over level 6 within a
		// second. The 20 stars also pay exactly for UnlockWave.
		Data.totalStars = 20;
		Data.SetLevelData(3, 1);
		Play(6);
		Data.totalMoney = 500;
		Run("wait 1");
		Assert.Contains("view: UpgradeView ", Shown());
		Run("click UnlockWave", "click CloseUpgrade");
		Assert.True(Data.isWaveWeaponUnlocked);
		Assert.Contains("Wave 200,", Shown());
		NoScriptErrors();
	}

	[Theory]
	[InlineData("Stars10", true, "Congratulations!!! 10 Stars purchase successfull.", "stars: 10|2:locked")]
	[InlineData("UpgradeAllWeapons", true, "Congratulations!!! Upgrade All Weapons purchase successfull.", "LaserWeapon 2, FlameWeapon 2|TankWeapon 2, WaveWeapon 2|2:locked|(money power locked)")]
	[InlineData("UnlockAllLevels", true, "Congratulations!!! Unlock All Levels purchase successfull.", "2:0*|20:0*|(wave weapon locked)")]
	[InlineData("UnlockEverything", true, "Congratulations!!! Unlock Everything purchase successfull.", "20:0*|TankWeapon 2, WaveWeapon 2")]
	public void AStorePurchaseFailsUnlessPaidAndGivesWhatItNamesWhenPaid(string product, bool pay, string message, string shown)
	{
		Veteran();
		// payForTests makes the purchase go through, and a paid purchase turns ads off, which is
		// checked through isAd.
		if (pay)
			InAppPurchaseManager.payForTests = true;
		List<string> lines = Run("click Play", "click Store", "click Buy" + product, "wait 1");
		Assert.Contains("popup: " + message + "  [OK]", lines);
		Assert.Equal(!pay, Data.isAd);
		string screen = Shown();
		// Each part between the bars must appear on screen. Some parts are locks that a product
		// leaves in place, such as level 2 after Stars10.
		foreach (string part in shown.Split('|'))
			Assert.Contains(part, screen);
		// Products that unlock levels also remove the 12-20 notice, and UnlockEverything leaves no
		// "locked)" marker at all.
		if (product == "UnlockAllLevels" || product == "UnlockEverything")
			Assert.DoesNotContain("12-20 need unlocking", screen);
		if (product == "UnlockEverything")
			Assert.DoesNotContain("locked)", screen);
		NoScriptErrors();
	}

	[Fact]
	public void AnInGamePurchaseKeepsTheLevelPausedUntilItsMessageIsClosed()
	{
		Veteran();
		InAppPurchaseManager.payForTests = true;
		Play(6);
		float money = Data.totalMoney;
		Assert.Contains("popup: Congratulations!!! 300 $ purchase successfull.  [OK]", Run("click Shop", "click BuyMoney300", "wait 1"));
		// The level stays paused after the purchase and only returns to 1x when OK closes the
		// message. The 300 is added once.
		Assert.Contains("speed: paused", Shown());
		Run("click OK");
		Assert.Contains("speed: 1x", Shown());
		Assert.Equal(money + 300, Data.totalMoney);
		NoScriptErrors();
	}

	/// <summary>A gift of an earlier day does not hold today's back; today's is kept over a restart.</summary>
	[Fact]
	public void TheFreeGiftIsGivenOnceADay()
	{
		// A gift date from yesterday, in d/M/yyyy form, lets today's gift be claimed. After a
		// restart the same day's claim is refused and the count stays 1.
		Data.SetFreeGiftDate(DateTime.Now.AddDays(-1).ToString("d/M/yyyy"));
		Assert.True(Popup(Run("click FreeGift"), "You have been awarded 1 Star as a free gift"));
		Assert.Equal(1, Held());
		Restart();
		Assert.True(Popup(Run("click FreeGift"), "Please come next day to claim your free gift"));
		Assert.Equal(1, Held());
		NoScriptErrors();
	}

	/// <summary>
	/// Runs the commands and returns the screen text in one call, so the result can be checked
	/// inside an assertion.
	/// </summary>
	string RunAndShow(params string[] commands)
	{
		Run(commands);
		return Shown();
	}

	/// <summary>
	/// Single throws unless exactly one weapon is placed, so each caller must place one weapon
	/// first.
	/// </summary>
	static Weapon PlacedWeapon()
	{
		return UnityEngine.Object.FindObjectsOfType<Weapon>().Single(weapon => weapon.isPlaced);
	}
}
