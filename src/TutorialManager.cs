using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the tutorial hint panels. StepCnt counts from 1, so Step[StepCnt-1] is the panel on
/// screen.
/// </summary>
public class TutorialManager : MonoBehaviour {
	public static TutorialManager instance;
	public GameObject MixBtn;

	public GameObject[] Step = new GameObject[5];
	public GameObject[] Step2 = new GameObject[2];
	public GameObject[] MonsterCardObj = new GameObject[2];
	public GameObject[] Step4_Arrow = new GameObject[2];
	public GameObject[] Step3_Arrow = new GameObject[2];

	int StepCnt;
	int Step3Cnt;
	int Step1_1Cnt;
	// Use this for initialization
	void Start () {
		instance = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;

		StepCnt = 1;
		// Stores Tutorial = 1 as soon as the scene starts, before any step is done.
		PlayerPrefs.SetInt("Tutorial",1);
	}

	public void Step1()
	{
		if(StepCnt == 1)
		{
			Tutorial_RoluettManager.instance.Mixed();
			GameManager.instance.DisappearMonset();
			Step[StepCnt-1].SetActive(false);
			Step[StepCnt].SetActive(true);
			StepCnt++;
			MonsterCardObj[1].collider.enabled = false;
			print ("Step1");
		}

		else if(StepCnt == 4)
		{
			Tutorial_RoluettManager.instance.Mixed();
			GameManager.instance.DisappearMonset();
			StepCnt++;
			// StepCnt is already 5 here, so after 1.5 s this hides Step[3] and shows Step[4], the
			// last panel.
			StartCoroutine(WaitAndNextStep(1.5f));
		}
	}


	/// <summary>
	/// Step1_1Cnt moves from 0 to 3, one call at a time. At 3 it stays, so every later call mixes
	/// again and repeats Step2_2.
	/// </summary>
	public void Step1_1()
	{
		if(Step1_1Cnt == 0)
		{
			print ("tt0");
			MonsterCardObj[0].collider.enabled = false;
			MonsterCardObj[1].collider.enabled = true;
			Step2[0].SetActive(false);
			Step2[1].SetActive(true);

			Step[StepCnt-1].SetActive(false);
			Step1_1Cnt++;
		}

		else if(Step1_1Cnt == 1)
		{
			Step[1].SetActive(true);
			print ("tt1");
			Step1_1Cnt++;
		}
		else if(Step1_1Cnt == 2)
		{
			print ("tt2");
			Tutorial_RoluettManager.instance.Mixed();
			Step2_1();
			Step1_1Cnt++;

		}

		else if(Step1_1Cnt == 3)
		{
			print ("tt2");
			Tutorial_RoluettManager.instance.Mixed();
			Step2_2();
		}
	}



	IEnumerator WaitAndNextStep(float time)
	{
		yield return new WaitForSeconds(time);
		Step[StepCnt-2].SetActive(false);
		Step[StepCnt-1].SetActive(true);
	}

	public void NextStage()
	{
		// SocialNetwork is removed before Main is loaded.
		Destroy(GameObject.Find("SocialNetwork"));
		Application.LoadLevel("Main");
	}

	public void Step2_1()
	{
		print("Step2_1");
		if(StepCnt == 2)
		{
			Step[StepCnt-1].SetActive(false);

		}
	}

	public void Step2_2()
	{
		if(StepCnt == 2)
		{
			Step[StepCnt].SetActive(true);
			StepCnt++;
		}
	}


	public void Step3()
	{
		if(Step3Cnt == 0)
		{
			Step3Cnt++;
			Step3_Arrow[0].SetActive(false);
			Step3_Arrow[1].SetActive(true);
		}

		// On the first call Step3Cnt goes from 0 to 1 above and then to 2 here. The next call made
		// while StepCnt is 3 then moves to the next panel.
		if(Step3Cnt == 1)
		{
			Step3Cnt++;
		}
		else if(StepCnt == 3 && Step3Cnt > 1)
		{
			Step[StepCnt-1].SetActive(false);
			Step[StepCnt].SetActive(true);
			StepCnt++;
		}
	}

	public void Step4()
	{
		Step4_Arrow[0].SetActive(false);
		Step4_Arrow[1].SetActive(true);
	}


	// Update is called once per frame
	void Update () {

	}
}
