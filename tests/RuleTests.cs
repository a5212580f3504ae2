using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Base of the rule tests: a player past the tutorials, and a level entered from the level list as a player
/// does. Saved progress that would take a long history is set through the game's DataManager first.
/// </summary>
public abstract class RuleTest : GameTest
{
	static readonly string[] Groups = { "Day", "Snow", "Desert", "Night" };

	/// <summary>The tutorial, the in-level tutorials of levels 1-5 and the first-win share advice are behind.</summary>
	protected void Veteran()
	{
		Data.tutorial = false;
		Data.smallTutorial = false;
		for (int level = 1; level <= 5; level++)
			Data.SetIngameTutorial(level, false);
		Data.shareOnFBAdvised = "true";
	}

	/// <summary>Unlocks the level (and 12-20 from 12 on) and opens it: Play, its group, its button.</summary>
	protected List<string> Play(int level)
	{
		Data.SetLevelUnlock(level, true);
		if (level >= 12)
			Data.isLevel12To20Unlocked = true;
		List<string> lines = Run("click Play", "click " + Groups[(level - 1) / 5], "click Level" + level, "wait 1.5");
		Assert.Contains("scene: level " + level, lines);
		return lines;
	}
}

/// <summary>Stars won by health, the gain over the best, the next level, achievements, prompts at the menu.</summary>
public class RuleProgressTests : RuleTest
{
	[Theory]
	[InlineData(0, 91, 5, 5, 5)]
	[InlineData(0, 90, 4, 4, 4)]
	[InlineData(0, 70, 3, 3, 3)]
	[InlineData(0, 50, 2, 2, 2)]
	[InlineData(0, 20, 1, 1, 1)]
	[InlineData(4, 50, 2, 4, 0)]
	public void AWinGivesStarsByHealthAndAddsOnlyTheGainOverTheBest(int best, int health, int won, int saved, int gain)
	{
		Veteran();
		Data.SetLevelData(6, best);
		Play(6);
		Game.thisLevelHealth = health;
		int stars = Data.totalStars;
		Assert.Contains("level won", Run("key P", "wait 4"));
		Assert.Contains("victory: " + won + " stars", Shown());
		Assert.Equal(saved, Data.GetLevelData(6).achievedStars);
		Assert.Equal(stars + gain, Data.totalStars);
		NoScriptErrors();
	}

	[Theory]
	[InlineData(19, 20, false)]
	[InlineData(20, 21, true)]
	public void AWinUnlocksTheNextLevelUpToLevel20(int level, int next, bool stillLocked)
	{
		Veteran();
		Play(level);
		Run("key P", "wait 1");
		Assert.Equal(stillLocked, Data.GetLevelData(next).isLock);
		Run("click Next", "wait 3");
		Assert.DoesNotContain("LoadingView", Shown());
		NoScriptErrors();
	}

	[Theory]
	[InlineData(5, 1, 0, 0)]
	[InlineData(5, 1, 1, 5)]
	[InlineData(5, 1, 5, 10)]
	[InlineData(20, 1, 1, 30)]
	public void AchievementsGiveTheirBonusStarsOnce(int level, int from, int stars, int bonus)
	{
		Veteran();
		Run("click Achievement");
		for (int other = from; other < level; other++)
		{
			Data.SetLevelUnlock(other, true);
			Data.SetLevelData(other, stars);
		}
		Play(level);
		Run("key P", "wait 4");
		Assert.Equal(5 + bonus, Data.totalStars);
		Run("click WinRetry", "wait 1.5", "key P", "wait 4");
		Assert.Equal(5 + bonus, Data.totalStars);
		NoScriptErrors();
	}

	[Theory]
	[InlineData("0", 5, false, true, "1")]
	[InlineData("0", 4, false, false, "0")]
	[InlineData("1", 10, false, true, "2")]
	[InlineData("2", 14, false, false, "2")]
	[InlineData("3", 20, false, true, "4")]
	[InlineData("4", 20, false, false, "4")]
	[InlineData("0", 5, true, false, "0")]
	public void TheRatePromptComesOnceForEachBlockOfFiveUnlockedLevels(string asked, int unlocked, bool rated, bool prompt, string askedAfter)
	{
		Veteran();
		for (int level = 1; level <= unlocked; level++)
			Data.SetLevelUnlock(level, true);
		Data.rateUsAskedThemeCount = asked;
		Data.isAppReated = rated;
		Play(1);
		List<string> lines = Run("click Pause", "click Home", "wait 2");
		Assert.Contains("scene: menu", lines);
		Assert.Equal(prompt, Popup(lines, "Rate Aliens Attack and GET 2 STARS"));
		Assert.Equal(askedAfter, Data.rateUsAskedThemeCount);
		NoScriptErrors();
	}

	[Theory]
	[InlineData(19, false)]
	[InlineData(20, true)]
	public void LevelsTwelveToTwentyOpenForTwentyStars(int stars, bool unlocked)
	{
		Veteran();
		Data.totalStars = stars;
		Data.SetLevelUnlock(12, true);
		Run("click Play", "click Desert", "click Level12", "wait 1.5");
		Assert.Contains("Unlocker", Shown());
		List<string> lines = Run("click UnlockLevels");
		Assert.Equal(!unlocked, Popup(lines, "Not enough STARS to unlock levels"));
		Assert.Equal(unlocked, Data.isLevel12To20Unlocked);
		Assert.Equal(unlocked ? 0 : stars, Data.totalStars);
		Assert.Equal(!unlocked, Shown().Contains("Unlocker"));
		NoScriptErrors();
	}
}
