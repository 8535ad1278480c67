/*
 * Pulses localScale around the scale captured in Start, on x, y or both, with amplitudes hDist/10
 * and vDist/10. Time stops while paused and, if stopOnGameover is set, after game over.
 */
using UnityEngine;

public class SineScale : MonoBehaviour {

	public bool vertical;
	public bool horizontal;
	public float vDist;
	public float hDist;
	public float vSpeed;
	public float hSpeed;

	float timer;

	public bool rand;
	float randNum;

	float xScale;
	float yScale;

	public bool stopOnGameover = true;


	void OnEnable ()
	{
		timer = 0f;
	}

	void Start ()
	{
		xScale = transform.localScale.x;
		yScale = transform.localScale.y;
		if (rand) {
			// The int overload gives a phase offset of 0 to 9 seconds, so random instances pulse
			// out of step.
			randNum = Random.Range (0, 10);
		} else {
			randNum = 0;
		}
	}

	void Update ()
	{

		if (!GameController.gc.pause && !(stopOnGameover && GameController.gc.gameover)) {
			timer += Time.deltaTime;
			if (vertical && horizontal) {
				// The clamp bounds match the sine's own range: for example, xScale 1 and hDist 2
				// give 0.8 to 1.2. Assigning a Vector2 sets z scale to 0.
				transform.localScale = new Vector2 (Mathf.Clamp (xScale + Mathf.Sin ((timer + randNum) * hSpeed) * hDist / 10, xScale - hDist / 10, xScale + hDist / 10),
					Mathf.Clamp (yScale + Mathf.Sin ((timer + randNum) * vSpeed) * vDist / 10, yScale - vDist / 10, yScale + vDist / 10)
				);
			} else if (vertical && !horizontal) {
				transform.localScale = new Vector2 (xScale,
					Mathf.Clamp (yScale + Mathf.Sin ((timer + randNum) * vSpeed) * vDist / 10, yScale - vDist / 10, yScale + vDist / 10));
			} else if (horizontal && !vertical) {
				transform.localScale = new Vector2 (Mathf.Clamp (xScale + Mathf.Sin ((timer + randNum) * hSpeed) * hDist / 10, xScale - hDist / 10, xScale + hDist / 10),
					yScale);

			}
		}
	}

}
