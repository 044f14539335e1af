using UnityEngine;
using System.Collections.Generic;

public class CardManager : MonoBehaviour
{
	public static CardManager instance;

	public Camera Cam;					/// 카메라 게임오브젝트

	public bool isTutorials;			/// 튜토리얼 체크변수
	public bool Easy, Normal, Hard;		/// 난이도 체크변수
	public int[] RouletteNumber = new int[7];	/// 룰렛 결과값

	public GameObject[] MonsterCard = new GameObject[77];		/// 몬스터 카드 게임오브젝트

	bool[] Exhausted = new bool[77];							/// 소환한 몬스터 카드 체크

	/// <summary>
	/// These lists are filled in Start in MonsterCard order, so card index i refers to the same
	/// card in every list and in Exhausted and PriorityScore.
	/// </summary>
	List<int[]> SummonElement = new List<int[]>();				/// 몬스터 카드 소환 조건 리스트
	List<int> MonsterCardNumber = new List<int>();				/// 몬스터 카드 순서대로 번호 저장
	List<int> MonsterRarePoint = new List<int>();				/// 몬스터 카드 희귀도에 따라 점수 적용
	List<int> MonsterMatchingType = new List<int>();			/// 몬스터 소환 조건을 충족하는 타입
	int[] PriorityScore = new int[77];							/// 룰켓 배열중 몬스터 카드 소환조건에 맞는 숫자 저장 

	/// <summary>
	/// Starting positions act as slots: after each match the cards are placed into them in sorted
	/// order.
	/// </summary>
	List<Vector3> CardPosition = new List<Vector3>();			/// 몬스터 카드의 벡터값 저장

	public List<int> CompleteCardDeck = new List<int>();		/// 몬스터 카드가 소환 조건을 만족했을때 저장하는 리스트
	public List<int> SpoilCardDeck = new List<int>();			/// 몬스터 카드가 소환 조건을 만족하지 못했을 때 저장하는 리스트
	public List<int> ExhaustedCardDeck = new List<int>();		/// 몬스터 카드 중 유저가 소환한 몬스터 카드 리스트


	int[] pass = new int[7];		/// 배열을 이용해 룰렛의 값으로 몬스터 소환 조건을 비교할 때 임시로 사용하는 배열

	void Start () 
	{
		instance = FindObjectOfType(typeof (CardManager)) as CardManager;
		for(int i = 0 ; i < this.MonsterCard.Length ; ++i)
		{
			SummonElement.Add (this.MonsterCard[i].GetComponent<MonsterCard>().NeedNumber);			/// 몬스터 카드 소환 조건을 리스트에 저장
			MonsterCardNumber.Add(this.MonsterCard[i].GetComponent<MonsterCard>().CardNumber);		/// 몬스터 카드에 부여된 순서 번호를 리스트에 저장
			MonsterRarePoint.Add (this.MonsterCard[i].GetComponent<MonsterCard>().RarePoint);		/// 몬스터 카드의 희귀도를 리스트에 저장
			MonsterMatchingType.Add (this.MonsterCard[i].GetComponent<MonsterCard>().MatchingType);	/// 몬스터 카드의 소환 조건 타입을 리스트에 저장
			CardPosition.Add (this.MonsterCard[i].transform.position);								/// 몬스터 카드의 배치 벡터값을 리스트에 저장
		}
	}	

	public void GetRouletteNumber()		/// 룰렛에 표시된 값 불러오기
	{
		for(int i = 0 ; i < 7 ; ++i)	/// 룰렛과 몬스터 카드 소환 조건간에 불일치로 생기는 문제 수정하기
		{
			if(!isTutorials)
			{
				// The scene object "UI Root" is looked up once for each of the seven numbers.
				RouletteNumber[i] = GameObject.Find("UI Root").GetComponent<New_RouletteManager>().Number[i];
			}
			else
			{
				RouletteNumber[i] = GameObject.Find("UI Root").GetComponent<Tutorial_RoluettManager>().Number[i];
			}
		}
		MatchingCard ();
	}

