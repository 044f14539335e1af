using UnityEngine;

public class GameManager : MonoBehaviour
{

	public static GameManager instance;


	/// <summary>
	/// Indexed by PointLevel, which stops at 9, so all three point tables must stay ten entries
	/// long. TotalPoint[PointLevel] is the full width of the monster/human gauge at that level.
	/// </summary>
	float[] TotalPoint = {20, 20, 25, 30, 35, 40, 45, 50, 55, 60};		/// 토탈 포인트 게이지 배열
	/// <summary>
	/// Added to MonsterGroupPoint right after PointLevel is raised, so AlphaPoint[n] is the bonus
	/// for reaching level n and entry 0 is never used.
	/// </summary>
	float[] AlphaPoint = {0 , 0, 5, 7, 7, 10, 10, 15, 15, 20};		/// 몬스터 포인트 게이지 배열
	/// <summary>
	/// Summon counts that trigger a level up; the check reads the entry for the current level, e.g.
	/// at level 2 the tenth summon levels up.
	/// </summary>
	int[] BonusPointNum = {0, 5, 10 , 20, 30 , 40, 50, 60, 70,80};				/// 인간 포인트 배열
	int highscore;	
	int totalscore;

	public UILabel SummonCntText;					
	public UILabel HumanL;						/// 인간진영 포인트
	public UILabel MonsterL;					/// 몬스터 진영 포인트
	public UILabel ScoreLabel;					/// 누적 스코어
	
	public UISprite MonsterBar;					/// 모스터 분배 바
	public UISprite HumanBar;					/// 인간 분배 바

	public int SummonMonsterCount;				


	int SummonCnt1;								/// 1단계 마지막 숫자
	int SummonCnt2;								/// 몬스터 개체 수

	public float MonsterGroupPoint;				/// 몬스터 그룹 포인트
	public float HumanGroupPoint;				/// 인간 그룹 포인트
	public int PointLevel;						/// 포인트 레벨

	public Camera UICam;						/// UI캠

	string PopUpStr;							/// 카드 이름을 개방하기 위해 만든 스트링

	public GameObject[] GameResult;				/// 게임 결과 팝업

	public bool isTutorial;						/// 튜토리얼 인지 판단하는 변수

	public GameObject[] PausePop;				/// 게임 중지 팝업

	public GameObject StageClearObj;			/// 스테이지 클리어 팝업

	public GameObject GroupPointLine;			/// 포인트 분배 기준 라인

	public GameObject[] MonsterCardDeck = new GameObject[77];	/// 몬스터 도감
	
	/// <summary>
	/// Indexed by card number and also used as the PlayerPrefs key that marks a card as collected,
	/// so renaming an entry loses that card's saved state.
	/// </summary>
	string[] MonsterName = {"Gargoyle", "Ghast", "Golem", "Ghoul", "Griffon", "Naga", "Ice Golem", "Gnome",								/// 몬스터 이름
		"Gnoll", "Werewolf", "Dark elf", "Demon", "Death Knight", "Doppelganger", "Dullahan", "Drake", "Dwarf", "Fairy of earth", 
		"Spirit of earth", "Lycanthrope", "Wraith", "Roc", "Lizardman", "Lich", "Manticore", "Merman", "Mermaid", "Medusa", 
		"Fairy of ice", "Spirit of ice", "Minotaur", "Mirra", "Mimic", "Basilisk", "Valkyrie", "Banshee", "Vampire", "Bugbear", 
		"Behimoth", "Bone dragon", "Fairy of fire", "Spirit of fire","Red", "Beholder", "Salamander", "Cyclops", "Succubus", "Succubus Queen",
		"Skeleton Mage", "Spector", "Slime", "Iron Golem", "Ettin", "Ent", "Elf", "Ogre", "Orc", "Orc Mage", "Wight", "Ifrit", "Giant",
		"Giant Slime", "Zombie", "Zombie Knight", "Zombie Road", "Kraken", "Chimaira", "Fire Golem", "Phoenix", "Harpy", "Skeleton",
		"Skeleton Archer", "Skeleton King", "Skeleton warrior", "Fire of soul", "Dragon of Flame", "Human"};//76

