using UnityEngine;

public class MuteBtn : MonoBehaviour {

	private MuteControl muter;
	private TextMesh muteText;

	// Use this for initialization
	void Start () {
		muter = FindObjectOfType<MuteControl>();
		muteText = GameObject.Find("mute").GetComponent<TextMesh>();
		if (muter.IsMuted()) muteText.text = "unmute sound";
	}
	
	void OnMouseDown()
	{
		muter.Mute();
		// The label follows its own text; Start sets it to the mute state that a level carries in.
		if (muteText.text=="mute sound")
			muteText.text = "unmute sound";
		else muteText.text="mute sound";

	}

}
