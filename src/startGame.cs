using UnityEngine;

public class startGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Any steering key or a click on this object starts level 1.
		if (Input.GetKey("a") || Input.GetKey("d"))
			Application.LoadLevel(1);
		if (Input.GetKey("left") || Input.GetKey("right"))
			Application.LoadLevel(1);
		if (Input.GetKey("escape"))
			Application.Quit();
	}

	void OnMouseDown() {
		Application.LoadLevel(1);
	}

}