	/// <summary>
	/// Position i here selects Effect[i], so this array and Effect must keep the same order;
	/// Effect[12] is the shared effect for ordinary cards.
	/// </summary>
	int[] HighLevelMonster = {12,13, 36, 38, 39, 47, 59, 64, 65, 66, 68, 75};

	public GameObject[] Effect = new GameObject[13];		/// 몬스터 소환시 이팩트

	public Texture[] MonsterProfile = new Texture[77];		/// 몬스터 얼굴 텍스쳐

	public GameObject[] ScoreText = new GameObject[5];		/// 몬스터 포인트 표현 텍스쳐

	/// <summary>
	/// One label scale per card number, read alongside MonsterName with the same index.
	/// </summary>
	float[] LabelSize = new float[]{0.9f, 0.75f, 0.75f, 0.75f, 0.75f, 0.75f, 1, 0.75f, 0.75f,
		0.9f, 0.75f, 0.75f, 1.2f, 1.45f, 0.9f, 0.75f, 0.75f, 1.2f, 1.45f, 1.2f, 
		0.75f, 0.8f, 1.1f, 0.75f, 1.1f, 0.8f, 0.9f, 0.75f, 0.9f, 1, 0.9f, 0.75f,
		0.75f, 0.8f, 0.75f, 0.85f, 0.8f, 0.8f, 0.9f, 1.2f, 1, 1, 0.75f, 0.9f, 1.2f, 0.75f,
		0.9f, 1.75f ,1.4f, 0.75f, 0.75f, 1, 0.75f, 0.75f, 0.75f, 0.75f, 0.75f, 0.9f, 0.75f
		, 0.75f, 0.75f, 1, 0.75f, 1.4f, 1.2f, 0.75f, 0.8f, 1, 0.8f, 0.75f, 0.8f, 1.4f, 1.4f, 
		1.75f, 1, 1.7f, 0.75f};										/// Label사이즈 배열

	public GameObject[] PopUp = new GameObject[4];				/// 카드 뽑기 팝업창
	
	void Start ()
	{
		instance = FindObjectOfType(typeof (GameManager)) as GameManager;
		SummonMonsterCount = 0;		/// 몬스터 도감 몬스터 소환 카운트를 0으로 초기화
		MonsterGroupPoint = 10;		/// 몬스터 그룹 포인트를 10으로 초기화
		HumanGroupPoint = 10;		/// 인간그룹 포인트를 초기화
		PointLevel = 0;				/// 포인트 레벨을 0레벨로 초기화
		SummonCnt1 = 0;				/// 몬스터 소환 카운트를 0으로 초기화
		SummonCnt2 = 1;				/// 몬스터 소환 
		HumanL.text = HumanGroupPoint.ToString();	/// 인간그룹 포인트를 라벨에 표시
		MonsterL.text = MonsterGroupPoint.ToString();	/// 몬스터 그룹 포인트를 라벨에 표시

		// 이전에 소환했던 몬스터 카드를 도감에 불러오기 위한 코드
		for(int i = 0 ; i < MonsterCardDeck.Length ; i++)
		{
			// A stored value of 1 under the monster's name means the card was collected in an
			// earlier session; the loop bound is MonsterCardDeck.Length, so MonsterName and
			// LabelSize must be at least that long.
			if(PlayerPrefs.GetInt(MonsterName[i] , 0) == 1)
			{
				try
				{
					MonsterCardDeck[i].GetComponent<MonsterCard>().MonsterNameOpen(MonsterName[i] , LabelSize[i]);
				}
				
				catch (System.Exception)
				{
				
				}
			}
		}
	}
	
	void PausePopOn()		
	{
		SocialScript.instance.ShowBanner();
		GroupPointLine.SetActive (false);
		PausePop [0].SetActive (true);
	}

	void PausePopOff()
	{
		SocialScript.instance.HideBanner();
		GroupPointLine.SetActive (true);
		PausePop [0].SetActive (false);
	}

