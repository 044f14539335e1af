/*
 * Half a second after start, moves the main camera and loads the Main scene.
 */
using UnityEngine;

public class LogoChange : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Invoke("PositionChange", 0.5f);
	}
	
	void PositionChange () {

		Camera.main.transform.position = new Vector3(20f, 0, -2f);
		Application.LoadLevel("Main");

	}

	void Update () {
	
	}
}
