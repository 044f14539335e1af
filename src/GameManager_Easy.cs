/*
 * Runs one round of 25 summons. It tracks the score, the summon count and a balance of monster
 * points against human points, which is shown as two fill bars and a marker line. SummonMonster
 * handles each summon: it shows a popup and an effect, marks the card unlocked in PlayerPrefs
 * under its name, adds to the score and moves the balance. PopUpQuit closes that popup and
 * shuffles the roulette again; after the 25th summon it calls StageClear, which runs GameOver 1.5
 * seconds later. DisappearMonset moves points to the human side and ends the game when monster
 * points reach zero.
 */
using UnityEngine;
using System;

public class GameManager_Easy : MonoBehaviour {

	/// <summary>
	/// Start assigns this by searching the scene, so it is null for any reader until this object's
	/// Start has run.
	/// </summary>
	public static GameManager_Easy instance;

	int highscore;
	int totalscore;
	public UILabel SummonCntText;
	public UILabel HumanL;
	public UILabel MonsterL;
	public UILabel ScoreLabel;
	public UISprite MonsterBar;
	public UISprite HumanBar;
	
	public int SummonMonsterCount;
	
	
	int SummonCnt1;
	int SummonCnt2;
	
	/// <summary>
	/// Each array is indexed by PointLevel. TotalPoint is the span of the balance at that level,
	/// AlphaPoint is the monster points granted on reaching it, and BonusPointNum is the summon
	/// count that triggers the next level. Example: at level 2 the balance spans 25, and level 3
	/// comes at 10 summons.
	/// </summary>
	float[] TotalPoint = new float[] {20, 20, 25, 30, 35, 40, 45, 50, 55, 60};
	float[] AlphaPoint = new float[] {0, 0, 5, 7, 7, 10, 10, 15, 15, 20};
	int[] BonusPointNum = new int[] {0, 5, 10, 20, 30, 40, 50, 60, 70, 80};
	public float MonsterGroupPoint;
	public float HumanGroupPoint;
	public int PointLevel;
	
	public Camera UICam;
	
	string PopUpStr;
	public GameObject[] GameResult;
	
	public bool isTutorial;
	
	string[] MonsterName = new string[] {
		"Golem", "Naga", "Gnome", "Gnoll", "Werewolf", "Spirit of earth", "Roc", "Manticore", "Spirit of ice",
		"Mirra", "Banshee", "Spirit of fire", "Skeleton Mage", "Spector", "Slime", "Orc", "Orc Mage", "Wight",
		"Giant", "Zombie", "Skeleton", "Skeleton Archer", "Skeleton warrior", "Fire of soul",
		"Human"};
	/// <summary>
	/// A card's position in this list picks its Effect prefab on tier 4 and 5 summons. Effect has
	/// one more slot, index 12, which every lower tier uses.
	/// </summary>
	int[] HighLevelMonster = new int[] {12, 13, 36, 38, 39, 47, 59, 64, 65, 66, 68, 75};
	
	public GameObject[] MonsterCardDeck = new GameObject[25];
	public GameObject[] PausePop;
	public GameObject[] Effect = new GameObject[13];
	public Texture[] MonsterProfile = new Texture[77];
	
	public GameObject StageClearObj;
	public GameObject GroupPointLine;
	public GameObject[] ScoreText = new GameObject[5];
	/// <summary>
	/// Name-label scale for each card, matched to MonsterName by index and passed to
	/// MonsterNameOpen.
	/// </summary>
	float[] LabelSize = new float[25] {0.75f, 0.75f, 0.75f, 0.75f, 0.9f, 1.45f, 0.8f, 1.1f, 1f, 0.75f,
	                                0.85f, 1f, 1.4f, 0.75f, 0.75f, 0.75f, 0.9f, 0.75f, 0.75f, 0.75f,
	                                0.8f, 1.4f, 1.75f, 1f, 0.75f};
	
	public GameObject[] PopUp = new GameObject[4];
	
	// Use this for initialization
	void Start () {
		// Resets the balance to 10 against 10 at level 0. It then reopens each deck card whose
		// name key is 1. The loop reads MonsterName and LabelSize at every deck index, so neither
		// may be shorter than MonsterCardDeck.
		instance = FindObjectOfType(typeof(GameManager_Easy)) as GameManager_Easy;
		SummonMonsterCount = 0;
		MonsterGroupPoint = 10;
		HumanGroupPoint = 10;
		PointLevel = 0;
		
		SummonCnt1 = 0;
		SummonCnt2 = 1;
		HumanL.text = HumanGroupPoint.ToString ();
		MonsterL.text = MonsterGroupPoint.ToString ();
		
		for (int i = 0; i < MonsterCardDeck.Length; i++) {
			if (PlayerPrefs.GetInt (MonsterName[i], 0) == 1) {
				MonsterCardDeck[i].GetComponent<MonsterCard>().MonsterNameOpen (MonsterName[i], LabelSize[i]);
			}
		}
	}
	
