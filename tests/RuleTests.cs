/*
 * Checks the rules under the play-throughs by calling manager methods or writing reel numbers
 * directly, instead of playing out every step. Reels writes numbers into
 * New_RouletteManager.Number and makes CardManager read them again, so the decks and isMatching
 * flags update without waiting for a spin.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
	// Puts numbers on the reels and has CardManager read them, as a spin does.
	static void Reels(params int[] numbers)
	{
		// CopyTo writes from index 0, so a shorter array would leave the later reels as they were.
		numbers.CopyTo(New_RouletteManager.instance.Number, 0);
		// Without this read, CardManager would keep the numbers from the last spin.
		CardManager.instance.GetRouletteNumber();
	}

	[Fact]
	public void Matching_takes_any_order_with_repeats_or_a_consecutive_run()
	{
		Play.Start("MonsterSummons_Hard");
		Play.Do("wait 2.5");
		MonsterCard iceGolem = Play.Card(6), gargoyle = Play.Card(0);
		Assert.Equal(new[] { 9, 9, 6 }, iceGolem.NeedNumber);
		Assert.Equal(new[] { 10, 0 }, gargoyle.NeedNumber);
		Assert.Equal(1, gargoyle.MatchingType);
		// Both cards match here: two 9s and a 6 appear in any order, and 10 sits directly before 0
		// at reels 2 and 3.
		Reels(9, 6, 10, 0, 9, 5, 5);
		Assert.True(iceGolem.isMatching && gargoyle.isMatching);
		// Only one 9 remains, and the 5 between 10 and 0 breaks the run, so neither card matches.
		Reels(9, 6, 10, 5, 0, 5, 5);
		Assert.False(iceGolem.isMatching || gargoyle.isMatching);
		// The order changes but the ice golem's numbers are all there, so it matches; 0 before 10
		// is the wrong way round for gargoyle's MatchingType 1.
		Reels(0, 10, 6, 9, 9, 5, 5);
		Assert.True(iceGolem.isMatching);
		Assert.False(gargoyle.isMatching);
	}

	[Fact]
	public void Cards_are_laid_out_summonable_then_not_then_summoned()
	{
		Play.Start("MonsterSummons_Hard");
		// Slot positions are recorded before any spin, so they can be compared with where the
		// cards are placed later.
		Vector3[] slots = CardManager.instance.MonsterCard.Select(card => card.transform.position).ToArray();
		Play.Do("wait 2.5");
		MonsterCard summoned = Play.Summon();
		Reels(4, 7, 11, 1, 3, 1, 4);
		CardManager cards = CardManager.instance;
		Assert.Equal(new[] { summoned.CardNumber }, cards.ExhaustedCardDeck);
		Assert.Equal("Summoned", Play.Texture(summoned.gameObject));
		Assert.False(summoned.isMatching);
		List<int> order = cards.CompleteCardDeck.Concat(cards.SpoilCardDeck).Concat(cards.ExhaustedCardDeck).ToList();
		// Cards are placed into those slots in this order: summonable, then spoiled, then
		// summoned.
		for (int k = 0; k < 77; k++) Assert.Equal(slots[k], cards.MonsterCard[order[k]].transform.position);
		// Summonable cards are sorted by RarePoint from high to low, and cards with equal
		// RarePoint by CardNumber from low to high.
		for (int k = 1; k < cards.CompleteCardDeck.Count; k++)
		{
			MonsterCard a = Play.Card(cards.CompleteCardDeck[k - 1]), b = Play.Card(cards.CompleteCardDeck[k]);
			Assert.True(a.RarePoint > b.RarePoint || a.RarePoint == b.RarePoint && a.CardNumber < b.CardNumber);
		}
	}

	[Fact]
	public void The_gauge_adds_points_levels_up_with_a_bonus_and_stops_at_the_cap()
	{
		Play.Start("MonsterSummons_Hard");
		GameManager game = GameManager.instance;
		game.SummonMonster(1, 2);
		Assert.Equal(1, game.PointLevel);
		Assert.Equal(10, game.MonsterGroupPoint);
		// Adding 5 to 10 gives 15 monster points and leaves 5 human points, so the bar reads 15 /
		// 20 = 0.75.
		game.SummonMonster(5, 2);
		Assert.Equal(15, game.MonsterGroupPoint);
		Assert.Equal(5, game.HumanGroupPoint);
		Assert.Equal(0.75f, game.MonsterBar.fillAmount, 3);
		Assert.Equal("15", Play.Label("HumanL"));
		// The second +5 would pass 20, so the monster points stay capped at 20 and the human
		// points drop to 0.
		game.SummonMonster(5, 2);
		game.SummonMonster(5, 2);
		Assert.Equal(20, game.MonsterGroupPoint);
		Assert.Equal(0, game.HumanGroupPoint);
		// At the cap, one more point moves up to level 2 and sets the monster points to 25.
		game.SummonMonster(1, 2);
		Assert.Equal(2, game.PointLevel);
		Assert.Equal(25, game.MonsterGroupPoint);
		Assert.Equal(1f, game.MonsterBar.fillAmount, 3);
	}

	[Fact]
	public void Summons_count_the_legend_fantasy_and_undead_achievements()
	{
		Play.Start("MonsterSummons_Hard");
		Play.Printed();
		// Cards 65, 7 and 3 each add one extra achievement, in the order of counted; card 0 adds
		// none.
		int[] cards = { 65, 7, 3, 0 };
		string[] counted = { "LEGEND", "FANTASY", "UNDEAD" };
		for (int i = 0; i < cards.Length; i++)
		{
			GameManager.instance.SummonMonster(1, cards[i]);
			string printed = Play.Printed();
			Assert.Contains("YOUR_SUMMON_ACHIEVEMENT_ID", printed);
			for (int j = 0; j < counted.Length; j++) Assert.Equal(i == j, printed.Contains("YOUR_" + counted[j] + "_ACHIEVEMENT_ID"));
		}
	}

	[Fact]
	public void The_high_score_is_scaled_per_mode_saved_past_the_record_and_totalled()
	{
		Play.Start("MonsterSummons_Hard");
		GameManager.instance.SummonMonster(1, 2);
		GameManager.instance.MonsterGroupPoint = 5;
		// With 5 points the game ends on 500 + 500 * 5 * 3 = 8000.
		GameManager.instance.GameOver();
		GameManager.instance.MonsterGroupPoint = 12;
		Play.Printed();
		GameManager.instance.GameOver();
		// The Hard mode triples the points: 500 + 500 * 12 * 3 = 18500, which beats 8000 and is
		// saved.
		Assert.Equal(500 + 500 * 12 * 3, PlayerPrefs.GetInt("Hard_HighScore", 0));
		Assert.Contains("GPGS: score 18500 submitted to YOUR_TOTAL_LEADERBOARD_ID", Play.Printed());
		// The same score again is not a new record, so nothing is submitted.
		GameManager.instance.GameOver();
		Assert.DoesNotContain("submitted", Play.Printed());

		Play.Do("load MonsterSummons_Easy");
		GameManager_Easy.instance.SummonMonster(1, 0);
		GameManager_Easy.instance.MonsterGroupPoint = 5;
		GameManager_Easy.instance.GameOver();
		GameManager_Easy.instance.MonsterGroupPoint = 12;
		GameManager_Easy.instance.GameOver();
		// Easy does not triple the points: 500 + 500 * 12 = 6500, and the total becomes 18500 +
		// 6500 = 25000.
		Assert.Equal(500 + 500 * 12, PlayerPrefs.GetInt("Easy_HighScore", 0));
		Assert.Contains("GPGS: score 25000 submitted to YOUR_TOTAL_LEADERBOARD_ID", Play.Printed());

		Play.Do("load MonsterSummons_Normal");
		GameManager_Normal.instance.SummonMonster(1, 0);
		GameManager_Normal.instance.MonsterGroupPoint = 5;
		GameManager_Normal.instance.GameOver();
		GameManager_Normal.instance.MonsterGroupPoint = 12;
		GameManager_Normal.instance.GameOver();
		string printed = Play.Printed();
		Assert.Contains("GPGS: score 6500 submitted to YOUR_NORMAL_LEADERBOARD_ID", printed);
		// Normal also scores 6500 with no tripling, which brings the total to 25000 + 6500 =
		// 31500.
		Assert.Contains("GPGS: score 31500 submitted to YOUR_TOTAL_LEADERBOARD_ID", printed);
	}

	[Fact]
	public void The_easy_and_normal_stages_clear_at_their_last_card_and_count_the_clear()
	{
		Play.Start("MonsterSummons_Easy");
		// Setting the count to 24 makes the next summon the 25th and last Easy card.
		GameManager_Easy.instance.SummonMonsterCount = 24;
		GameManager_Easy.instance.SummonMonster(1, 0);
		Play.Printed();
		Play.Do("click PopUpQuit");
		Assert.Contains("YOUR_EASY_CLEAR_ACHIEVEMENT_ID unlocked", Play.Printed());
		Assert.True(Play.Shown("StageClear"));
		// Clearing Easy saves 1 under "Normal", and clearing Normal saves 1 under "Hard".
		Assert.Equal(1, PlayerPrefs.GetInt("Normal", 0));

		Play.Do("load MonsterSummons_Normal");
		// Each key x press adds 4, so twelve presses give 48; the first summon reaches only 49,
		// and the second reaches 50 and clears the stage.
		for (int i = 0; i < 12; i++) Play.Do("key x");
		GameManager_Normal.instance.SummonMonster(1, 0);
		Play.Do("click PopUpQuit");
		Assert.False(Play.Shown("StageClear"));
		GameManager_Normal.instance.SummonMonster(1, 1);
		Play.Do("click PopUpQuit");
		Assert.Contains("YOUR_NORMAL_CLEAR_ACHIEVEMENT_ID unlocked", Play.Printed());
		Assert.Equal(1, PlayerPrefs.GetInt("Hard", 0));
	}

	[Fact]
	public void A_step_wraps_around_and_frees_a_held_reel()
	{
		Play.Start("MonsterSummons_Hard");
		Play.Do("wait 2.5", "click Sprite1 0");
		// Setting 11 on the held reel tests the wrap from 11 to 0.
		New_RouletteManager.instance.Number[0] = 11;
		Play.Do("click Up 0");
		Assert.Equal(0, New_RouletteManager.instance.Number[0]);
		// Stepping a held reel also releases its hold.
		Assert.False(Play.Shown("Hold"));
		Assert.Equal("Item0", GameObject.Find("Grid").transform.GetChild(6).name);
		Play.Do("click Down 0");
		// Down wraps the other way, from 0 back to 11.
		Assert.Equal(11, New_RouletteManager.instance.Number[0]);
	}

	[Fact]
	public void The_tutorial_lets_each_step_act_only_in_its_turn()
	{
		Play.Start("Tutorial");
		// Clicking Gnome before Golem summons nothing.
		Play.Do("click MixBtn", "wait 2", "click Gnome");
		Assert.Equal("0/ 77", Play.Label("SummonCnt"));
		// Clicking Golem a second time after its popup closes does not count it again.
		Play.Do("click Golem", "click PopUpQuit", "click Golem");
		Assert.Equal("1/ 77", Play.Label("SummonCnt"));
		// During step 2 the spin button does not spin.
		Assert.DoesNotContain("Mixed", Play.Do("click MixBtn"));
		Assert.True(Play.Shown("TutorialStep2"));
	}
}