	public void GameOver()
	{
		GroupPointLine.SetActive (false);
		StageClearObj.SetActive (false);

		// The score is scaled by the monster gauge, e.g. totalscore 5000 with MonsterGroupPoint 12
		// gives 5000 + 5000*12*3 = 185000, and the scaled score is compared with the saved one.
		highscore = totalscore + (totalscore * (int)MonsterGroupPoint *3);		/// 유저가 달성한 최고 점수 계산
		
		// Only the Hard key is compared; the Easy and Normal keys are read only to form the
		// combined total sent to the leaderboard.
		if (highscore > PlayerPrefs.GetInt("Hard_HighScore", 0)) 
		{
			int EasyHigh = PlayerPrefs.GetInt("Easy_HighScore" ,0);
			int NormalHigh = PlayerPrefs.GetInt("Normal_HighScore" ,0);
			
			PlayerPrefs.SetInt("Hard_HighScore", highscore);	/// 하이스코어면 저장
			int TotalHigh = EasyHigh + NormalHigh + highscore;

			SocialScript.instance.Hard_HighScoreCheck(highscore);
			SocialScript.instance.Total_HighScoreCheck(TotalHigh);
		}
		GameResult [0].SetActive (true);
		GameResult [1].GetComponent<UILabel> ().text = totalscore.ToString()+ "Point";
		GameResult [2].GetComponent<UILabel> ().text =  SummonMonsterCount.ToString()+ "Monster";

		SocialScript.instance.ShowBanner ();
	}
	void StageClear ()		/// 스테이지 클리어
	{
		SocialScript.instance.StageClear_Achievement (2);
		GroupPointLine.SetActive (false);
		StageClearObj.SetActive (true);
		// The clear popup stays visible for 1.5 seconds before GameOver hides it and shows the
		// result.
		Invoke ("GameOver", 1.5f);
	}


	public void GoToMain()
	{
		SocialScript.instance.HideBanner();
		// The social object is removed before Main loads.
		Destroy(GameObject.Find("SocialNetwork"));
		Application.LoadLevel("Main");
	}

	public void GoToGameSelectMenu()
	{
		Application.LoadLevel("Main_GameSelect");
	}
	
	public void ResetGame()
	{
		totalscore = 0;
		SocialScript.instance.HideBanner();
		Application.LoadLevel("MonsterSummons_Hard");	/// 게임 재시작
	}
	
