/*
 * Drives whole play-throughs through Play, each from a new run with seed 1, using typed commands
 * such as waits, clicks, keys and loads. The checks read scene objects, manager singletons, saved
 * PlayerPrefs and the text the run printed. Play.Do returns only the text printed by its own
 * commands, so each printed-text assertion sees just that step. Play.Printed moves a mark past
 * everything printed so far; a test calls it before a step whose output must be read on its own.
 * Play keeps its capture in static fields, so tests run one at a time and each one starts with
 * Play.Start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each thing a player does, played from the start.
public class JobTests
{
	[Fact]
	public void Logo_sizes_the_screen_and_loads_Main_after_half_a_second()
	{
		Play.Start("Logo");
		// The expected size works out to 1280 / 200 = 6.4.
		Assert.Equal(1280 / 200f, Camera.main.orthographicSize, 3);
		Vector3 scale = GameObject.Find("Background").transform.localScale;
		Assert.Equal(1.5f, scale.x, 3);
		Assert.Equal(1.6f, scale.y, 3);
		// Checking at 0.4 s and again at 0.6 s pins the change to Main between those two times.
		Play.Do("wait 0.4");
		Assert.Equal("Logo", Engine.Scene);
		Play.Do("wait 0.2");
		Assert.Equal("Main", Engine.Scene);
	}

	[Fact]
	public void A_spin_stops_reel_by_reel_and_sorts_the_cards()
	{
		// Start passes the logo and Main before loading the named stage, so waits here count from
		// that load.
		Play.Start("MonsterSummons_Hard");
		Play.Do("wait 0.3");
		Assert.True(Play.Shown("MixBtn") && GameObject.Find("MixBtn").collider.enabled);
		// Once the looping sound starts, the MixBtn collider is off, so the button cannot be
		// pressed during a spin.
		Assert.Contains("Sound: Roulette (looping)", Play.Do("wait 0.2"));
		Assert.False(GameObject.Find("MixBtn").collider.enabled);
		Transform grid = GameObject.Find("Grid").transform;
		Play.Do("wait 0.5");
		// Half a second later only one item sits in the Grid, which shows that the reels stop one
		// after another.
		Assert.Equal(1, grid.childCount);
		Assert.Contains("Sound: Roulette stopped", Play.Do("wait 1.5"));
		Assert.True(GameObject.Find("MixBtn").collider.enabled);
		New_RouletteManager roulette = New_RouletteManager.instance;
		// Each of the seven grid children is named after its reel's number, and CardManager holds
		// the same numbers.
		for (int i = 0; i < 7; i++)
		{
			Assert.Equal("Item" + roulette.Number[i], grid.GetChild(i).name);
			Assert.Equal(roulette.Number[i], CardManager.instance.RouletteNumber[i]);
		}
		CardManager cards = CardManager.instance;
		Assert.NotEmpty(cards.CompleteCardDeck);
		// Nothing has been summoned yet, so all 77 cards are split between the summonable and
		// spoiled decks, and each texture agrees with its card's isMatching.
		Assert.Equal(77, cards.CompleteCardDeck.Count + cards.SpoilCardDeck.Count);
		Assert.All(cards.CompleteCardDeck, i => Assert.True(Play.Card(i).isMatching && Play.Texture(Play.Card(i).gameObject) == "Summonable"));
		Assert.All(cards.SpoilCardDeck, i => Assert.True(!Play.Card(i).isMatching && Play.Texture(Play.Card(i).gameObject) == "NotSummonable"));
	}

	[Fact]
	public void A_held_reel_keeps_its_item_through_a_spin()
	{
		Play.Start("MonsterSummons_Hard");
		// The first spin has settled by 2.5 s, so clicking Sprite1 2 holds reel 2.
		Play.Do("wait 2.5", "click Sprite1 2");
		int kept = New_RouletteManager.instance.Number[2];
		Assert.True(Play.Shown("Hold"));
		Play.Do("click MixBtn");
		// During the next spin the held reel does not move while reel 3 does.
		Assert.False(New_RouletteManager.instance.Reelz[2].GetComponent<MoveReelz>().isReelz);
		Assert.True(New_RouletteManager.instance.Reelz[3].GetComponent<MoveReelz>().isReelz);
		Play.Do("wait 2");
		Assert.Equal(kept, New_RouletteManager.instance.Number[2]);
		Assert.Equal(8, GameObject.Find("Grid").transform.childCount);		// seven items and the hold marker
		// A second click on the same sprite releases the hold.
		Play.Do("click Sprite1 2");
		Assert.False(Play.Shown("Hold"));
		// With all seven reels held, a spin has nothing to move, so it reports stopped at once and
		// MixBtn is enabled again.
		Play.Do(Enumerable.Range(0, 7).Select(i => "click Sprite1 " + i).ToArray());
		Assert.Contains("Sound: Roulette stopped", Play.Do("click MixBtn"));
		Assert.True(GameObject.Find("MixBtn").collider.enabled);
	}

	[Fact]
	public void A_reel_arrow_steps_its_reel_for_one_monster_point()
	{
		Play.Start("MonsterSummons_Hard");
		Play.Do("wait 2.5");
		int before = New_RouletteManager.instance.Number[3];
		Assert.Contains("Sound: ReelStep", Play.Do("click Up 3"));
		// The step wraps modulo 12, so a reel showing 11 goes to 0.
		Assert.Equal((before + 1) % 12, New_RouletteManager.instance.Number[3]);
		Assert.Equal((before + 1) % 12, CardManager.instance.RouletteNumber[3]);
		// Each arrow click costs one monster point, and stepping back down does not refund it, so
		// the points go 9 and then 8.
		Assert.Equal(9, GameManager.instance.MonsterGroupPoint);
		Assert.Equal("11", Play.Label("MonsterL"));
		Play.Do("click Down 3");
		Assert.Equal(before, New_RouletteManager.instance.Number[3]);
		// The stepped reel's item is added again as the last of the seven grid children, at index
		// 6.
		Assert.Equal("Item" + before, GameObject.Find("Grid").transform.GetChild(6).name);
		Assert.Equal(8, GameManager.instance.MonsterGroupPoint);
	}

	[Fact]
	public void A_summonable_card_is_summoned_and_another_does_nothing()
	{
		Play.Start("MonsterSummons_Hard");
		Play.Do("wait 2.5");
		// Clicking a spoiled card summons nothing, and the count stays at 0.
		Play.Do("click " + Play.Card(CardManager.instance.SpoilCardDeck[0]).name);
		Assert.Equal("0/ 77", Play.Label("SummonCnt"));
		// This discards earlier output, so the next Printed call returns only what the summon
		// printed.
		Play.Printed();
		MonsterCard card = Play.Summon();
		string printed = Play.Printed();
		Assert.Contains("InMobi: banner IAB_LEADER up", printed);
		Assert.Contains("GPGS: achievement YOUR_SUMMON_ACHIEVEMENT_ID at", printed);
		Assert.Contains("Sound: Summon", printed);
		// The score is looked up by RarePoint - 1; for example, a card with RarePoint 3 gives
		// 1150.
		int[] scores = { 500, 750, 1150, 1650, 3000 };
		Assert.Equal(scores[card.RarePoint - 1].ToString(), Play.Label("ScoreLabel"));
		Assert.Equal("1/ 77", Play.Label("SummonCnt"));
		Assert.Equal(card.name, card.NameLabel.text);
		// Saving 1 under the card's name records it as collected.
		Assert.Equal(1, PlayerPrefs.GetInt(card.name, 0));
		Assert.Equal(card.name, Play.Texture(GameObject.Find("NewCardPopUp").transform.FindChild("Portrait").gameObject));
		Assert.True(Play.Shown("Point" + card.RarePoint));
		Assert.Single(GameObject.FindGameObjectsWithTag("Effect"));
		Assert.Equal(1, GameManager.instance.PointLevel);
	}

	[Fact]
	public void Closing_the_popup_clears_it_and_spins_again()
	{
		Play.Start("MonsterSummons_Hard");
		Play.Do("wait 2.5");
		Play.Summon();
		// Closing the popup clears the popup, point marks, effects and banner, then starts the
		// next spin at once.
		string printed = Play.Do("click PopUpQuit");
		Assert.False(Play.Shown("NewCardPopUp") || Enumerable.Range(1, 5).Any(i => Play.Shown("Point" + i)));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Effect"));
		Assert.Contains("InMobi: banner removed", printed);
		Assert.Contains("Sound: Roulette (looping)", printed);
		Assert.False(GameObject.Find("MixBtn").collider.enabled);
	}

	[Fact]
	public void The_last_card_clears_the_stage_then_the_game_ends()
	{
		Play.Start("MonsterSummons_Hard");
		Play.Do("wait 2.5");
		// Each key a press adds 4 to the count, so 19 presses reach 76, one short of the 77 cards;
		// the summon below makes 77.
		for (int i = 0; i < 19; i++) Play.Do("key a");
		Assert.Equal(76, GameManager.instance.SummonMonsterCount);
		Play.Summon();
		string printed = Play.Do("click PopUpQuit");
		Assert.Contains("GPGS: achievement YOUR_HARD_CLEAR_ACHIEVEMENT_ID unlocked", printed);
		// The clear screen comes first and the result screen stays hidden until 1.5 s later.
		Assert.True(Play.Shown("StageClear"));
		Assert.False(Play.Shown("GameResult"));
		Play.Do("wait 1.5");
		Assert.False(Play.Shown("StageClear"));
		Assert.Equal("77Monster", Play.Label("ResultMonster"));
	}

	[Fact]
	public void Losing_the_monster_points_ends_the_game_with_its_score()
	{
		Play.Start("MonsterSummons_Hard");
		Play.Do("wait 2.5");
		MonsterCard card = Play.Summon();
		Play.Do("click PopUpQuit", "wait 2");
		string score = Play.Label("ScoreLabel");
		// Ten Up clicks on reel 0 spend the remaining monster points, and that ends the game.
		string printed = Play.Do(Enumerable.Repeat("click Up 0", 10).ToArray());
		Assert.True(Play.Shown("GameResult"));
		Assert.Equal(score + "Point", Play.Label("ResultPoint"));
		Assert.Equal("1Monster", Play.Label("ResultMonster"));
		// The saved record equals the score shown just before the game ended.
		Assert.Equal(int.Parse(score), PlayerPrefs.GetInt("Hard_HighScore", 0));
		Assert.Contains("GPGS: score " + score + " submitted to YOUR_HARD_LEADERBOARD_ID", printed);
		Assert.Contains("GPGS: score " + score + " submitted to YOUR_TOTAL_LEADERBOARD_ID", printed);
		Assert.Contains("InMobi: banner", printed);
		// With no monster points left the reels no longer move.
		int number = New_RouletteManager.instance.Number[0];
		Assert.DoesNotContain("Roulette", Play.Do("click MixBtn", "click Up 0"));
		Assert.Equal(number, New_RouletteManager.instance.Number[0]);
	}

	[Fact]
	public void Pause_shows_the_popup_and_banner_and_resume_hides_them()
	{
		Play.Start("MonsterSummons_Hard");
		// Pausing puts up the bottom banner and hides GroupPointLine, and resuming reverses both.
		Assert.Contains("InMobi: banner IAB_LEADER up at BottomCenter", Play.Do("click PausePopOn"));
		Assert.True(Play.Shown("PausePop"));
		Assert.False(Play.Shown("GroupPointLine"));
		Assert.Contains("InMobi: banner removed", Play.Do("click PausePopOff"));
		Assert.False(Play.Shown("PausePop"));
		Assert.True(Play.Shown("GroupPointLine"));
	}

	[Fact]
	public void Leaving_resets_the_stage_or_goes_to_the_menus()
	{
		Play.Start("MonsterSummons_Hard");
		Play.Do("wait 2.5");
		string card = Play.Summon().name;
		// ResetGame reloads the same stage with the score back at 0, but the collected card's
		// label still shows its name.
		Play.Do("click PopUpQuit", "click PausePopOn", "click ResetGame");
		Assert.Equal("MonsterSummons_Hard", Engine.Scene);
		Assert.Equal("0", Play.Label("ScoreLabel"));
		Assert.Equal(card, GameObject.Find(card).GetComponent<MonsterCard>().NameLabel.text);
		Play.Do("click PausePopOn", "click GoToGameSelectMenu");
		Assert.Equal("Main_GameSelect", Engine.Scene);
		Assert.True(Play.Shown("SocialNetwork"));
		Play.Do("load MonsterSummons_Hard", "click PausePopOn", "click GoToMain");
		Assert.Equal("Main", Engine.Scene);
		// After going to the select menu and back to Main, exactly one active SocialNetwork object
		// exists.
		Assert.Single(Engine.ActiveObjects(), go => go.name == "SocialNetwork");
	}

	[Theory]
	[InlineData("MonsterSummons_Easy", 25)]
	[InlineData("MonsterSummons_Normal", 50)]
	public void The_easy_and_normal_stages_open_the_repeat_popup_for_a_collected_card(string stage, int cards)
	{
		Play.Start(stage);
		Play.Do("wait 2.5");
		// Easy deals 25 cards and Normal deals 50.
		Assert.Equal(cards, CardManager.instance.MonsterCard.Length);
		Assert.Equal("0/ " + cards, Play.Label("SummonCnt"));
		Play.Do("click Down 1");
		Assert.Equal("11", Play.Label("MonsterL"));
		MonsterCard card = Play.Summon();
		Assert.True(Play.Shown("NewCardPopUp"));
		Assert.Equal("1/ " + cards, Play.Label("SummonCnt"));
		Play.Do("click PopUpQuit", "click PausePopOn", "click ResetGame", "wait 2.5");
		// ResetGame reloaded the scene, so the card is found again by name; SpinFor then spins up
		// to 200 times until it matches.
		card = GameObject.Find(card.name).GetComponent<MonsterCard>();
		Play.SpinFor(card);
		Play.Do("click " + card.name);
		// A card that has already been collected opens the repeat popup instead of the new-card
		// popup.
		Assert.True(Play.Shown("RepeatPopUp"));
		Assert.False(Play.Shown("NewCardPopUp"));
		Assert.Equal(card.name, Play.Texture(GameObject.Find("RepeatPopUp").transform.FindChild("Portrait").gameObject));
	}

	[Fact]
	public void The_keys_wipe_count_and_print()
	{
		Play.Start("Main");
		// Key c on Main prints a line containing True.
		Assert.Contains("True", Play.Do("key c"));
		Play.Do("load MonsterSummons_Hard", "wait 2.5");
		string card = Play.Summon().name;
		// Key q prints a "Call :" line with the length of card 0's NeedNumber.
		Assert.Contains("Call :" + CardManager.instance.MonsterCard[0].GetComponent<MonsterCard>().NeedNumber.Length, Play.Do("key q"));
		// Key z prints one "Call :" line for each spoiled card, and by then the summoned card's
		// saved flag reads 0.
		Assert.Equal(CardManager.instance.SpoilCardDeck.Count, Play.Do("key z").Split('\n').Count(l => l.StartsWith("Call :")));
		Assert.Equal(0, PlayerPrefs.GetInt(card, 0));
		// The count is one summon plus 4 from key a, which gives 5.
		Assert.Contains("SummonMonsterCount :5", Play.Do("key a"));
		Play.Do("load MonsterSummons_Easy");
		Play.Do("key a");
		Assert.Equal(15, GameManager_Easy.instance.MonsterGroupPoint);
		Play.Do("load MonsterSummons_Normal");
		Play.Do("key a", "key x");
		Assert.Equal(15, GameManager_Normal.instance.MonsterGroupPoint);
		// In Normal the count of 4 comes from key x; key a only sets the monster points to 15.
		Assert.Equal(4, GameManager_Normal.instance.SummonMonsterCount);
	}

	[Fact]
	public void The_tutorial_walks_through_its_steps_back_to_Main()
	{
		Play.Start("Tutorial");
		// Starting the tutorial saves 1 under "Tutorial".
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial", 0));
		Play.Do("click MixBtn", "wait 2");
		// With seed 1 the tutorial spin always lands on these seven numbers, and only cards 2 and
		// 7 become summonable.
		Assert.Equal(new[] { 4, 7, 4, 1, 3, 1, 4 }, Tutorial_RoluettManager.instance.Number.Take(7).ToArray());
		Assert.Equal(new[] { 2, 7 }, CardManager.instance.CompleteCardDeck.OrderBy(i => i).ToArray());
		Assert.True(Play.Shown("TutorialStep2"));
		// Summoning both cards and closing each popup moves the tutorial to step 3.
		Play.Do("click Golem", "click PopUpQuit", "click Gnome", "click PopUpQuit", "wait 2");
		Assert.Equal("2/ 77", Play.Label("SummonCnt"));
		Assert.True(Play.Shown("TutorialStep3"));
		// Each step screen opens only after the action asked for in the previous one.
		Play.Do("click Up 0");
		Assert.True(Play.Shown("ReelArrow2"));
		Play.Do("click Down 0");
		Assert.True(Play.Shown("TutorialStep4"));
		Play.Do("click Step4");
		Assert.True(Play.Shown("MixArrow2"));
		// All reels are held, so the spin stops at once; 1.5 s later step 5 replaces step 4.
		Play.Do(Enumerable.Range(0, 7).Select(i => "click Sprite1 " + i).ToArray());
		Assert.Contains("Sound: Roulette stopped", Play.Do("click MixBtn"));
		Assert.True(GameObject.Find("MixBtn").collider.enabled);
		Play.Do("wait 1.5");
		Assert.True(Play.Shown("TutorialStep5"));
		Assert.False(Play.Shown("TutorialStep4"));
		Play.Do("click NextStage");
		Assert.Equal("Main", Engine.Scene);
	}

	[Fact]
	public void The_game_services_scene_signs_in_counts_hits_unlocks_and_submits()
	{
		Assert.Contains("GPGS: connected, signed in", Play.Start("GoogleTest"));
		// Unlock does nothing until the Hit count reaches 10.
		Assert.DoesNotContain("unlocked", Play.Do("click Unlock"));
		Play.Do(Enumerable.Repeat("click Hit", 10).ToArray());
		Assert.Equal("Hit :10", GameObject.Find("Text").GetComponent<TextMesh>().text);
		Assert.Contains("GPGS: achievement YOUR_ACHIEVEMENT_ID_1 unlocked", Play.Do("click Unlock"));
		Assert.Contains("GPGS: score 900 submitted to YOUR_LEADERBOARD_ID", Play.Do("click SubmitScore"));
		// Submitting sends 900 and shows it in ScoreText.
		Assert.Equal("Hit :900", GameObject.Find("ScoreText").GetComponent<TextMesh>().text);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_1", Play.Do("click ShowAchievements"));
		Assert.Contains("YOUR_LEADERBOARD_ID: 900", Play.Do("click ShowLeaderboards"));
		Assert.Contains("GPGS: signed in by the user", Play.Do("click SignIn"));
		// Escape signs out and stops the services, then quits the application.
		string printed = Play.Do("key escape");
		Assert.Contains("GPGS: stopped, signed out", printed);
		Assert.True(Engine.Quitting);
	}

	[Fact]
	public void The_ads_start_on_Android_and_show_their_screens()
	{
		// Starting at Main prints the ad start with its icon size and position.
		Assert.Contains("Metaps: started for YOUR_METAPS_APPLICATION_CODE, icon 100 at 'top-left'", Play.Start("Main"));
		Assert.Contains("Metaps: full-screen ad shown", Play.Do("click ShowFullScreenAds"));
		Assert.Contains("Metaps: finish screen shown without waiting", Play.Do("key escape"));
	}
}
