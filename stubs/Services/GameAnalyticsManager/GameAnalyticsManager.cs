// Stand-in for the GameAnalytics service: counts what it is told; nothing leaves the machine.
using UnityEngine;
using System.Collections.Generic;

public class GameAnalyticsManager : Singleton<GameAnalyticsManager>
{
    public int gamesPlayed { get; private set; }
    public readonly Dictionary<int, int> levelCounts = new Dictionary<int, int>();

    public void TrackGamePlayed()
    {
        gamesPlayed++;
    }

    public void TrackLevel(int level)
    {
        int count;
        levelCounts.TryGetValue(level, out count);
        levelCounts[level] = count + 1;
    }
}
