/*
 * Prints a value moving from min to max, then max every frame once duration has passed.
 */
using UnityEngine;

public class linearInterpolation : MonoBehaviour {
	public float min;
	public float max;
	public float duration;
	float t;
	void Start () {

	}

	void Update () {
		t += Time.deltaTime/duration;
		print( Mathf.Lerp(min, max, t).ToString());
	}

}