	/// <summary>
	/// Hides the balance marker while the pause panel is open; PausePopOff restores it, and the
	/// banner follows the panel.
	/// </summary>
	void PausePopOn () {
		GroupPointLine.SetActive (false);
		PausePop[0].SetActive (true);
		
		SocialScript.instance.ShowBanner ();
	}
	
	void PausePopOff () {
		GroupPointLine.SetActive (true);
		PausePop[0].SetActive (false);
		
		SocialScript.instance.HideBanner ();
	}
	
	public void GameOver () {
		// Reached from DisappearMonset when monster points hit zero, or 1.5 seconds after
		// StageClear. The result panel shows the raw total, not the multiplied record.
		GroupPointLine.SetActive (false);
		
		StageClearObj.SetActive (false);
		
		// The record is the total multiplied by (1 + monster points), and that is what the check
		// compares. Example: 10000 with 10 monster points is saved as 110000.
		// int arithmetic, so a large total times the monster points can overflow before the
		// conversion to long.
		highscore = totalscore + (totalscore * (int)MonsterGroupPoint);
		if (highscore > PlayerPrefs.GetInt ("Easy_HighScore", 0)) {
			// The combined record adds the new Easy record to the stored Normal and Hard records.
			// It is reported only when the Easy record improves.
			int HardHigh = PlayerPrefs.GetInt ("Hard_HighScore", 0);
			int NormalHigh = PlayerPrefs.GetInt ("Normal_HighScore", 0);
			
			PlayerPrefs.SetInt("Easy_HighScore", highscore);
			
			int TotalHigh = (HardHigh + NormalHigh + highscore);
			
			SocialScript.instance.Easy_HighScoreCheck (highscore);
			SocialScript.instance.Total_HighScoreCheck(TotalHigh);
		}
		
		GameResult[0].SetActive (true);
		GameResult[1].GetComponent<UILabel>().text = totalscore.ToString () + "Point";
		GameResult[2].GetComponent<UILabel>().text = SummonMonsterCount.ToString () + "Monster";
		
		SocialScript.instance.ShowBanner ();
	}
	
	void StageClear () {
		// Adds one to the Normal counter and schedules GameOver by its name as a string, so
		// renaming GameOver would silently stop this call.
		SocialScript.instance.StageClear_Achievement (0);
		
		GroupPointLine.SetActive (false);
		StageClearObj.SetActive (true);
		PlayerPrefs.SetInt ("Normal", PlayerPrefs.GetInt ("Normal", 0) + 1);
		
		Invoke ("GameOver", 1.5f);
	}
	
	public void GoToMain () {
		

		SocialScript.instance.HideBanner ();

		Destroy(GameObject.Find("SocialNetwork"));

		Application.LoadLevel("Main");
	}
	
	public void GoToGameSelectMenu () {
		Application.LoadLevel ("Main_GameSelect");
	}
	
	public void ResetGame () {
		// Reloading the scene runs Start again, which restores the balance, the level and the
		// summon count.
		totalscore = 0;
		
		SocialScript.instance.HideBanner ();
		
		Application.LoadLevel ("MonsterSummons_Easy");
	}
	
	void OnDestroy() {
	}
	
