/*
 * Tracks hit points: TakeHit lowers hp and changes the cacoon2d sprite, and at zero the SpinHinge
 * object falls free of its joint and level 0 reloads three seconds later.
 */
using UnityEngine;
using System.Collections;

public class HealthScript : MonoBehaviour {

	public int hp;
	
	private SpinHinge hinge;
	private HingeJoint2D joint;

	public int startHP = 3;
	public Sprite orange;
	public Sprite red;
	public Sprite green;
	private SpriteRenderer sr;

	// Use this for initialization
	void Start () {
		hp = 3;
		hp = startHP;
		hinge = FindObjectOfType<SpinHinge>();
		joint = hinge.GetComponent<HingeJoint2D>();
		sr = GameObject.Find("cacoon2d").GetComponent<SpriteRenderer>();
		sr.sprite = green;
	}
	
	public void TakeHit() {
		hp--;
		// Below 4 the sprite turns red, so orange shows only while hp is 4 to 6.
		if (hp<4) {
			sr.sprite = red;
		} else if (hp<7) {
			sr.sprite = orange;
		}
		if (hp<=0) StartCoroutine("GameOver");
	}

	IEnumerator GameOver() {
		hinge.SetFalling();
		Destroy(joint);
		yield return new WaitForSeconds(3);
		Application.LoadLevel(0);
	}

}
