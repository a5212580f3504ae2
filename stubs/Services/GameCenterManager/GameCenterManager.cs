// Stand-in for the Game Center service: login succeeds locally and achievements are reported here; nothing leaves the machine.
using UnityEngine;
using System;

public class GameCenterManager : Singleton<GameCenterManager>
{
    public enum Achievements
    {
        GeniusOfDay,
        GeniusOfSnow,
        GeniusOfDesert,
        GeniusOfNight,
        MasterOfDay,
        MasterOfSnow,
        MasterOfDesert,
        MasterOfNight,
        GeniusOfAliensAttack,
        MasterOfAliensAttack
    }

    public static event Action<Achievements, bool> onAchievementReported;

    private bool isLoggedIn;

    public bool IsUserAuthenticated()
    {
        return isLoggedIn;
    }

    public void LogIn()
    {
        isLoggedIn = true;
    }

    public void ShowAchievementUI()
    {
        Debug.Log("Game Center: achievements view (nothing to show here)");
    }

    /// <summary>
    /// Reports success only once the player has logged in; before that the report fails, so the
    /// achievement stays locked and is tried again later.
    /// </summary>
    public void UnlockAchievement(Achievements achievement)
    {
        if (onAchievementReported != null)
        {
            onAchievementReported(achievement, isLoggedIn);
        }
    }
}
