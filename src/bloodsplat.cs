using UnityEngine;

/// <summary>
/// Empty behaviour; it only serves as a component on an object.
/// </summary>
public class bloodsplat : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
