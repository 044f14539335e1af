/*
 * Runs the tutorial's seven-reel monster roulette. Mixed starts each unheld reel spinning through
 * its MoveReelz and writes fixed monster indexes into Number, and MixComplete(num) then builds the
 * card for reel num from MonsterItem[Number[num]]. Per-reel hold flags decide which reels Mixed
 * skips and when MixComplete counts the spin as finished. Update turns clicks on each reel's up
 * and down buttons into one-step changes of that reel's index and passes them on to
 * TutorialManager.Step3.
 */
using UnityEngine;

public class Tutorial_RoluettManager : MonoBehaviour {

	public static Tutorial_RoluettManager instance;
	public GameObject[] MonsterItem;
	public GameObject MonsterItemGrid;
	public GameObject HoldObj;
	public Camera Cam;
	public GameObject MixBtn;

	public GameObject[] Roulette = new GameObject[7];
	/// <summary>
	/// Each reel i reads Number[i] as a MonsterItem index, which the up and down buttons keep
	/// within 0..11.
	/// </summary>
	public int[] Number = new int[12]; 	//monster index number

	/// <summary>
	/// Hold[i] marks reel i as held, and HoldArray[i] is the marker object shown above it.
	/// </summary>
	bool[] Hold = new bool[7];
	GameObject[] HoldArray = new GameObject[7];
	public GameObject[] Reelz = new GameObject[7];

	public GameObject[] RouletteUpBtn = new GameObject[7];
	public GameObject[] RouletteDownBtn = new GameObject[7];
	/// <summary>
	/// Highest-numbered unheld reel, recomputed by MixComplete.
	/// </summary>
	int HoldCnt = 6;

	// Use this for initialization
	void Start () {
		instance = FindObjectOfType(typeof(Tutorial_RoluettManager)) as Tutorial_RoluettManager;
	}


	public void MixComplete(int num)
	{
		if(!Hold[num])
		{
			// Reel positions step by 0.163 on x, so reel 2 sits at -0.487+0.326 = -0.161.
			Roulette[num] = NGUITools.AddChild(MonsterItemGrid, MonsterItem[Number[num]]);
			Roulette[num].transform.position = new Vector3((-0.487f+0.163f*num), 0.035f, 0);
			Roulette[num].transform.FindChild("Sprite1").GetComponent<MaterialCard>().Number = num;
			Roulette[num].transform.FindChild("Sprite1").GetComponent<MaterialCard>().isTutorials = true;
		}


		// Scans down from reel 6 for the first unheld reel. With reels 6 and 5 held and 4 not, the
		// result is 4, and with reels 1 to 6 all held it is 0.
		if(Hold[6])
		{
			if(Hold[5])
			{
				if(Hold[4])
				{
					if(Hold[3])
					{
						if(Hold[2])
						{
							if(Hold[1])
							{
								HoldCnt = 0;
							}
							else
							{
								HoldCnt = 1;
							}
						}
						else
						{
							HoldCnt = 2;
						}
					}

					else
					{
						HoldCnt = 3;
					}
				}
				else
				{
					HoldCnt = 4;
				}

			}

			else
			{
				HoldCnt = 5;
			}
		}

		else
		{
			HoldCnt = 6;
		}


		// Only the completion of the highest unheld reel re-enables mixing and stops the sound.
		if(num == HoldCnt)
		{
			MixBtn.collider.enabled = true;

			SoundManager.instance.RouletteSoundStop();
		}
	}




	public void Mixed()
	{
		print ("Mixed");
		

		float monsterGroupPoint = GameObject.Find("UI Root").GetComponent<GameManager>().MonsterGroupPoint;
			
		if (monsterGroupPoint > 0) {
			SoundManager.instance.RouletteSoundPlay();
			
			// Stays disabled until MixComplete sees the highest unheld reel finish.
			MixBtn.collider.enabled = false;

			for(int i=0; i<7; i++)
			{
				if(!Hold[i])
				{
					NGUITools.Destroy(Roulette[i]);
					Reelz[i].GetComponent<MoveReelz>().isReelz = true;
				}
			}
			// With every reel held none spins, so the spin ends here as MixComplete ends it for reel 0.
			if(System.Array.IndexOf(Hold, false) < 0)
			{
				MixComplete(0);
			}


			// Results are fixed rather than random, so each mix lands on the same monsters.
			Number[0] = 4;
			Number[1] = 7;
			Number[2] = 4;
			Number[3] = 1;
			Number[4] = 3;
			Number[5] = 1;
			Number[6] = 4;
			CardManager.instance.GetRouletteNumber();
			

		}
		
	}



