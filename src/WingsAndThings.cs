using UnityEngine;

/// <summary>
/// Same swing as BeetleWalk, but about the Y axis.
/// </summary>
public class WingsAndThings : MonoBehaviour {
public float speed = 45f;
	public float time = 0.7f;
	private bool swit = false;
	private float lastTime;
	private float nextTime;
	private Transform targetMat;
	private Quaternion baseRot;

	// Use this for initialization
	void Start () {
		targetMat = gameObject.transform;
		nextTime = Time.time+time;
		baseRot = targetMat.rotation;
	}

	// Update is called once per frame
	void Update () {
		if (swit) {
			targetMat.Rotate (0, speed * Time.deltaTime, 0);
		} else {
			targetMat.Rotate (0, -speed * Time.deltaTime, 0);
		}
		if (Time.time > nextTime) {
			swit = !swit;
			// Snapping back each cycle keeps the swing centred on the start rotation.
			if (!swit) targetMat.rotation = baseRot;
			nextTime = Time.time+time;
		}
	}


}
