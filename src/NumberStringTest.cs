using UnityEngine;

public class NumberStringTest : MonoBehaviour {

	public int[] testNum;
	string str;
	string str2 = "1245";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown("c"))
		{
			// Joins the first four numbers, e.g. {1,2,4,5} gives "1245"; fewer than four throws.
			str = string.Format("{0}{1}{2}{3}",testNum[0],testNum[1],testNum[2],testNum[3]);

			print(str.Contains("45"));

		}
	}
}