	/// <summary>
	/// point is the tier, 1 to 5, and CardNum is the card index. CardNum indexes MonsterName,
	/// MonsterProfile, MonsterCardDeck and LabelSize, so it must fit each of them. point indexes
	/// ScoreText as point - 1, so a value outside 1 to 5 throws there.
	/// </summary>
	public void SummonMonster (int point, int CardNum) {
		
		SocialScript.instance.ShowBanner_Down ();
		
		if (CardNum == 65 || CardNum == 68 || CardNum == 75) {
			SocialScript.instance.LegendMonsterAchievement ();
		}

		if (CardNum == 7 || CardNum == 16 || CardNum == 54 || CardNum == 56 || CardNum == 76 ) {
			SocialScript.instance.FantasyMonsterAchievement ();
		}

		if (CardNum == 3 || CardNum == 12 || CardNum == 23 || CardNum == 31 || CardNum == 35 
		    || CardNum == 48 || CardNum == 62 || CardNum == 63 || CardNum == 64 || CardNum == 70 || CardNum == 71 || CardNum == 72 || CardNum == 73) {
			SocialScript.instance.UndeadMonsterAchievement ();
		}
		
		if (!isTutorial) {
			New_RouletteManager.instance.HoldCancel ();
			SocialScript.instance.SummonAchievement ();
		} else {
			Tutorial_RoluettManager.instance.HoldCancel ();
			TutorialManager.instance.Step2_1 ();
		}
		
		ScoreText [point - 1].SetActive (true);
		
		// Whether the card is new is read from the key that marks it unlocked, the monster's name,
		// which Start also reads.
		if (PlayerPrefs.GetInt (MonsterName [CardNum], 0) == 0) {
			PlayerPrefs.SetInt (MonsterName [CardNum], 1);
			
			PopUp [0].SetActive (true);
			PopUp [1].renderer.material.SetTexture ("_MainTex", MonsterProfile [CardNum]);
			
			PopUpStr = MonsterName [CardNum];
			
			MonsterCardDeck [CardNum].GetComponent<MonsterCard> ().MonsterNameOpen (PopUpStr, LabelSize [CardNum]);
			
			// Tiers 4 and 5 play the effect at the card's position in HighLevelMonster; card 36,
			// for example, plays Effect[2]. A tier 4 or 5 card missing from that list plays no
			// effect.
			if (point > 3) {
				for (int i = 0; i < HighLevelMonster.Length; i++) {
					if (CardNum == HighLevelMonster [i]) {
						Instantiate (Effect [i], Effect [i].transform.position, Quaternion.identity);
					}
				}
			}
			else {
				Instantiate (Effect [12], Effect [12].transform.position, Quaternion.identity);
			}
			
			SoundManager.instance.SoundPlay (6);
		}

		else {
			// A card that is already unlocked gets the second popup pair and no deck update, with
			// the same rules for effect and sound.
			PopUp [2].SetActive (true);
			
			PopUp[3].renderer.material.SetTexture ("_MainTex", MonsterProfile [CardNum]);
			
			if (point > 3) {
				for (int i = 0; i < HighLevelMonster.Length; i++) {
					if (CardNum == HighLevelMonster [i]) {
						Instantiate (Effect [i], Effect [i].transform.position, Quaternion.identity);
					}
				}
			}
			else {
				Instantiate (Effect [12], Effect [12].transform.position, Quaternion.identity);
			}
			
			SoundManager.instance.SoundPlay (6);
		}
		
		// Tiers 1 to 5 add 500, 750, 1150, 1650 and 3000; any other value adds nothing.
		if (point == 1) {
			totalscore += 500;
		} else if (point == 2) {
			totalscore += 750;
		} else if (point == 3) {
			totalscore += 1150;
		} else if (point == 4) {
			totalscore += 1650;
		} else if (point == 5) {
			totalscore += 3000;
		}
		
		SummonMonsterCount++;
		ScoreLabel.text = totalscore.ToString ();
		SummonCntText.text = SummonMonsterCount.ToString () + "/ 25";
		
		// If monster points already exceed the current total, for example after the a key below,
		// the balance, the bars and both labels are left as they are.
		if (MonsterGroupPoint <= TotalPoint [PointLevel]) {
			// BonusPointNum[0] is 0, so the first summon always levels up: level 1 adds
			// AlphaPoint[1] = 0, which leaves 10 of 20. On a level-up only the new level's
			// AlphaPoint is added, not the summon's own point.
			if (SummonMonsterCount >= BonusPointNum [PointLevel]) {
				print ("Level Up");
				
				// PointLevel stops at 9, the last index, so the arrays are never read past their
				// end.
				if (PointLevel < TotalPoint.Length - 1) {
					PointLevel++;
				}
				
				MonsterGroupPoint += AlphaPoint [PointLevel];
				HumanGroupPoint = TotalPoint [PointLevel] - MonsterGroupPoint;
				
				
				
				if (HumanGroupPoint < 0) {
					HumanGroupPoint = 0;
				}
				
				if (MonsterGroupPoint > TotalPoint [PointLevel]) {
					MonsterGroupPoint = TotalPoint [PointLevel];
				}
				
				// The ratio sets both bars and the marker, at x = -0.07 + (ratio - 0.5). An even
				// 10 of 20 puts the marker at -0.07; 13 of 20 puts it at 0.08.
				float MonsterPoint = MonsterGroupPoint / TotalPoint [PointLevel];
				float HumanPoint = HumanGroupPoint / TotalPoint [PointLevel];
				
				GroupPointLine.transform.position = new Vector3 (-0.07f + (MonsterPoint - 0.5f), 0.9f, -0.2f);
				
				MonsterBar.fillAmount = MonsterPoint;
				HumanBar.fillAmount = HumanPoint;
			}
			else {
				// Otherwise the tier itself moves the balance: 10 of 20 plus a tier 3 summon gives
				// monsters 13 and humans 7. Any overflow is clamped to the total, with humans at
				// 0.
				MonsterGroupPoint += point;
				HumanGroupPoint = TotalPoint [PointLevel] - MonsterGroupPoint;
				
				
				if (MonsterGroupPoint > TotalPoint [PointLevel]) {
					MonsterGroupPoint = TotalPoint [PointLevel];
					HumanGroupPoint = 0;
				}
				
				float MonsterPoint = MonsterGroupPoint / TotalPoint [PointLevel];
				float HumanPoint = HumanGroupPoint / TotalPoint [PointLevel];
				
				GroupPointLine.transform.position = new Vector3 (-0.07f + (MonsterPoint - 0.5f), 0.9f, -0.2f);
				
				MonsterBar.fillAmount = MonsterPoint;
				HumanBar.fillAmount = HumanPoint;
			}
				
			MonsterL.text = HumanGroupPoint.ToString ();
			HumanL.text = MonsterGroupPoint.ToString ();
		}
	}
	
