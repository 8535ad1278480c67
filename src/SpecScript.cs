/*
 * Stretches a UI rect with the device's tilt. Smoothed x acceleration pulls the right edge in when
 * positive and the left edge in when negative, by |tempAcc|·scaleSize, while the other edge is
 * pinned to left or right.
 */
using UnityEngine;

public class SpecScript : MonoBehaviour {

	public float right;
	public float left;
	public float scaleSize;

	RectTransform defaultSpec;

	float tempAcc;

	void Start ()
	{
		defaultSpec = GetComponent<RectTransform> ();
	}

	void Update ()
	{
		// Lerping with 4·deltaTime smooths out sensor jitter.
		tempAcc = Mathf.Lerp (tempAcc, Input.acceleration.x, 4 * Time.deltaTime);

		if (tempAcc >= 0) {
			defaultSpec.offsetMin = new Vector2(left,defaultSpec.offsetMin.y);
			defaultSpec.offsetMax = new Vector2(-(tempAcc * scaleSize), defaultSpec.offsetMax.y);
		} else {
			defaultSpec.offsetMax = new Vector2(-right,defaultSpec.offsetMax.y);
			defaultSpec.offsetMin = new Vector2((-tempAcc * scaleSize), defaultSpec.offsetMin.y);
		}
	}
}
