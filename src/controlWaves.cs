/*
 * Runs the level's wave sequence and its ending. Start hides the three wave objects, butterfly,
 * flash and credits. Update shows each wave in turn and starts the next one once the previous wave
 * has no children left, polling every five seconds. The third wave instead lasts 35 seconds, after
 * which EndCutscene cracks the cacoon2d sprite, frees the butterfly, shows the credits and reloads
 * level 0.
 */
using UnityEngine;
using System.Collections;

public class controlWaves : MonoBehaviour {

	public GameObject[] waveObjs;
	private int waveNo;
	private bool newWave;
	private float checkTime;
	private float nextCheckTime;

	//wave control
	private GameObject butterfly;
	private GameObject cacoon;
	private SpriteRenderer cacoon2d;
	public Sprite cracked1;
	public Sprite cracked2;
	private GameObject flash;
	private bool butterflyFlying;
	private GameObject credits;
	private bool movingcredits;
	private bool playing;
	private SpinHinge player;

	private float waveThreeTime;

	// Use this for initialization
	void Start () {
		waveObjs = new GameObject[3];
		waveObjs[0] = GameObject.Find("Wave1");
		waveObjs[1] = GameObject.Find("Wave2");
		waveObjs[2] = GameObject.Find("Wave3");
		checkTime = 5;
		nextCheckTime = Time.time + checkTime;
		butterfly = GameObject.Find("Butterfly");
		butterfly.SetActive(false);
		cacoon = GameObject.Find("hinge 1");
		cacoon2d = cacoon.transform.FindChild("cacoon2d").GetComponent<SpriteRenderer>();
		flash = GameObject.Find("flash");
		flash.SetActive(false);
		credits = GameObject.Find("credits");
		credits.SetActive(false);
		player = GameObject.Find("hinge 1").GetComponent<SpinHinge>();
		waveNo = 0;
		// This far-off time keeps the check after wave three inactive until wave three sets the
		// real deadline.
		waveThreeTime = 900000;
		newWave = true;
		for (int i=0; i<waveObjs.Length; i++) {
			if (waveObjs[i]!=null) {
				waveObjs[i].SetActive(false);
				print ("setting "+waveObjs[i].name+" to false;");
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (Time.time > nextCheckTime) {
			nextCheckTime = Time.time + checkTime;
			if (waveNo<waveObjs.Length) {
				// waveNo is already one past the active wave, so this looks at the wave shown
				// last.
				if(waveObjs[waveNo-1].transform.childCount==0) {
					newWave = true;
				}
			}
			else if (Time.time>=waveThreeTime) {
				newWave = true;
			}
		}
		if (newWave){
			newWave = false;
			if (waveNo==0) {
				// A missing wave is skipped: newWave stays true, so the next frame moves on to the
				// following one.
				if (waveObjs[0]==null) {
					newWave = true;
				} else {
					waveObjs[0].SetActive(true);
				}
				waveNo++;
			} else if (waveNo==1) {
				if (waveObjs[1]==null) {
					newWave = true;
				} else {
					waveObjs[1].SetActive(true);
				}
				waveNo++;
			} else if (waveNo==2) {
				if (waveObjs[2]==null) {
					newWave = true;
				} else {
					waveObjs[2].SetActive(true);
				}
				waveNo++;
				waveThreeTime = Time.time+35;
			} else if (waveNo == 3 && !playing) {
				StartCoroutine("EndCutscene");
				playing = true;
			}
		}
		if (butterflyFlying) {
			butterfly.transform.Translate(1*Time.deltaTime, 2*Time.deltaTime, 0);
		}
	}

	/// <summary>
	/// Runs on fixed delays totalling 37.5 seconds: cracks at 3 and 7, flash at 10, butterfly
	/// shown, control removed and fade-out at 15, joint removed at 18, flight at 21, credits at
	/// 29.5, reload at 37.5.
	/// </summary>
	IEnumerator EndCutscene() {
		yield return new WaitForSeconds(3);
		cacoon2d.sprite = cracked1;
		yield return new WaitForSeconds(4);
		cacoon2d.sprite = cracked2;
		yield return new WaitForSeconds(3);
		flash.SetActive(true);
		yield return new WaitForSeconds(5);
		butterfly.SetActive(true);
		player.SetNoControl(true);
		flash.GetComponent<fadein>().FadeIn(false);
		yield return new WaitForSeconds(3);
		flash.SetActive(false);
		Destroy(cacoon.GetComponent<HingeJoint2D>());
		yield return new WaitForSeconds(3);
		butterflyFlying = true;
		yield return new WaitForSeconds(8.5f);
		ShowCredits();
		yield return new WaitForSeconds(8);
		Application.LoadLevel(0);
	}

	void ShowCredits() {
		credits.SetActive(true);
	}
}
