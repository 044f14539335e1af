// Stand-in for the Google Play Games Services plug-in (GPGSUnityPlugin), not the service: there is no
// real sign-in and nothing leaves the machine. It keeps what it is told (signed in or not, achievements
// unlocked and counted, the best score of each leaderboard), prints one line a call, and prints that
// record when asked to show achievements or leaderboards.
using System;
using System.Collections.Generic;

public static class GPGSUnityPlugin
{
	static bool signedIn;
	static readonly HashSet<string> unlocked = new HashSet<string>();
	static readonly Dictionary<string, int> steps = new Dictionary<string, int>();
	static readonly Dictionary<string, long> best = new Dictionary<string, long>();

	public static void EnableDebugLog(bool enable)
	{
		Console.WriteLine("GPGS: debug log " + (enable ? "on" : "off"));
	}

	public static void StartPlay(bool debug)
	{
		Console.WriteLine("GPGS: play services started");
	}

	public static void StartConnections()
	{
		signedIn = true;
		Console.WriteLine("GPGS: connected, signed in");
	}

	public static void BeginUserInitiatedSignIn()
	{
		signedIn = true;
		Console.WriteLine("GPGS: signed in by the user");
	}

	public static void StopPlay()
	{
		signedIn = false;
		Console.WriteLine("GPGS: stopped, signed out");
	}

	public static void UnlockAchievement(string achievementId)
	{
		unlocked.Add(achievementId);
		Console.WriteLine("GPGS: achievement " + achievementId + " unlocked");
	}

	public static void IncrementAchievement(string achievementId, int numSteps)
	{
		int count;
		steps.TryGetValue(achievementId, out count);
		steps[achievementId] = count + numSteps;
		Console.WriteLine("GPGS: achievement " + achievementId + " at " + steps[achievementId] + " steps");
	}

	public static void SubmitScore(string leaderboardId, long score)
	{
		long record;
		if (!best.TryGetValue(leaderboardId, out record) || score > record) best[leaderboardId] = score;
		Console.WriteLine("GPGS: score " + score + " submitted to " + leaderboardId);
	}

	public static void ShowAchievements()
	{
		Console.WriteLine("GPGS: achievements (" + (signedIn ? "signed in" : "signed out") + "): unlocked ["
			+ string.Join(", ", unlocked) + "], counted [" + Record(steps) + "]");
	}

	public static void ShowLeaderboards()
	{
		Console.WriteLine("GPGS: leaderboards (" + (signedIn ? "signed in" : "signed out") + "): ["
			+ Record(best) + "]");
	}

	static string Record<T>(Dictionary<string, T> record)
	{
		List<string> entries = new List<string>();
		foreach (KeyValuePair<string, T> entry in record) entries.Add(entry.Key + ": " + entry.Value);
		return string.Join(", ", entries);
	}
}
