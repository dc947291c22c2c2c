/*
 * Keeps one mute flag across level loads and applies it to the AudioSources present; Mute flips
 * the flag and sets every current source to match.
 */
using UnityEngine;

public class MuteControl : MonoBehaviour {

	private bool mute;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Sources in a newly loaded level must be muted again when the flag is set.
	/// </summary>
	void OnLevelWasLoaded() {
		if (mute) {
			AudioSource[] sources = FindObjectsOfType<AudioSource>();
			for (int i=0; i<sources.Length; i++)
				sources[i].mute = true;
		}
	}

	public void Mute() {
		mute = !mute;
		AudioSource[] sources = FindObjectsOfType<AudioSource>();
		if (mute) {
			for (int i=0; i<sources.Length; i++)
				sources[i].mute = true;
		} else {
			for (int i=0; i<sources.Length; i++)
				sources[i].mute = false;
		}
	}

	public bool IsMuted () {
		return mute;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
