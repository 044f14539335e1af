/*
 * Runs one round of 50 summons, on the same balance rules as the 25-summon round. SummonMonster
 * takes a tier and a card index; it shows the popup and the effect, unlocks the card by its name
 * in PlayerPrefs, adds the score and shifts monster points against human points. PopUpQuit closes
 * the popup, shuffles the roulette again and, after the 50th summon, calls StageClear, which calls
 * GameOver 1.5 seconds later. DisappearMonset takes monster points away and ends the game when
 * they reach zero. GameOver saves the Normal record and reports it through SocialScript.
 */
using UnityEngine;
using System;

public class GameManager_Normal : MonoBehaviour {

	/// <summary>
	/// Start sets this from the scene, so it stays null until this object's Start has run.
	/// </summary>
	public static GameManager_Normal instance;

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
	/// Each array is read at PointLevel: TotalPoint is the span of the balance, AlphaPoint is the
	/// bonus on reaching the level, and BonusPointNum is the summon count for the next level. At
	/// level 4, for example, the span is 35 and level 5 comes at 30 summons.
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

	/// <summary>
	/// Each name is also the PlayerPrefs key that marks its card unlocked. CardNum indexes this
	/// array, so its order must match MonsterCardDeck, MonsterProfile and LabelSize.
	/// </summary>
	string[] MonsterName = new string[] {
		"Gargoyle", "Golem", "Ghoul", "Naga", "Ice Golem", "Gnome", "Gnoll", "Werewolf", "Dullahan",
		"Dwarf", "Fairy of earth", "Spirit of earth", "Lycanthrope", "Roc", "Lizardman",
		"Manticore", "Merman", "Mermaid", "Medusa", "Fairy of ice", "Spirit of ice", "Minotaur", "Mirra", "Mimic",
		"Banshee", "Vampire", "Bugbear", "Fairy of fire", "Spirit of fire", "Red", "Beholder", "Salamander", "Skeleton Mage",
		"Spector", "Slime", "Iron Golem", "Elf", "Ogre", "Orc", "Orc Mage", "Wight", "Giant",
		"Zombie", "Zombie Knight", "Fire Golem", "Skeleton", "Skeleton Archer", "Skeleton Warrior", "Fire of soul", "Human"};
	/// <summary>
	/// For tier 4 and 5 summons, a card's position here selects its Effect prefab; Effect[12]
	/// serves the lower tiers.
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
	/// One label scale for each entry in MonsterName, given to MonsterNameOpen together with the
	/// name.
	/// </summary>
	float[] LabelSize = new float[50] {0.9f, 0.75f, 0.75f, 0.75f, 1f, 0.75f, 0.75f, 0.9f, 0.9f,
	                                0.75f, 1.2f, 1.45f, 1.2f, 0.75f, 1.1f, 1.1f, 0.8f, 0.9f, 0.75f, 0.9f,
										1, 0.9f, 0.75f, 0.75f, 0.85f, 0.8f, 0.8f, 1, 1, 0.75f, 0.9f, 1.2f,
										1.4f, 0.75f, 0.75f, 1, 0.75f, 0.75f, 0.75f, 0.9f, 0.75f, 0.75f, 0.75f,
										1.4f, 1, 0.8f, 1.4f, 1.4f, 1, 0.75f};
	
	public GameObject[] PopUp = new GameObject[4];
	
	// Use this for initialization
	void Start () {
		// Starts at an even 10 against 10 on level 0. It opens the deck cards whose name key is 1,
		// reading MonsterName and LabelSize at each deck index.
		instance = FindObjectOfType(typeof(GameManager_Normal)) as GameManager_Normal;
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
	
	void PausePopOn () {
		// The banner is shown while paused, and the balance marker is hidden until PausePopOff.
		SocialScript.instance.ShowBanner ();
		
		GroupPointLine.SetActive (false);
		
		PausePop[0].SetActive (true);
	}
	
	void PausePopOff () {
		SocialScript.instance.HideBanner ();
		
		GroupPointLine.SetActive (true);
		
		PausePop[0].SetActive (false);
	}
	
	public void GameOver () {
		// Called when monsters run out or after StageClear. The panel shows the raw total and the
		// summon count, while the stored record uses the multiplied score.
		GroupPointLine.SetActive (false);
		
		StageClearObj.SetActive (false);
		
		// The record is the raw total multiplied by (1 + monster points), and the check compares
		// that. Example: 8000 with 20 monster points stores 168000.
		highscore = totalscore + (totalscore * (int)MonsterGroupPoint);
		if (highscore > PlayerPrefs.GetInt ("Normal_HighScore", 0)) {
			// The combined record sums the stored Hard and Easy records with the new Normal
			// record, and is only sent when the Normal record improves.
			int HardHigh = PlayerPrefs.GetInt ("Hard_HighScore", 0);
			int EasyHigh = PlayerPrefs.GetInt ("Easy_HighScore", 0);
			
			PlayerPrefs.SetInt("Normal_HighScore", highscore);
			
			int TotalHigh = (HardHigh + EasyHigh + highscore);
			
			SocialScript.instance.Normal_HighScoreCheck (highscore);
			SocialScript.instance.Total_HighScoreCheck(TotalHigh);
		}
		
		GameResult[0].SetActive (true);
		GameResult[1].GetComponent<UILabel>().text = totalscore.ToString () + "Point";
		GameResult[2].GetComponent<UILabel>().text = SummonMonsterCount.ToString () + "Monster";
		
		SocialScript.instance.ShowBanner ();
	}
	
	void StageClear () {
		// Adds one to the Hard counter and calls GameOver by name 1.5 seconds later, so the method
		// name must stay in step with this string.
		SocialScript.instance.StageClear_Achievement (1);
		
		GroupPointLine.SetActive (false);
		StageClearObj.SetActive (true);
		PlayerPrefs.SetInt ("Hard", PlayerPrefs.GetInt ("Hard", 0) + 1);
		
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
		// Loading the scene again runs Start, which resets the balance, the level and the count;
		// the score is cleared here.
		totalscore = 0;
		
		SocialScript.instance.HideBanner ();
		
		Application.LoadLevel ("MonsterSummons_Normal");
	}
	
	/// <summary>
	/// Tier point must be 1 to 5, because ScoreText is read at point - 1. CardNum must fit
	/// MonsterName, MonsterProfile, MonsterCardDeck and LabelSize.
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
		}
		else {
			Tutorial_RoluettManager.instance.HoldCancel ();
			TutorialManager.instance.Step2_1 ();
		}
		
