using UnityEngine;

public class MultiSolution : MonoBehaviour {

    private float SH;
    private float SW;
    
    private float deWidth=480;
    private float deHeight=800;
    
	// Use this for initialization
	void Start () {
        
        // Scales x and y by screen size over the 480x800 layout. 720x1280 gives 1.5 and 1.6, and z
        // is set to 1.
        SH = Screen.height / deHeight;
        SW = Screen.width / deWidth;
	
        this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x * SW, this.gameObject.transform.localScale.y * SH, 1);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
