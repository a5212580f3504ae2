using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What a player does in a level: placing weapons, fighting waves, the end of a level, speed and pause, weapons, powers, tutorials.</summary>
public class LevelJobTests : JobTest
{
	/// <summary>A spot's menu places a weapon after the confirmation, a drag places one at once; money pays, the bar follows.</summary>
	[Fact]
	public void WeaponsArePlacedFromTheSpotMenuOrByDragAndPaid()
	{
		SkipTutorial();
		Run("click Play", "click Day", "click Level1", "wait 3", "click OK", "click Spot3");
		Assert.Contains("spot menu: RoundLaser 30, RoundFreezer 80 locked", Shown());
		Run("click RoundLaser", "click PlaceNo");
		Assert.Contains("weapons: none", Shown());
		Assert.Equal(100, Number("money"));
		Run("click Spot3", "click RoundLaser");
		Assert.Contains("weapons: Spot3 LaserWeapon 100% (not confirmed)", Shown());
		Run("click PlaceYes", "click OK", "click OK");
		Assert.Contains("weapons: Spot3 LaserWeapon 100%\n", Shown());
		Assert.Equal(70, Number("money"));
		Run("drag Laser -9 -0.5", "drag Laser 2 0.5");
		Assert.Contains("Spot1 LaserWeapon 100%", Shown());
		Assert.Contains("Spot4 LaserWeapon 100%", Shown());
		Assert.Equal(10, Number("money"));
		Assert.Contains("bar: Laser 30 off, Freezer 80 locked, Missile 120 locked", Shown());
		Assert.Contains("Laser can't be touched now", Run("drag Laser 6 0.5"));
		NoScriptErrors();
	}

	/// <summary>A started wave spawns aliens, a stopped one holds, the laser's kills pay; unguarded aliens cost health.</summary>
	[Fact]
	public void WavesSpawnAliensThatPayWhenKilledAndCostHealthWhenTheyGetThrough()
	{
		Level1();
		Assert.Contains("wave 1 of 2", Run("click StartWave", "wait 2"));
		Assert.Contains("aliens: 1", Shown());
		Run("click StartWave");
		string held = Status();
		Assert.Contains("(stopped)", held);
		Run("wait 3");
		Assert.Equal(held, Status());
		Assert.Contains("wave 2 of 2", Run("click StartWave", "wait 3"));
		Assert.True(Number("money") > 70);
		Run("click Spot1", "click Sell", "click OK");
		Assert.Contains("weapons: none", Shown());
		Assert.Contains("level won", Run("wait 40"));
		Assert.True(Number("health") < 100);
		NoScriptErrors();
	}

	/// <summary>Beaten waves win stars by health and open the next level; Next, retry and home; health 0 loses.</summary>
	[Fact]
	public void AWonLevelGivesStarsAndTheNextLevelAndNoHealthLeftLoses()
	{
		Level1();
		Run("drag Laser 2 0.5", "drag Laser -2 0.5");
		Assert.Contains("level won", Run("click StartWave", "wait 30"));
		Run("wait 4");
		Assert.Contains("victory: 5 stars, health 100/100", Shown());
		Assert.Equal(5, Data.GetLevelData(1).achievedStars);
		Assert.False(Data.GetLevelData(2).isLock);
		Assert.Equal(5, Data.totalStars);
		Assert.Contains("scene: level 2", Run("click OK", "click Next", "wait 1"));
		ReturnWith(data =>
		{
			data.SetLevelUnlock(17, true);
			data.isLevel12To20Unlocked = true;
		});
		Run("click Play", "click Night", "click Level17", "wait 1", "click Speed1X", "click Speed2X", "click Speed4X", "click StartWave");
		Assert.Contains("level lost", Run("wait 60"));
		Assert.Contains("defeat", Shown());
		Assert.Contains("health: 0", Shown());
		Assert.Equal(0, Data.GetLevelData(17).achievedStars);
		Assert.True(Data.GetLevelData(18).isLock);
		Run("click LoseRetry", "wait 1");
		Assert.Contains("health: 100   wave: 0/3", Shown());
		Assert.Contains("scene: menu", Run("click Pause", "click Home", "wait 1"));
		Run("click Level17", "wait 1");
		Assert.DoesNotContain("PauseView", OnScreen());
		NoScriptErrors();
	}

	/// <summary>The speed button speeds the fight up; the pause view holds it and Resume goes on at that speed.</summary>
	[Fact]
	public void AtTopSpeedTheLevelIsWonSoonerAndThePauseViewHoldsIt()
	{
		Level1();
		Run("click Speed1X", "click Speed2X", "click Speed4X");
		Assert.Contains("speed: 2.8x", Shown());
		Assert.Contains("view: InGamePause", Run("click StartWave", "wait 1", "click Pause"));
		Assert.Contains("PauseView", OnScreen());
		string held = Status();
		Assert.Contains("speed: paused", held);
		Run("wait 5");
		Assert.Equal(held, Status());
		List<string> lines = Run("click Resume");
		Assert.Contains("view: InGameView", lines);
		Assert.Contains("speed: 2.8x", Shown());
		lines.AddRange(Run("wait 6"));
		Assert.Contains("level won", lines);
		NoScriptErrors();
	}