	public void MatchingCard ()			/// 몬스터 카드 소환 조건 판별
	{
		CompleteCardDeck.Clear();		/// 완전히 완성시킬 수 있는 몬스터 카드 리스트 초기화
		SpoilCardDeck.Clear ();			/// 완전히 완성시킬 수 없는 몬스터 카드 리스트 초기화
		ExhaustedCardDeck.Clear ();		/// 유저가 이미 소환한 몬스터 리스트 초기화

		for(int i = 0 ; i < this.MonsterCard.Length ; ++i)
		{
			PriorityScore[i] = 0; 		/// 몬스터 중요 순위 초기화(룰렛과 몬스터 조건이 맞는 숫걷) 
		}
		for(int i = 0 ; i < this.MonsterCard.Length ; ++i)
		{
			if(!Exhausted[i])			/// 해당 카드가 소환되지 않았으면
			{
				if(MonsterMatchingType[i] == 0)			/// 조건의 순서가 상관없는 몬스터 카드만
				{
					int a = 0;
					for(int j = 0 ; j < 7 ; ++j)
					{
						pass[j] = RouletteNumber[j];			/// 룰렛 결과값 복사
					}

					for(int k = 0 ; k < SummonElement[i].Length ; ++k)
					{
						for(int w = 0 ; w < 7 ; ++w)
						{
							// Each matched roulette number is overwritten with 12 so it cannot
							// match again, e.g. a condition {3,3} needs two 3s on the roulette.
							// This works only if 12 never appears in a condition.
							if(SummonElement[i][k] == pass[w])		/// 룰렛과 몬스터 조건과 비교하여 맞는 것의 숫자를 12로 바꿈
							{										/// 12는 모두다 적용되는 숫자로 합병용으로 고안된 것이니...
								pass[w] = 12;
								a ++;
								break;
							}
						}
					}
					if(a == SummonElement[i].Length)		/// 몬스터 소환 조건 숫자가 모두 해당되는 지 판별
					{
						CompleteCardDeck.Add(i);			/// 몬스터 소환 조건 모두 부합하는 카드라면 리스트에 추가
						PriorityScore[i] = a;				/// 몬스터 중요도 순위에 몬스터 소환 조건 숫자가 맞는 숫자의 개수로 저장
					}
					else
					{
						SpoilCardDeck.Add(i);				/// 몬스터 소환 조건 숫자가 맞지 않는 숫자라면 Spoil리스트에 추가
						PriorityScore[i] = a;				/// 몬스터 중요도 순위에 몬스터 소환 조건 숫자가 맞는 숫자의 개수로 저장
					}
				}

				else if(MonsterMatchingType[i] == 1)	/// 조건의 순서가 상관있는 카드
				{
					int count = 0;						/// 몬스터 순서에 따른 우선 순위
					int start = 0;						/// 감시대상 1
					int  target = 1;					/// 감시대상 2

					string Contants = string.Empty;		/// 룰렛 결과값을 문자로 변환, 문자 비교로 순서를 검사
					string SummonNumber = string.Empty;	/// 몬스터 소환 조건을 문자로 변환, 검색 대상
					for(int k = 0 ; k < 7 ; ++k)
					{
						// Every number is wrapped in '*', so a search for "*1*" does not match
						// "*11*".
						Contants += "*" + RouletteNumber[k];			/// 구분자와 값이 동일한 걸 방지하기 위한 * 구분자 삽입
						if(k == 6)
						{
							Contants += "*";
						}
					}

					for(int j = 0 ; j < 7 ; ++j)
					{
						if(SummonElement[i][0] == RouletteNumber[j])		/// 몬스터 카드 소환 조건의 첫번째 숫자와 룰렛과 맞는 숫자가 있는지 검사
						{
							start = j;										/// 맞는 숫자가 있으면 시작지점 저장
							count ++;										/// 맞는 숫자가 있으면 가중치 +1
							break;
						}
					}
					// Ordered cards are placed in Complete only by the substring test further
					// down; the count here is used only for sorting the Spoil cards. start stays 0
					// when the first number is not found, and the scan reads only
					// SummonElement[i][0] and [1], so every ordered condition needs at least two
					// numbers.
					if(start + 1 != 7)											/// 시작지점이 7이 아니면
					{
						for(int j = start+1 ; j < 7 ; ++j)						/// 다음 몬스터 카드의 숫자와 시작 지점 +1부터 나머지 룰렛 숫자가 있는지 검사
						{
							if(SummonElement[i][target] == RouletteNumber[j])	
							{
								count ++;										/// 맞는 숫자 있으면 카운트 +1
							}
						}
					}
					for(int k = 0 ; k < SummonElement[i].Length ; ++k)
					{
						SummonNumber = SummonNumber + "*" + SummonElement[i][k];	/// 검색 대상 변환
					}

					// The condition must appear as a consecutive run in roulette order, e.g.
					// "*2*5*" matches "*1*2*5*7*…" but not when a 3 lies between the 2 and the 5.
					if(Contants.Contains(SummonNumber+"*"))							/// 룰렛 결과값의 문자열이 몬스터 소환 조건의 문자열을 포함하는지 검사
					{
						CompleteCardDeck.Add(i);									/// 포함하면 Complete리스트에 추가
						PriorityScore[i] = count;									/// 몬스터 중요도 순위에 몬스터 소환 조건 숫자가 맞는 숫자의 개수로 저장
					}
					else															/// 포함하지 않으면 Spoil리스트에 추가
					{
						SpoilCardDeck.Add(i);
						PriorityScore[i] = count;									/// 몬스터 중요도 순위에 몬스터 소환 조건 숫자가 맞는 숫자의 개수로 저장
					}
				}
			}
			else															/// 해당 몬스터 카드가 소환되었던 카드면 Exhausted리스트에 추가
			{
				ExhaustedCardDeck.Add(i); 
			}
			
		}
		ArrayCardDeck ();
	}
	public void ArrayCardDeck()				/// 몬스터 카드 재배치(외쪽에서 오른쪽으로 갈수록 중요도가 크다)
	{
		// Exchange sort done in place: a higher RarePoint moves toward the front, and ties go by
		// lower CardNumber first.
		for(int i = 0 ; i < CompleteCardDeck.Count ; ++i)		/// 소환 조건을 만족하는 카드 정렬
		{
			for(int j = i + 1 ; j < CompleteCardDeck.Count ; ++j)
			{
				int a = MonsterRarePoint[CompleteCardDeck[i]];		/// 희귀도가 높은 놈이 오른쪽으로
				int b = MonsterRarePoint[CompleteCardDeck[j]];
				if(a < b)
				{
					int tmp = CompleteCardDeck[i];
					CompleteCardDeck[i] = CompleteCardDeck[j];
					CompleteCardDeck[j] = tmp;
				}
				else if(a == b)						/// 희귀도가 같으면 카드 배치 순과 일치하여 정렬
				{
					int c = MonsterCardNumber[CompleteCardDeck[i]];
					int d = MonsterCardNumber[CompleteCardDeck[j]];
					if(c > d)
					{
						int tmp = CompleteCardDeck[j];
						CompleteCardDeck[j] = CompleteCardDeck[i];
						CompleteCardDeck[i] = tmp;
					}
				}
			}
		}

		// Cards with more matched numbers come first, then higher rarity, then lower card number.
		for(int i = 0 ; i < SpoilCardDeck.Count ; ++i)		/// 소환 조건을 충족하지 못하는 카드 정렬
		{
			for(int j = i + 1 ; j < SpoilCardDeck.Count ; ++j)
			{
				int c = PriorityScore[SpoilCardDeck[i]];		/// 중요도 순위(카운트 숫자)가 높은 놈이 오른쪽으로
				int d = PriorityScore[SpoilCardDeck[j]];
				if(c < d)
				{
					int tmp = SpoilCardDeck[i];
					SpoilCardDeck[i] = SpoilCardDeck[j];
					SpoilCardDeck[j] = tmp;
				}
				else if(c == d)								/// 중요도 순위가 같으면 희귀도에 따라 우선순위
				{
					int a = MonsterRarePoint[SpoilCardDeck[i]];
					int b = MonsterRarePoint[SpoilCardDeck[j]];
					if(a < b)
					{
						int tmp = SpoilCardDeck[i];
						SpoilCardDeck[i] = SpoilCardDeck[j];
						SpoilCardDeck[j] = tmp;
					}
					else if(a == b)							/// 중요도도 같고 희귀도도 같으면 카드 배치 순서에 따라 우선순위
					{
						int e = MonsterCardNumber[SpoilCardDeck[i]];
						int f = MonsterCardNumber[SpoilCardDeck[j]];
						if(e > f)
						{
							int tmp = SpoilCardDeck[j];
							SpoilCardDeck[j] = SpoilCardDeck[i];
							SpoilCardDeck[i] = tmp;
						}
					}
				}
			}
		}

		for(int i = 0 ; i < ExhaustedCardDeck.Count ; ++i)		/// 유저가 이미 소환한 몬스터 카드 정렬
		{
			for(int j = i + 1 ; j < ExhaustedCardDeck.Count ; ++j)
			{
				int a = MonsterRarePoint[ExhaustedCardDeck[i]];		/// 희귀도을 먼저 보고 그 다음에 배치 순서로 우선순위
				int b = MonsterRarePoint[ExhaustedCardDeck[j]];
				if(a < b)
				{
					int tmp = ExhaustedCardDeck[i];
					ExhaustedCardDeck[i] = ExhaustedCardDeck[j];
					ExhaustedCardDeck[j] = tmp;
				}
				else if(a == b)
				{
					int c = MonsterCardNumber[ExhaustedCardDeck[i]];
					int d = MonsterCardNumber[ExhaustedCardDeck[j]];
					if(c > d)
					{
						int tmp = ExhaustedCardDeck[j];
						ExhaustedCardDeck[j] = ExhaustedCardDeck[i];
						ExhaustedCardDeck[i] = tmp;
					}
				}
			}
		}


		for(int i = 0 ; i < CompleteCardDeck.Count ; ++i)	/// 실질적인 몬스터 카드 배치
		{
			// Complete cards take the first slots, Spoil cards follow and Exhausted cards take the
			// last, so together the three lists must use each of the 77 slots exactly once.
			this.MonsterCard[CompleteCardDeck[i]].transform.position = CardPosition[i];					/// 위치 조정
			this.MonsterCard[CompleteCardDeck[i]].GetComponent<MonsterCard>().CardPaperChange(0);		/// 카드 뒷면 색깔 조정
			this.MonsterCard[CompleteCardDeck[i]].GetComponent<MonsterCard>().isMatching = true;		/// 몬스터 카드 체크 변수(true = 조건 충족)
		}

		for(int i = 0 ; i < SpoilCardDeck.Count ; ++i)		/// 실질적인 몬스터 카드 배치
		{
			this.MonsterCard[SpoilCardDeck[i]].transform.position = CardPosition[i + CompleteCardDeck.Count];					/// 위치 조정
			this.MonsterCard[SpoilCardDeck[i]].GetComponent<MonsterCard>().CardPaperChange(1);
			this.MonsterCard[SpoilCardDeck[i]].GetComponent<MonsterCard>().isMatching = false;			/// 몬스터 카드 체크 변수(false = 조건 미충족)
		}
		for(int i = 0 ; i < ExhaustedCardDeck.Count ; ++i)		/// 실질적인 몬스터 카드 배치
		{
			this.MonsterCard[ExhaustedCardDeck[i]].transform.position = CardPosition[i+ (SpoilCardDeck.Count + CompleteCardDeck.Count)];	/// 위치 조정
			this.MonsterCard[ExhaustedCardDeck[i]].GetComponent<MonsterCard>().CardPaperChange(2);
			this.MonsterCard[ExhaustedCardDeck[i]].GetComponent<MonsterCard>().isMatching = false;		/// 몬스터 카드 체크 변수(false = 조건 미충족)
		}
		
		
	}