	void RouletteUp(int i)
	{
		float monsterGroupPoint = GameObject.Find("UI Root").GetComponent<GameManager>().MonsterGroupPoint;
		if (monsterGroupPoint > 0) {
			SoundManager.instance.SoundPlay(4);
			
			
			// Changing a reel releases its hold and removes its marker.
			if(Hold[i])
			{
				
				Hold[i] = false;
				
				Destroy(HoldArray[i]);
			}
			NGUITools.Destroy(Roulette[i]);
			
			int number = Number[i];
			
			// Index 11 wraps to 0, and any other index rises by one, so 4 becomes 5.
			if(number == 11)
			{
				Roulette[i] = NGUITools.AddChild(MonsterItemGrid, MonsterItem[0]);
				Roulette[i].transform.position = new Vector3((-0.487f+0.163f*i), 0.035f, 0);
				Roulette[i].transform.FindChild("Sprite1").GetComponent<MaterialCard>().Number = i;
				
				Number[i] = 0;
			}
			
			else
			{
				number++;
				Roulette[i] = NGUITools.AddChild(MonsterItemGrid, MonsterItem[number]);
				Roulette[i].transform.position = new Vector3((-0.487f+0.163f*i), 0.035f, 0);
				Roulette[i].transform.FindChild("Sprite1").GetComponent<MaterialCard>().Number = i;
				
				Number[i] = number;
				
			}
			
			CardManager.instance.GetRouletteNumber();		
			GameManager.instance.DisappearMonset();
		}

	}


	void RouletteDown(int i)
	{
		float monsterGroupPoint = GameObject.Find("UI Root").GetComponent<GameManager>().MonsterGroupPoint;
		if (monsterGroupPoint > 0) {
			SoundManager.instance.SoundPlay(4);
			
			
			if(Hold[i])
			{
				
				Hold[i] = false;
				
				Destroy(HoldArray[i]);
				
			}
			NGUITools.Destroy(Roulette[i]);
			
			int number = Number[i];
			
			// Mirror of RouletteUp: 0 wraps to 11, and any other index falls by one, so 4 becomes
			// 3.
			if(number == 0)
			{
				Roulette[i] = NGUITools.AddChild(MonsterItemGrid, MonsterItem[11]);
				Roulette[i].transform.position = new Vector3((-0.487f+0.163f*i), 0.035f, 0);
				Roulette[i].transform.FindChild("Sprite1").GetComponent<MaterialCard>().Number = i;
				
				Number[i] = 11;
			}
			
			else
			{
				number--;
				Roulette[i] = NGUITools.AddChild(MonsterItemGrid, MonsterItem[number]);
				Roulette[i].transform.position = new Vector3((-0.487f+0.163f*i), 0.035f, 0);
				Roulette[i].transform.FindChild("Sprite1").GetComponent<MaterialCard>().Number = i;
				
				Number[i] = number;
				
			}
			
			CardManager.instance.GetRouletteNumber();

			GameManager.instance.DisappearMonset();

		}

	}

	public void HoldMaterial(int num)
	{
		print ("HoldMaterial");
		// Toggles the hold. A held reel gets a HoldObj marker at y 0.5425, above its card's x.
		if(Hold[num])
		{
			Hold[num] = false;
			Destroy(HoldArray[num]);
		}

		else
		{
			Hold[num] = true;
			
			HoldArray[num] = NGUITools.AddChild(MonsterItemGrid, HoldObj);
			
			HoldArray[num].transform.position = new Vector3((-0.487f+0.163f*num), 0.5425f, 0);
		}
	}

	public void HoldCancel()
	{
		for(int i=0; i<7; i++)
		{
			Hold[i] = false;
			Destroy(HoldArray[i]);
		}
	}

	// Update is called once per frame
	void Update () {
		// A hit on reel i's up or down button changes that reel, and TutorialManager.Step3 then
		// counts the change.
		if (Input.GetKeyUp (KeyCode.Mouse0)) {
			Ray ray = Cam.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit, 500.0f)) {

				for(int i=0; i<7; i++)
				{
					if(hit.collider.gameObject == RouletteUpBtn[i])
					{
						RouletteUp(i);
						TutorialManager.instance.Step3();

					}
					else if(hit.collider.gameObject == RouletteDownBtn[i])
					{
						RouletteDown(i);
						TutorialManager.instance.Step3();
					}
				}
			}
		}
	}
}
