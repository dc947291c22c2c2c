using UnityEngine;
using System.Collections;

public class fadein : MonoBehaviour {

	private GameObject obj;

	private MeshRenderer mat;
	private float newAlpha = 0;
	private SpriteRenderer spriteCol;
	private float na = 1;

	// Use this for initialization
	void Start () {
		obj = gameObject;
		spriteCol = gameObject.GetComponent<SpriteRenderer>();
		na = 1;
		newAlpha = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Left clear on destroy so a leftover flash does not cover the screen.
	/// </summary>
	void OnDestroy() {
		if (spriteCol!=null)
			spriteCol.color = new Color(1, 1, 1, 0);
	}

	/// <summary>
	/// true fades from clear to opaque and false from opaque to clear, over 3 seconds.
	/// </summary>
	public void FadeIn(bool inout = true) {
		if (inout) {
			newAlpha = 0;
			spriteCol.color = new Color(1, 1, 1, 0);
			StartCoroutine(FadeTo (100, 3));
		} else {
			newAlpha = 1;
			spriteCol.color = new Color(1, 1, 1, 1);
			StartCoroutine(FadeTo (0, 3));
		}
	}
	
	/// <summary>
	/// Moves newAlpha by 1 over aTime seconds, toward aValue.
	/// </summary>
	IEnumerator FadeTo(float aValue, float aTime)
  	{
	    float alpha = spriteCol.color.a;
		float t = 0;
		while (t<1)
	    {
	    	newAlpha += (aValue > alpha ? 1 : -1) * (Time.deltaTime / aTime);
	        spriteCol.color = new Color(1f, 1f, 1f, newAlpha);
	        yield return null;
	   		t += Time.deltaTime / aTime;
	    }
  	}
}
