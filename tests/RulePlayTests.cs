using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>Freezes on an alien, the level tutorials, the speed cycle, and the back key on each view.</summary>
public class RulePlayTests : RuleTest
{
	/// <summary>
	/// Slow freezes are counted (only the first slows, only the last lifts it); a power freeze stops and gives back the
	/// slowed speed, and a slow that comes under it slows what it gives back.
	/// </summary>
	[Fact]
	public void FreezesOnAnAlienAreCountedAndAPowerFreezeGivesBackTheSlowedSpeed()
	{
		Veteran();
		Play(6);
		Run("click StartWave", "wait 1");
		Enemy alien = Game.GetSpawnedEnemies()[0].GetComponent<Enemy>();
		float speed = alien.speed, fireRate = alien.fireRate;
		alien.Freeze(0.4f, 0);
		alien.Freeze(0.5f, 2);
		Assert.Equal(speed * 0.6f, alien.speed, 4);
		Assert.Equal(fireRate + 1, alien.fireRate, 4);
		Assert.Equal(Constants.CYNE_COLOR, alien.spriteRenderer.color);
		alien.PowerFreeze();
		UnityEngine.Vector3 position = alien.transform.position;
		Run("wait 1");
		Assert.Equal(position, alien.transform.position);
		alien.PowerUnFreeze();
		Assert.Equal(speed * 0.6f, alien.speed, 4);
		Assert.Equal(Constants.CYNE_COLOR, alien.spriteRenderer.color);
		alien.UnFreeze();
		Assert.Equal(speed * 0.6f, alien.speed, 4);
		alien.UnFreeze();
		Assert.Equal(speed, alien.speed, 4);
		Assert.Equal(fireRate, alien.fireRate, 4);
		Assert.Equal(Constants.WHITE_COLOR, alien.spriteRenderer.color);
		alien.PowerFreeze();
		alien.Freeze(0.4f, 0);
		Assert.Equal(0, alien.speed);
		alien.PowerUnFreeze();
		Assert.Equal(speed * 0.6f, alien.speed, 4);
		alien.UnFreeze();
		Assert.Equal(speed, alien.speed, 4);
		Run("wait 1");
		Assert.NotEqual(position, alien.transform.position);
		NoScriptErrors();
	}

	/// <summary>
	/// A level's tutorial leaves the weapon touch and the result to the level, whose view is gone in the next level;
	/// level 5's money buys the tank that its tutorial points at.
	/// </summary>
	[Fact]
	public void ALevelTutorialLeavesTouchAndResultToTheLevelAndLevelFiveAffordsItsTank()
	{
		Data.tutorial = false;
		Data.smallTutorial = false;
		Data.shareOnFBAdvised = "true";
		Data.SetLevelUnlock(5, true);
		Play(2);
		Run("wait 2", "drag Laser 2 0.5", "click Spot4");
		Assert.Contains("weapon menu: Repair 0$", Shown());
		Assert.False(Popup(Run("key P", "wait 1"), "Awesome"));
		Assert.Contains("victory:", Shown());
		Run("click WinHome", "wait 2", "click Level5", "wait 3");
		Assert.DoesNotContain("WinView", Shown());
		Assert.Contains("Tank 300,", Shown());
		Assert.True(Popup(Run("drag Tank -2 0.5"), "The tank is the strongest weapon."));
		NoScriptErrors();
	}

	/// <summary>After 2.8 the speed button goes back to 1x; a retry starts at 1x.</summary>
	[Fact]
	public void TheSpeedButtonCyclesBackToOneAndARetryStartsAtOne()
	{
		Veteran();
		Play(6);
		Run("click Speed1X", "click Speed2X", "click Speed4X", "click Speed8X");
		Assert.Contains("speed: 1x", Shown());
		Run("click Speed1X", "click Pause", "click Retry", "wait 1.5");
		Assert.Contains("speed: 1x", Shown());
		Assert.True(GameHost.Find("Speed1X").gameObject.activeInHierarchy);
		Assert.False(GameHost.Find("Speed4X").gameObject.activeInHierarchy);
		NoScriptErrors();
	}

	/// <summary>
	/// The back key (Escape) on each view: the view it leads to, a panel that it brings or leaves on screen, and one it
	/// closes. "play" opens level 6 first.
	/// </summary>
	[Theory]
	[InlineData("click Play;click Day;click LevelForward", "LevelSelectionView", "Group1", "Group2")]
	[InlineData("click Play;click Upgrade", "LevelModeView", "TopBar", "UpgradePanel")]
	[InlineData("click Play;click Powers", "LevelModeView", "TopBar", "PowersPanel")]
	[InlineData("click Play;click Store", "LevelModeView", "TopBar", "StorePanel")]
	[InlineData("click Settings;click Options", "MainView", "MainView", "OptionsPanel")]
	[InlineData("click Settings;click Help", "MainView", "MainView", "HelpView")]
	[InlineData("click Settings;click About", "MainView", "MainView", "AboutView")]
	[InlineData("play", "InGamePause", "PauseView", null)]
	[InlineData("play;click Pause", "InGameView", "speed: 1x", "PauseView")]
	[InlineData("play;key P;wait 1", "None", "WinView", "PauseView")]
	public void TheBackKeyClosesOrLeavesEachView(string setup, string view, string shown, string closed)
	{
		Veteran();
		foreach (string command in setup.Split(';').Where(command => command != ""))
		{
			if (command == "play")
				Play(6);
			else
				Run(command);
		}
		Run("key Escape", "wait 0.5");
		string screen = Shown();
		string[] panels = screen.Split('\n').Single(line => line.StartsWith("on screen: ")).Substring(11).Split(", ");
		Assert.Contains("view: " + view + " ", screen);
		if (shown.Contains(':'))
			Assert.Contains(shown, screen);
		else
			Assert.Contains(shown, panels);
		if (closed != null)
			Assert.DoesNotContain(closed, panels);
		NoScriptErrors();
	}
}