	/// <summary>
	/// point is the card's rarity, 1 to 5, and selects ScoreText[point - 1] and the score bonus;
	/// CardNum indexes MonsterName, MonsterProfile, MonsterCardDeck and LabelSize.
	/// </summary>
	public void  SummonMonster(int point , int CardNum)			/// 카드 소환시
	{
		SocialScript.instance.ShowBanner_Down();

		if(CardNum == 65 || CardNum == 68 || CardNum == 75)			/// 레전드 몬스터 카드 카운트
		{
			SocialScript.instance.LegendMonsterAchievement();
		}

		if(CardNum == 7 || CardNum == 16 || CardNum == 54 || CardNum == 56 || CardNum == 76)			/// 판타지 몬스터 카드 카운트
		{
			SocialScript.instance.FantasyMonsterAchievement();
		}

		if(CardNum == 3 || CardNum == 12 || CardNum == 23 || CardNum == 31 || CardNum == 35 || CardNum == 48 || CardNum == 62 || 
			CardNum == 63 || CardNum == 64 || CardNum == 70 || CardNum == 71 || CardNum == 72 || CardNum == 73 )			/// 언데드 몬스터 카드 카운트
		{
			SocialScript.instance.UndeadMonsterAchievement();
		}


		if(!isTutorial)
		{
			   
			// The roulette hold is released before the popup opens so the next spin can start.
			New_RouletteManager.instance.HoldCancel();		/// 다음 룰렛 실행을 위한  HoldCancel
			SocialScript.instance.SummonAchievement();

		}
		else
		{
			Tutorial_RoluettManager.instance.HoldCancel();
			TutorialManager.instance.Step1_1 ();
		}

		ScoreText [point - 1].SetActive (true);	/// 포인트 이팩트
		
		// A zero under the monster's name means a first summon: it is saved as collected, shown in
		// the deck and gets the new-card popup; a repeat summon only gets the second popup.
		if (PlayerPrefs.GetInt (MonsterName[CardNum], 0) == 0) 	/// 도감에 같은 몬스터가 없으면
		{
			PlayerPrefs.SetInt (MonsterName[CardNum], 1);
			PopUp [0].SetActive (true);		/// 카드뽑기 팝업창 오픈
			PopUp [1].renderer.material.SetTexture("_MainTex", MonsterProfile[CardNum]);
			PopUpStr = MonsterName[CardNum];

			/// 도감에 몬스터 카드 이미지랑 몬스터 이름 띄우기
			MonsterCardDeck[CardNum].GetComponent<MonsterCard>().MonsterNameOpen(PopUpStr, LabelSize[CardNum]);


			// Rarity 4 and 5 cards play only the effect matching their index in HighLevelMonster;
			// a high-rarity card not in that list plays no effect.
			if(point > 3)
			{
				for(int i = 0 ; i < HighLevelMonster.Length ; i++)
				{
					if(CardNum == HighLevelMonster[i])			///몬스터 레어도에 따라 이팩트 생성
					{
						Instantiate(Effect[i] , Effect[i].transform.position , Quaternion.identity);
					}
				}
			}
			else
			{
				Instantiate(Effect[12] , Effect[12].transform.position , Quaternion.identity);
			}
			SoundManager.instance.SoundPlay(6);

		}
		
		else
		{
			PopUp [2].SetActive (true);
			PopUp [3].renderer.material.SetTexture("_MainTex", MonsterProfile[CardNum]);

			///몬스터 레어도에 따라 이팩트 생성
			if(point > 3)
			{
				for(int i = 0 ; i < HighLevelMonster.Length ; i++)
				{
					if(CardNum == HighLevelMonster[i])
					{
						Instantiate(Effect[i] , Effect[i].transform.position , Quaternion.identity);
					}
				}
			}
			else
			{
				Instantiate(Effect[12] , Effect[12].transform.position , Quaternion.identity);
			}
			
			SoundManager.instance.SoundPlay(6);

		}
		
		/// 레어도에 따라 점수 가감하기
		if (point == 1)
		{
			totalscore += 500;
		}
		else if (point == 2)
		{
			totalscore += 750;
		}
		else if (point == 3)
		{
			totalscore += 1150;
		}
		else if (point == 4)
		{
			totalscore += 1650;
		}
		else if (point == 5)
		{
			totalscore += 3000;
		}

		/// 누적 점수 갱신하기
		SummonMonsterCount ++;
		ScoreLabel.text = totalscore.ToString ();
		// The count goes up on every summon, repeats included, and PopUpQuit compares it with 77
		// to trigger the stage clear.
		SummonCntText.text =  SummonMonsterCount.ToString () + "/ 77";

		/// 포인트 게이지 갱신하기
		if (MonsterGroupPoint <= TotalPoint [PointLevel])
		{
			// On a level up the rarity points are not added; the level bonus from AlphaPoint is
			// added instead. At the last level PointLevel stays at 9 and AlphaPoint[9] is added
			// again on each pass.
			if(SummonMonsterCount >= BonusPointNum[PointLevel])
			{
				print ("Level Up");
				
				if(PointLevel < TotalPoint.Length -1 )
				{
					PointLevel ++;
				}
				
				MonsterGroupPoint += AlphaPoint [PointLevel];
				// The human side takes whatever the new total leaves, e.g. level 3 with monster 27
				// gives human 30 - 27 = 3.
				HumanGroupPoint = TotalPoint[PointLevel] -  MonsterGroupPoint; 
				
				if(HumanGroupPoint < 0)
				{
					HumanGroupPoint = 0;
				}
				if(MonsterGroupPoint > TotalPoint[PointLevel])
				{
					MonsterGroupPoint = TotalPoint[PointLevel];
				}
				
				float MonsterPoint =  MonsterGroupPoint/TotalPoint[PointLevel];
				float HumanPoint = HumanGroupPoint/TotalPoint[PointLevel];
				// The divider line moves with the monster share: a share of 0.5 puts it at x =
				// -0.07, and each full share moves it one unit.
				GroupPointLine.transform.position = new Vector3 (-0.07f + (MonsterPoint -0.5f), 0.9f, -0.2f);
				MonsterBar.fillAmount = MonsterPoint;
				HumanBar.fillAmount = HumanPoint;
			}

			else
			{
				MonsterGroupPoint += point;
				HumanGroupPoint = TotalPoint[PointLevel] -  MonsterGroupPoint;
				
				if(MonsterGroupPoint > TotalPoint[PointLevel])
				{
					MonsterGroupPoint = TotalPoint[PointLevel];
					HumanGroupPoint = 0;
				}
				
				float MonsterPoint =  MonsterGroupPoint/TotalPoint[PointLevel];
				float HumanPoint = HumanGroupPoint/TotalPoint[PointLevel];
				GroupPointLine.transform.position = new Vector3 (-0.07f + (MonsterPoint -0.5f), 0.9f, -0.2f);

				MonsterBar.fillAmount = MonsterPoint;
				HumanBar.fillAmount = HumanPoint;
			}
			// MonsterL is given the human value and HumanL the monster value; DisappearMonset
			// writes the labels the same way, while Start writes each label with its own side.
			MonsterL.text = HumanGroupPoint.ToString();
			HumanL.text = MonsterGroupPoint.ToString();
		}
	}

