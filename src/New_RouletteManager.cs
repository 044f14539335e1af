/*
 * Drives a row of seven reels, each showing one of twelve monster items picked by Number[i] from 0
 * to 11. Mixed draws new values for unheld reels and sets them spinning, MixComplete then places
 * one reel's item per call, and the up and down arrows step a single reel by one with wraparound.
 * Held reels keep their value through a spin and carry a marker object; stepping a held reel
 * releases it. Spinning and stepping only act while the active difficulty's MonsterGroupPoint is
 * above zero, and both then report the reels to CardManager through GetRouletteNumber.
 */
using UnityEngine;

public class New_RouletteManager : MonoBehaviour 
{

	#region All variables.
	//instance 선언
	public static New_RouletteManager instance;

	public GameObject[] MonsterItem;
	public GameObject MonsterItemGrid;
	public GameObject HoldObj;
	public Camera Cam;
	public GameObject MixBtn;

	public GameObject[] Roulette = new GameObject[7];
	/// <summary>
	/// Each reel's index into MonsterItem, kept between 0 and 11; only the first seven entries are
	/// used here.
	/// </summary>
	public int[] Number = new int[12];
	/// <summary>
	/// Hold[i] true keeps reel i out of Mixed, and HoldArray[i] is the marker shown above it while
	/// held.
	/// </summary>
	private bool[] Hold = new bool[7];
	private GameObject[] HoldArray = new GameObject[7];

	public GameObject[] Reelz = new GameObject[7];

	public GameObject[] RouletteUpBtn = new GameObject[7], RouletteDownBtn = new GameObject[7];

	public bool Easy, Normal, Hard;
	/// <summary>
	/// Read from the active difficulty's manager before each spin or step; with no difficulty flag
	/// set it keeps its last value, which starts at 0 and so blocks spinning and stepping.
	/// </summary>
	private float point;
	/// <summary>
	/// Index of the reel whose MixComplete call ends the spin.
	/// </summary>
	private int HoldCnt = 6;

	#endregion All variables.

	#region Initialize.

	void Start () 
	{
		instance = FindObjectOfType (typeof(New_RouletteManager)) as New_RouletteManager;
		// The first spin starts by itself 0.4 seconds after Start.
		Invoke ("Mixed", 0.4f);
	}

	public void MixComplete(int num)
	{
		if (!Hold[num]) 
		{
			Roulette [num] = NGUITools.AddChild (MonsterItemGrid, MonsterItem [Number [num]]);
			// Columns sit at x = -0.487 + 0.163 * num, so reel 0 is at -0.487 and reel 6 at 0.491.
			Roulette [num].transform.position = new Vector3 (-0.487f + 0.163f * num , 0.035f, 0);
			Roulette [num].transform.FindChild ("Sprite1").GetComponent<MaterialCard> ().Number = num;
		}

		// Finds the highest unheld reel by scanning down from 6; reel 0 is never checked, so with
		// reels 1 to 6 held the result is 0. Example: reels 6 and 5 held and 4 free gives HoldCnt
		// 4.
		if (Hold [6]) {
			if (Hold [5]) {
				if (Hold [4]) {
					if (Hold [3]) {
						if (Hold [2]) {
							if (Hold [1]) {
								HoldCnt = 0;
							} else {
								HoldCnt = 1;
							}
						} else {
							HoldCnt = 2;
						}
					} else {
						HoldCnt = 3;
					}
				} else {
					HoldCnt = 4;
				}
			} else {
				HoldCnt = 5;
			}
		}else{
			HoldCnt = 6;
		}

		// Only the call for that reel re-enables the mix button and stops the spin sound; other
		// calls just place items.
		if (num == HoldCnt) 
		{
			MixBtn.collider.enabled = true;
			SoundManager.instance.RouletteSoundStop ();
		}
	}

	#endregion Initialize.

	#region Button Event.

	public void Mixed()
	{
		if(Easy)
		{
			point = GameObject.Find("UI Root").GetComponent<GameManager_Easy>().MonsterGroupPoint;
		}else if (Normal)
		{
			point = GameObject.Find("UI Root").GetComponent<GameManager_Normal>().MonsterGroupPoint;
		}else if (Hard)
		{
			point = GameObject.Find("UI Root").GetComponent<GameManager>().MonsterGroupPoint;
		}

		if(point>0)
		{

			SoundManager.instance.RouletteSoundPlay ();
			// The collider stays off until MixComplete reaches HoldCnt.
			MixBtn.collider.enabled = false;

			for(int i=0;i<7;i++)
			{
				if(Hold[i])
				{
					continue;
				}

				// The integer overload excludes the upper bound, giving 0 to 11.
				Number[i] = Random.Range(0,12);

				NGUITools.Destroy(Roulette[i]);
				Reelz[i].GetComponent<MoveReelz>().isReelz = true;
			}
			// With every reel held none spins, so the spin ends here as MixComplete ends it for reel 0.
			if(System.Array.IndexOf(Hold, false) < 0)
			{
				MixComplete(0);
			}
			// Called right after the new values are drawn, while reels are still spinning.
			CardManager.instance.GetRouletteNumber();
		}
		
	}
	