		ScoreText [point - 1].SetActive (true);
		
		// The new-card check reads the key that the unlock below writes, the monster's name.
		if (PlayerPrefs.GetInt (MonsterName [CardNum], 0) == 0) {
			PlayerPrefs.SetInt (MonsterName [CardNum], 1);
			
			PopUp [0].SetActive (true);
			PopUp [1].renderer.material.SetTexture ("_MainTex", MonsterProfile [CardNum]);
			
			PopUpStr = MonsterName [CardNum];
			
			MonsterCardDeck [CardNum].GetComponent<MonsterCard> ().MonsterNameOpen (PopUpStr, LabelSize [CardNum]);
			
			// A tier 4 or 5 card plays the effect at its position in HighLevelMonster; card 65, at
			// position 8, plays Effect[8]. Such a card missing from the list plays nothing.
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
			// A repeat card uses the second popup and its texture, and leaves the deck label
			// untouched.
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
		
		// Tier scores: 500, 750, 1150, 1650 and 3000 for tiers 1 to 5; other values add nothing.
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
		SummonCntText.text = SummonMonsterCount.ToString () + "/ 50";
		
		// No balance change and no label refresh happen while monster points are above the current
		// total.
		if (MonsterGroupPoint <= TotalPoint [PointLevel]) {
			// Levels come at 1, 5, 10, 20, 30 and 40 summons. At 20 summons, level 4 adds 7
			// monster points and widens the total to 35; the summon's own point is not added.
			if (SummonMonsterCount >= BonusPointNum [PointLevel]) {
				print ("Level Up");
				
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
				
				// Ratio and marker: 17 of 25 gives 0.68, so the marker sits at -0.07 + 0.18 =
				// 0.11.
				float MonsterPoint = MonsterGroupPoint / TotalPoint [PointLevel];
				float HumanPoint = HumanGroupPoint / TotalPoint [PointLevel];
				
				GroupPointLine.transform.position = new Vector3 (-0.07f + (MonsterPoint - 0.5f), 0.9f, -0.2f);
				
				MonsterBar.fillAmount = MonsterPoint;
				HumanBar.fillAmount = HumanPoint;
			}
			else {
				// Without a level-up the tier moves the balance. 12 of 20 plus tier 5 gives 17 and
				// 3. 18 of 20 plus tier 4 gives 22, which is clamped to 20 with humans at 0.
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
	/// The clear is checked here, on an exact count of 50, so it comes after the last popup closes.
	/// StageClearObj is hidden first, and StageClear shows it again.
	/// </summary>
	public void PopUpQuit () {
		SocialScript.instance.HideBanner ();
		
		PopUp [0].SetActive (false);
		PopUp [2].SetActive (false);
		
		StageClearObj.SetActive (false);
		
		if (SummonMonsterCount == 50) {
			print ("StageClear");
			StageClear ();
		}
		
		for (int i = 0; i < 5; i++) {
			ScoreText [i].SetActive (false);
		}
		
		// The roulette shuffles after each popup; in tutorial mode the tutorial roulette shuffles
		// and the tutorial moves to its next step.
		if (!isTutorial) {
			New_RouletteManager.instance.Mixed ();
		}
		else {
			Tutorial_RoluettManager.instance.Mixed ();
			TutorialManager.instance.Step2_2 ();
		}
		
		// Every object tagged Effect is removed, which takes away what SummonMonster spawned while
		// the prefab references stay.
		GameObject[] SpawnedEffects = GameObject.FindGameObjectsWithTag ("Effect");
		
		foreach (GameObject obj in SpawnedEffects) {
			Destroy (obj);
		}
	}
	
	/// <summary>
	/// One point passes to the humans, and monsters become total minus humans: with a total of 35
	/// and 20 humans, that makes 21 humans and 14 monsters. GameOver runs when monsters reach
	/// exactly 0.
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
		
		// The z key wipes all PlayerPrefs, which removes unlocks and every mode's records.
		if (Input.GetKeyUp ("z")) {
			PlayerPrefs.DeleteAll ();
		}
		
		else if (Input.GetKeyUp ("a")) {
			// The a key adds 5 monster points with no clamp, which can leave them above the total.
			MonsterGroupPoint += 5;
			
			HumanGroupPoint = TotalPoint [PointLevel] - MonsterGroupPoint;
			
			float MonsterPoint = MonsterGroupPoint / TotalPoint [PointLevel];
			float HumanPoint = HumanGroupPoint / TotalPoint [PointLevel];
			
			GroupPointLine.transform.position = new Vector3 (-0.07f + (MonsterPoint - 0.5f), 0.9f, -0.2f);
			
			MonsterBar.fillAmount = MonsterPoint;
			HumanBar.fillAmount = HumanPoint;
			
		}
		else if (Input.GetKeyUp("x")) {
			// The x key adds 4 to the count, which the level thresholds and PopUpQuit's test for
			// 50 both read.
			SummonMonsterCount += 4;
		}

	}
}
