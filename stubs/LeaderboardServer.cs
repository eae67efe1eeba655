// Stand-in for the online leaderboard server (a game's server is not rebuilt here): it keeps each
// submitted name, score and time in memory and answers the ten best of a period.
using System.Collections.Generic;
using System.Linq;

public static class LeaderboardServer
{
    public class Entry
    {
        public string name;
        public int score;
        public System.DateTime time;
    }

    public static readonly List<Entry> entries = new List<Entry>();

    public static void Submit(string name, int score)
    {
        entries.Add(new Entry { name = name, score = score, time = System.DateTime.UtcNow });
    }

    // "Month": the last 30 days; "Week": the last 7; any other period: all time.
    public static Entry[] Top(string period)
    {
        System.DateTime from = period == "Month" ? System.DateTime.UtcNow.AddDays(-30) : period == "Week" ? System.DateTime.UtcNow.AddDays(-7) : System.DateTime.MinValue;
        return entries.Where(e => e.time >= from).OrderByDescending(e => e.score).Take(10).ToArray();
    }
}