	/// <summary>A touched weapon shows its repair and sell prices; a sale waits for Yes, pays and frees the spot.</summary>
	[Fact]
	public void ATouchedWeaponIsRepairedOrSoldAfterConfirming()
	{
		Level1();
		Run("click Spot1");
		Assert.Contains("weapon menu: Repair 0$, Sell 15$", Shown());
		Assert.Contains("popup: Do you want to Sell weapon?  [OK: Yes] [Cancel: No]", Run("click Sell"));
		Assert.Contains("speed: paused", Shown());
		Run("click Cancel");
		Assert.Contains("weapons: Spot1 LaserWeapon 100%", Shown());
		Assert.Contains("speed: 1x", Shown());
		Run("click Spot1", "click Repair");
		Assert.Equal(70, Number("money"));
		Run("click Spot1", "click Sell", "click OK");
		Assert.Contains("weapons: none", Shown());
		Assert.Equal(85, Number("money"));
		Run("drag Laser -9 -0.5");
		Assert.Contains("weapons: Spot1 LaserWeapon 100%", Shown());
		Assert.Equal(55, Number("money"));
		NoScriptErrors();
	}

	/// <summary>Each power held is spent once used; the wave button hides while the freeze lasts; the timed powers run out or end with the level.</summary>
	[Fact]
	public void PowersAreSpentWhenUsedAndTheTimedOnesRunOut()
	{
		ReturnWith(data =>
		{
			foreach (Power.SpecialPowerTypes power in new[] { Power.SpecialPowerTypes.Twister, Power.SpecialPowerTypes.Freeze, Power.SpecialPowerTypes.Shield, Power.SpecialPowerTypes.Blast })
				data.SetSpecialPowerCount(power, power == Power.SpecialPowerTypes.Freeze ? 2 : 1);
		});
		Level1();
		Run("click StartWave", "wait 2", "click PowerMenu", "click Freeze", "click Pause", "click Retry", "wait 30");
		Assert.DoesNotContain("active powers", Shown());
		Assert.Contains("wave: 0/2 (stopped)", Shown());
		Run("click StartWave", "wait 2", "click PowerMenu", "click Freeze");
		Assert.Contains("active powers: freeze", Shown());
		Assert.Contains("StartWave is not on screen", Run("click StartWave"));
		Run("click PowerMenu", "click Shield", "click PowerMenu", "click Blast", "click PowerMenu", "click Twister");
		Assert.Contains("active powers: blast, freeze, shield, twister", Shown());
		Assert.Contains("powers: Twister 0, Freeze 0, Shield 0, Blast 0", Shown());
		Run("wait 35");
		Assert.DoesNotContain("active powers", Shown());
		Assert.Contains("(running)", Shown());
		NoScriptErrors();
	}

	/// <summary>
	/// The small tutorial from Play goes on when its Pause is cancelled, brings a weapon after each wave and
	/// ends on the main view; level 1's tips come once; the full tutorial runs in the tutorial scene on request.
	/// </summary>
	[Fact]
	public void TheTutorialsTeachOnceAndTheFullOneRunsWhenAskedFor()
	{
		List<string> lines = Run("click Play", "wait 3");
		Assert.Contains("scene: tutorial", lines);
		Assert.True(Popup(lines, "Weapons stand on these glowing spots."));
		Assert.True(Popup(Run("click OK", "click OK", "click Pause"), "Do You Want Skip Tutorial ?"));
		Run("click Cancel", "wait 1", "drag Laser -2 0.5", "click OK", "click OK", "click StartWave", "wait 6", "click OK");
		Assert.True(Popup(Run("wait 20"), "Wave defeated! A new weapon is ready."));
		Assert.True(Popup(Run("click OK", "drag Freezer 2 0.5"), "The freezer slows aliens down."));
		Assert.True(Popup(Run("click OK", "click StartWave", "wait 25"), "Wave defeated! Another weapon is ready."));
		Assert.True(Popup(Run("click OK", "drag Flame 6 0.5"), "The flame burns every alien in its range."));
		Assert.True(Popup(Run("click OK", "key P", "wait 1"), "Awesome !!!"));
		Assert.Contains("view: MainView", Run("click OK", "wait 1"));
		Assert.False(Data.smallTutorial);
		Level1();
		Assert.False(Data.GetIngameTutorial(1));
		lines = Run("click Pause", "click Home", "click Level1", "wait 4");
		Assert.Contains("scene: level 1", lines);
		Assert.DoesNotContain(lines, line => line.StartsWith("popup: "));
		Run("key F");
		GameHost.Start(saveDir, true);
		Assert.Contains("scene: tutorial", Run("click Play", "wait 3", "click OK", "click OK", "drag Laser -2 0.5", "click OK", "click OK"));
		Assert.True(Popup(Run("click StartWave", "wait 10"), "Here are your health, money and wave."));
		Assert.True(Popup(Run("click OK", "wait 10"), "Wave defeated! A new weapon is ready."));
		NoScriptErrors();
	}
}
