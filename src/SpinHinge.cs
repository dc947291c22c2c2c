/*
 * Pushes the player object sideways with forces from the mouse buttons, a/d and the arrow keys
 * unless control is off; after SetFalling it only slides down and ignores all input.
 */
using UnityEngine;

public class SpinHinge : MonoBehaviour {
	public float force = 100;
	private float rot1;
	private bool falling = false;
	private Rigidbody2D rb;
	private bool noControl;
	Vector3 pv = new Vector3(0, 0, 0);

	// Use this for initialization
	void Start () {
		rot1 = 0;
		rb = GetComponent<Rigidbody2D>();
	}

	public void SetNoControl(bool b) {
		noControl = b;
	}

	// Update is called once per frame
	void Update () {
		if (falling) {
			transform.Translate(Vector3.down * 10 * Time.deltaTime);
			return;
		}
		// Escape returns to level 0 even with control off, but not while falling.
		if (Input.GetKey("escape"))
			Application.LoadLevel(0);
		if (noControl) return;
		rot1 += 1;
		Mathf.Clamp(rot1, 0, 180);
		print("ROT1 "+rot1);
		float r1 = Random.Range (-1, 0);
		float r2 = Random.Range (-1, 1);
		pv = new Vector3(r2, r1, 1);
		
		// Each held input adds its own force, so left mouse, a and left arrow together push three
		// times as hard, and opposite inputs cancel.
		if       (Input.GetMouseButton(0))
		{
			GetComponent<Rigidbody2D>().AddForce (new Vector2(-force, 0));
		}
		if(Input.GetMouseButton(1))
		{
			GetComponent<Rigidbody2D>().AddForce (new Vector2(force, 0));
		}
		if (Input.GetKey ("a"))
		{
			rb.AddForce (new Vector2(-force, 0));
		} 
		if(Input.GetKey ("d"))
		{
			rb.AddForce (new Vector2(force, 0));
		}
		if (Input.GetKey ("left"))
		{
			rb.AddForce (new Vector2(-force, 0));
		}
		if(Input.GetKey ("right"))
		{
			rb.AddForce (new Vector2(force, 0));
		}

	}

	public void SetFalling() {falling = true;}
}
