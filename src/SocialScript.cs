/*
 * Forwards banner requests to Metaps.instance and sends scores and achievement progress to
 * GPGSUnityPlugin, choosing the leaderboard or achievement ID by which method is called. Awake
 * stores the first active SocialScript found as the static instance and marks its object to
 * survive scene loads, so the game scenes reach it through instance after Main is left.
 */
using UnityEngine;

/// <summary>
/// Game services and the banner for the game scenes. It sits on the "SocialNetwork" object beside
/// Metaps and outlives scene loads.
/// </summary>
public class SocialScript : MonoBehaviour {

	public static SocialScript instance;

	public string Easy_LeaderboardId = "YOUR_EASY_LEADERBOARD_ID";
	public string Normal_LeaderboardId = "YOUR_NORMAL_LEADERBOARD_ID";
	public string Hard_LeaderboardId = "YOUR_HARD_LEADERBOARD_ID";
	public string Total_LeaderboardId = "YOUR_TOTAL_LEADERBOARD_ID";

	/// 0 easy, 1 normal, 2 hard
	public string[] StageClear_AchievementId = new string[]{
		"YOUR_EASY_CLEAR_ACHIEVEMENT_ID", "YOUR_NORMAL_CLEAR_ACHIEVEMENT_ID", "YOUR_HARD_CLEAR_ACHIEVEMENT_ID"};

	public string LegendMonster_AchievementId = "YOUR_LEGEND_ACHIEVEMENT_ID";
	public string FantasyMonster_AchievementId = "YOUR_FANTASY_ACHIEVEMENT_ID";
	public string UndeadMonster_AchievementId = "YOUR_UNDEAD_ACHIEVEMENT_ID";
	public string Summon_AchievementId = "YOUR_SUMMON_ACHIEVEMENT_ID";

	void Awake ()
	{
		// FindObjectOfType returns the first active SocialScript, which need not be this one when
		// more than one exists.
		instance = FindObjectOfType(typeof(SocialScript)) as SocialScript;
		DontDestroyOnLoad(gameObject);
	}

	public void ShowBanner()
	{
		Metaps.instance.InMobi_Banner();
	}

	/// <summary>
	/// Does exactly what ShowBanner does.
	/// </summary>
	public void ShowBanner_Down()
	{
		ShowBanner();
	}

	public void HideBanner()
	{
		Metaps.instance.HideBanner();
	}

	/// <summary>
	/// The score is sent as it is; nothing here compares it with an earlier one.
	/// </summary>
	public void Easy_HighScoreCheck(long score)
	{
		GPGSUnityPlugin.SubmitScore(Easy_LeaderboardId, score);
	}

	public void Normal_HighScoreCheck(long score)
	{
		GPGSUnityPlugin.SubmitScore(Normal_LeaderboardId, score);
	}

	public void Hard_HighScoreCheck(long score)
	{
		GPGSUnityPlugin.SubmitScore(Hard_LeaderboardId, score);
	}

	public void Total_HighScoreCheck(long score)
	{
		GPGSUnityPlugin.SubmitScore(Total_LeaderboardId, score);
	}

	/// <summary>
	/// stage must be 0, 1 or 2; any other value throws IndexOutOfRangeException.
	/// </summary>
	public void StageClear_Achievement(int stage)
	{
		GPGSUnityPlugin.UnlockAchievement(StageClear_AchievementId[stage]);
	}

	/// The monster achievements are counted ones: each summon of such a card is one step.
	public void LegendMonsterAchievement()
	{
		GPGSUnityPlugin.IncrementAchievement(LegendMonster_AchievementId, 1);
	}

	public void FantasyMonsterAchievement()
	{
		GPGSUnityPlugin.IncrementAchievement(FantasyMonster_AchievementId, 1);
	}

	public void UndeadMonsterAchievement()
	{
		GPGSUnityPlugin.IncrementAchievement(UndeadMonster_AchievementId, 1);
	}

	public void SummonAchievement()
	{
		GPGSUnityPlugin.IncrementAchievement(Summon_AchievementId, 1);
	}
}