	public void PopUpQuit()			///카드 뽑기 팝업 닫기
	{
		SocialScript.instance.HideBanner();
		PopUp [0].SetActive (false);
		PopUp [2].SetActive (false);
		StageClearObj.SetActive (false);


		/// 몬스터 카드를 모두 소환했으면 스테이지 클리어
		if (SummonMonsterCount >= 77)
		{
			print ("StageClear");
			StageClear();
		}
		
		/// 몬스터 카드 포인트 이팩트 제거
		for (int i = 0; i < 5; ++i)
		{
			ScoreText [i].SetActive (false);
		}

		if(!isTutorial)
		{   
			/// 룰렛 다시 섞기
			New_RouletteManager.instance.Mixed ();
		}
		
		else
		{
			TutorialManager.instance.Step1_1 ();
		}

		/// 룰렛 결과값 판단에 사용하는 게임 오브젝트 이팩트 제거
		GameObject [] SpawnedEffects = GameObject.FindGameObjectsWithTag ("Effect");
		
		foreach(GameObject Ob in SpawnedEffects)
		{
			Destroy (Ob);
		}
	}

	public void DisappearMonset()
	{
		if(MonsterGroupPoint > 0)
		{
			HumanGroupPoint ++ ;

			// The monster side is recalculated from the current total, so it drops by one for each
			// point the human side gains, e.g. total 25 and human 16 gives monster 9. The game
			// ends only when the value is exactly 0.
			MonsterGroupPoint = TotalPoint[PointLevel] -  HumanGroupPoint;

			float MonsterPoint =  MonsterGroupPoint/TotalPoint[PointLevel];
			float HumanPoint = HumanGroupPoint/TotalPoint[PointLevel];

			MonsterL.text = HumanGroupPoint.ToString();
			HumanL.text = MonsterGroupPoint.ToString();
			MonsterBar.fillAmount = MonsterPoint;
			HumanBar.fillAmount = HumanPoint;

			GroupPointLine.transform.position = new Vector3 (-0.07f + (MonsterPoint -0.5f), 0.9f, -0.2f);
			if(MonsterGroupPoint == 0)
			{
				GameOver();
			}
		}
	}

	void Update ()
	{
		// Z wipes every PlayerPrefs key, which includes collected cards and all saved high scores.
		if(Input.GetKeyUp("z")				/// 게임 데이터 초기화
		   )
		{
			PlayerPrefs.DeleteAll();
		}
		else if(Input.GetKeyUp("a"))			/// 몬스터 카드 지속소환으로 게임 승리하기
		{
			SummonMonsterCount += 4; 
			print ("SummonMonsterCount :" + SummonMonsterCount);
		}
	}
}
