using UnityEngine;

public class MuteBtn : MonoBehaviour {

	private MuteControl muter;
	private TextMesh muteText;

	// Use this for initialization
	void Start () {
		muter = FindObjectOfType<MuteControl>();
		muteText = GameObject.Find("mute").GetComponent<TextMesh>();
	}
	
	void OnMouseDown()
	{
		muter.Mute();
		// The label follows its own text, so it stays right only if it begins as "mute sound"
		// while sound is on.
		if (muteText.text=="mute sound")
			muteText.text = "unmute sound";
		else muteText.text="mute sound";

	}

}