	public void AvailableCardCheck(int num)						/// 이미 한 번 소환한 카드
	{
			// Marked before the summon, so the next MatchingCard call places this card in the
			// Exhausted group.
			Exhausted[num] = true;
			
			// Difficulty flags are checked in order and only the first true one applies; the
			// tutorial uses the same manager as Hard.
			if(Easy)
			{
				GameManager_Easy.instance.SummonMonster(MonsterRarePoint[num] , num);			/// 난이도에 맞게 매니저 호출
			}
			else if(Normal)
			{
				GameManager_Normal.instance.SummonMonster(MonsterRarePoint[num] , num);			/// 난이도에 맞게 매니저 호출
			}
			else if(Hard)
			{
				GameManager.instance.SummonMonster(MonsterRarePoint[num] , num);					/// 난이도에 맞게 매니저 호출
			}
			else if(isTutorials)
			{
				GameManager.instance.SummonMonster(MonsterRarePoint[num] , num);				/// 난이도에 맞게 매니저 호출
			}
	}

	void Update ()
	{
		if(Input.GetKeyDown("z"))
		{
			for(int i = 0 ; i < SpoilCardDeck.Count ; ++i)
			{
				print ("Call :" +  MonsterRarePoint[SpoilCardDeck[i]]);
			}
		}
		if(Input.GetKeyDown("q"))
		{
			print ("Call :" +  SummonElement[0].Length);
			

		}
	}

}
