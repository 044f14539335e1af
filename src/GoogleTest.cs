/*
 * Drives a Google Play Games test scene through the GPGSUnityPlugin calls. Awake turns on debug
 * logging and starts play, and Start then opens the connection. Each frame, Update casts a ray
 * from the mouse and, on a left-button release, acts on the object that was hit: it counts
 * presses, opens the achievement or leaderboard UI, signs in, unlocks an achievement or submits
 * the score. Escape stops play and quits.
 */
using UnityEngine;

public class GoogleTest : MonoBehaviour {

	public GameObject btn;
	/// <summary>
	/// Counts left-button releases over btn and is never reset, so the unlock branch opens once it
	/// reaches 10.
	/// </summary>
	private int hitCnt;
	
	// show Achievement , show Leaderboard , send score
	public GameObject[] Show;

	// Sign in , unlock achievement
	public GameObject[] LogInOut;

	public GameObject textT;
	public GameObject strT;

	// unlock achievemtnt 
	public string[] achievementid = new string[]{
		"YOUR_ACHIEVEMENT_ID_1","YOUR_ACHIEVEMENT_ID_2","YOUR_ACHIEVEMENT_ID_3","YOUR_ACHIEVEMENT_ID_4",
			"YOUR_ACHIEVEMENT_ID_5","YOUR_ACHIEVEMENT_ID_6","YOUR_ACHIEVEMENT_ID_7","YOUR_ACHIEVEMENT_ID_8",
			"YOUR_ACHIEVEMENT_ID_9","YOUR_ACHIEVEMENT_ID_10"};

	/////////// LeaderBoard /////////////////////////////////////////////////////////////////////
	
	public string leaderboardid = "YOUR_LEADERBOARD_ID";
	/// <summary>
	/// Held as text and turned into a long only at submit time, so "900" is sent as 900.
	/// </summary>
	public string score = "900";

	void Awake () {

		GPGSUnityPlugin.EnableDebugLog (true);
		
		// init connection
		GPGSUnityPlugin.StartPlay(true);
	}

	// Use this for initialization
	void Start () {

			// auto connect
		
			GPGSUnityPlugin.StartConnections();
	}

	// Update is called once per frame
	void Update () {

		RaycastHit hit;
				
		// The ray goes from the main camera through the cursor and checks hits up to 200 units
		// away.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
		if( Physics.Raycast(ray,out hit, 200.0f))
		{
			// The release only counts when the ray hits a collider, and at most one branch below
			// runs per release.
			if (Input.GetMouseButtonUp(0))
			{
				if (hit.collider.gameObject == btn)
				{
					hitCnt ++;
					textT.GetComponent<TextMesh>().text = "Hit :"+ hitCnt.ToString();
				}

				// Achievement
				else if( hit.collider.gameObject == Show[0])
				{
					GPGSUnityPlugin.ShowAchievements();
				}
				else if( hit.collider.gameObject == Show[1]) // leaderboards
				{
					GPGSUnityPlugin.ShowLeaderboards();
				}

				// Sing In Connection
				else if( hit.collider.gameObject ==LogInOut[0])
				{
					GPGSUnityPlugin.BeginUserInitiatedSignIn();
				}

				// unlock achievemnts
				else if( hit.collider.gameObject == LogInOut[1])
				{
					// After nine presses nothing happens here; from the tenth press on, each
					// release unlocks again.
					if(hitCnt >= 10)
					{
						try
						{
							textT.GetComponent<TextMesh>().text = "UnLocked";
							GPGSUnityPlugin.UnlockAchievement("YOUR_ACHIEVEMENT_ID_1");
						}
						catch (System.Exception e)
						{
							textT.GetComponent<TextMesh>().text = e.ToString();
						}
					}
				}

				// Leaderboard Score send
				else if( hit.collider.gameObject == Show[2])
				{
					long sc = System.Convert.ToInt64(score);
					GPGSUnityPlugin.SubmitScore(leaderboardid,sc);
					strT.GetComponent<TextMesh>().text = "Hit :"+ score;
				}
			}
		}

		// This runs whether or not the ray hit anything, and play is stopped before the app quits.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			
			GPGSUnityPlugin.StopPlay();
			
			Application.Quit();
		}
	}
}
