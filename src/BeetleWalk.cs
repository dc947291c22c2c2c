/*
 * Rocks the object back and forth about its z axis, reversing direction each time seconds have
 * passed since the last switch.
 */
using UnityEngine;

public class BeetleWalk : MonoBehaviour {
public float speed = 45f;
	public float time = 0.7f;
	private bool reversed = false;
	private float lastTime;
	private float nextTime;
	private Transform target;
	private Quaternion baseRot;

	// Use this for initialization
	void Start () {
		target = gameObject.transform;
		nextTime = Time.time+time;
		baseRot = target.rotation;
	}

	// Update is called once per frame
	void Update () {
		if (reversed) {
			target.Rotate (0, 0, speed * Time.deltaTime);
		} else {
			target.Rotate (0, 0, -speed * Time.deltaTime);
		}
		if (Time.time > nextTime) {
			reversed = !reversed;
			// Snapping to the start rotation each cycle stops frame-timing drift; the defaults
			// swing about 31.5 degrees.
			if (!reversed) target.rotation = baseRot;
			nextTime = Time.time+time;
		}
	}


}