	/// <summary>
	/// The stage clears only here, and only when the count equals 25 exactly, so it follows the
	/// closing of the 25th summon's popup. StageClearObj is hidden first, and StageClear shows it
	/// again.
	/// </summary>
	public void PopUpQuit () {
		SocialScript.instance.HideBanner ();
		
		PopUp [0].SetActive (false);
		PopUp [2].SetActive (false);
		
		StageClearObj.SetActive (false);
		
		if (SummonMonsterCount == 25) {
			print ("StageClear");
			StageClear ();
		}
		
		for (int i = 0; i < 5; i++) {
			ScoreText [i].SetActive (false);
		}
		
		// The roulette is shuffled after every popup, through the tutorial roulette when
		// isTutorial is set.
		if (!isTutorial) {
			New_RouletteManager.instance.Mixed ();
		}
		else {
			Tutorial_RoluettManager.instance.Mixed ();
			TutorialManager.instance.Step2_2 ();
		}
		
		// Only the spawned instances tagged "Effect" are destroyed, not the Effect prefabs.
		GameObject[] SpawnedEffects = GameObject.FindGameObjectsWithTag ("Effect");
		
		foreach (GameObject obj in SpawnedEffects) {
			Destroy (obj);
		}
	}
	
	/// <summary>
	/// Takes one point from the monsters and recomputes them as total minus humans. With a total of
	/// 20 and 7 humans, humans become 8 and monsters 12. The game ends at exactly 0 monster points,
	/// and the method does nothing once monsters are at 0 or below.
	/// </summary>
	public void DisappearMonset () {
		if (MonsterGroupPoint > 0) {
			HumanGroupPoint++;
			
			MonsterGroupPoint = TotalPoint [PointLevel] - HumanGroupPoint;
			
			float MonsterPoint = MonsterGroupPoint / TotalPoint [PointLevel];
			float HumanPoint = HumanGroupPoint / TotalPoint [PointLevel];
			
			MonsterL.text = HumanGroupPoint.ToString ();
			HumanL.text = MonsterGroupPoint.ToString ();
			
			MonsterBar.fillAmount = MonsterPoint;
			HumanBar.fillAmount = HumanPoint;
			
			GroupPointLine.transform.position = new Vector3 (-0.07f + (MonsterPoint - 0.5f), 0.9f, -0.2f);
			
			if (MonsterGroupPoint == 0) {
				GameOver ();
			}
		}
	}
	
	void Update () {
		
		if (Input.GetKeyUp ("z")) {
			// The z key deletes every PlayerPrefs key, including card unlocks and every mode's
			// high score.
			PlayerPrefs.DeleteAll ();
		}
		
		else if (Input.GetKeyUp ("a")) {
			print ("dd");
			// The a key adds 5 monster points with no clamp. This can push them past the total,
			// and then SummonMonster no longer updates the balance.
			MonsterGroupPoint += 5;
			
			HumanGroupPoint = TotalPoint [PointLevel] - MonsterGroupPoint;
			
			float MonsterPoint = MonsterGroupPoint / TotalPoint [PointLevel];
			float HumanPoint = HumanGroupPoint / TotalPoint [PointLevel];
			
			GroupPointLine.transform.position = new Vector3 (-0.07f + (MonsterPoint - 0.5f), 0.9f, -0.2f);
			
			MonsterBar.fillAmount = MonsterPoint;
			HumanBar.fillAmount = HumanPoint;
			
		}
	}
}
