// Stand-in for the OpenFeint leaderboard service: keeps the best score of each leaderboard
// while the program runs and prints it; the dashboard prints them all.
using System;
using System.Collections.Generic;

public class OpenFeint
{
	readonly SortedDictionary<string, int> best = new SortedDictionary<string, int>();

	public void SubmitHighScore(int score, string displayText, string leaderboardId, bool silently)
	{
		int old;
		if (!best.TryGetValue(leaderboardId, out old) || score > old) best[leaderboardId] = score;
		Console.WriteLine("OpenFeint: " + leaderboardId + " best " + best[leaderboardId]);
	}

	public void LaunchDashboard()
	{
		Console.WriteLine("OpenFeint dashboard:");
		foreach (KeyValuePair<string, int> board in best) Console.WriteLine("  " + board.Key + " " + board.Value);
	}
}
