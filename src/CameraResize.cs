using UnityEngine;

public class CameraResize : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Orthographic size is half the view height, so one world unit is 100 pixels. An 800 px
		// screen gives 4.
		camera.orthographicSize = Screen.height/200f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