	// 위로 1개 회전.
	private void RouletteUp(int i)
	{
		// DisappearMonset runs on the active manager even when point turns out to be 0 and no step
		// happens.
		if(Easy)
		{
			point = GameObject.Find("UI Root").GetComponent<GameManager_Easy>().MonsterGroupPoint;
			GameManager_Easy.instance.DisappearMonset();
		}else if (Normal)
		{
			point = GameObject.Find("UI Root").GetComponent<GameManager_Normal>().MonsterGroupPoint;
			GameManager_Normal.instance.DisappearMonset();
		}else if (Hard)
		{
			point = GameObject.Find("UI Root").GetComponent<GameManager>().MonsterGroupPoint;
			GameManager.instance.DisappearMonset();
		}
		
		if(point>0)
		{
		
			SoundManager.instance.SoundPlay (4);
			
			// Stepping a held reel drops its hold and marker, so the next spin changes it again.
			if (Hold [i]) 
			{
				Hold [i] = false;
				Destroy (HoldArray [i]);
			}
			NGUITools.Destroy(Roulette[i]);
			int number = Number[i];
			// Up wraps 11 to 0; otherwise the value rises by one, so 4 becomes 5.
			if(number==11)
			{
				Roulette[i] = NGUITools.AddChild(MonsterItemGrid, MonsterItem[0]);
				Roulette[i].transform.position = new Vector3(-0.487f+0.163f*i,0.035f,0);
				Roulette[i].transform.FindChild("Sprite1").GetComponent<MaterialCard>().Number = i;
				Number[i] = 0;
			}else{
				number++;
				Roulette[i] = NGUITools.AddChild(MonsterItemGrid, MonsterItem[number]);
				Roulette[i].transform.position = new Vector3(-0.487f+0.163f*i,0.035f,0);
				Roulette[i].transform.FindChild("Sprite1").GetComponent<MaterialCard>().Number = i;
				
				Number[i] = number;
			}
			CardManager.instance.GetRouletteNumber();
			
			print ("temp :" + number);
		}
		
	}

	// 아래로 1개 회전.
	private void RouletteDown(int i)
	{
		if(Easy)
		{
			point = GameObject.Find("UI Root").GetComponent<GameManager_Easy>().MonsterGroupPoint;
			GameManager_Easy.instance.DisappearMonset();
		}else if (Normal)
		{
			point = GameObject.Find("UI Root").GetComponent<GameManager_Normal>().MonsterGroupPoint;
			GameManager_Normal.instance.DisappearMonset();
		}else if (Hard)
		{
			point = GameObject.Find("UI Root").GetComponent<GameManager>().MonsterGroupPoint;
			GameManager.instance.DisappearMonset();
		}
		
		if(point>0)
		{
		
			SoundManager.instance.SoundPlay (4);
			
			if (Hold [i]) {
				Hold [i] = false;
				Destroy (HoldArray [i]);
			}
			NGUITools.Destroy(Roulette[i]);
			int number = Number[i];
			// Down wraps 0 to 11; otherwise the value falls by one, so 7 becomes 6.
			if(number==0)
			{
				number = 11;
				Roulette[i] = NGUITools.AddChild(MonsterItemGrid, MonsterItem[11]);
				Roulette[i].transform.position = new Vector3(-0.487f+0.163f*i,0.035f,0);
				Roulette[i].transform.FindChild("Sprite1").GetComponent<MaterialCard>().Number = i;
				Number[i] = 11;
			}else{
				number--;
				Roulette[i] = NGUITools.AddChild(MonsterItemGrid, MonsterItem[number]);
				Roulette[i].transform.position = new Vector3(-0.487f+0.163f*i,0.035f,0);
				Roulette[i].transform.FindChild("Sprite1").GetComponent<MaterialCard>().Number = i;
				Number[i] = number;
			}
			CardManager.instance.GetRouletteNumber();
			
			print ("temp :" + number);
		}
	}

	// 재료 돌림판 위치 유지.
	public void HoldMaterial(int num)
	{
		print ("HoldMaterial");
		// Toggles the hold; the marker goes in the reel's column at y 0.5425, above the item at
		// 0.035.
		if (Hold [num]) {
			Hold [num] = false;
			Destroy (HoldArray [num]);
		} else {
			Hold [num] = true;
			HoldArray [num] = NGUITools.AddChild (MonsterItemGrid, HoldObj);
			HoldArray [num].transform.position = new Vector3 (-0.487f + 0.163f * num , 0.5425f, 0);
		}
	}
	
	public void HoldCancel()
	{
		// Releases all seven reels and destroys their markers.
		for(int i = 0; i < 7; i++) 
		{
			Hold [i] = false;
			Destroy (HoldArray [i]);
		}
	}

	#endregion Button Event.

	#region Update function.

	void Update () 
	{
		// Acts when the button is released: a reel's up or down arrow steps that reel.
		if (Input.GetKeyUp (KeyCode.Mouse0)) {
			Ray ray = Cam.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast(ray, out hit, 500.0f)) {

				// The hit object is compared with every reel's up and down button, and a match
				// steps that reel.
				for(int i=0; i<7; i++)
				{
					if(hit.collider.gameObject == RouletteUpBtn[i])
					{
						RouletteUp(i);
					}
					else if(hit.collider.gameObject == RouletteDownBtn[i])
					{
						RouletteDown(i);
					}
				}
			}
		}
	}

	#endregion Update function.
}
