/*
 * Moves a transform locally along sine curves driven by its own timer. The timer stops while
 * paused and, if stopOnGameOver is set, holds on game over. Note the crossed axes: xSin with
 * xDist/xSpeed moves y, and ySin with yDist/ySpeed moves x, each around the local position
 * captured in Awake.
 */
using UnityEngine;

public class SineMovement : MonoBehaviour {

	float xStartPos;
	float yStartPos;
	float timeTemp;
	float deltaTime;

	public bool xSin;
	public bool ySin;
	public bool xLerp;
	public bool yLerp;

	public float xDist;
	public float yDist;
	public float xSpeed;
	public float ySpeed;

	public bool rotateByDirection;

	float tempYLoc;

	public bool stopOnGameOver = true;

	void Awake ()
	{
		xStartPos = transform.localPosition.x;
		yStartPos = transform.localPosition.y;

	}

	void OnEnable ()
	{
		deltaTime = 0f;
	}

	void Update ()
	{
		if (!GameController.gc.pause) {
			// With stopOnGameOver on game over, the timer keeps its value, so the object stays at
			// its last offset.
			if (GameController.gc.gameover && stopOnGameOver)
				timeTemp = timeTemp;
			else
				timeTemp += Time.deltaTime;

			// Eases z rotation toward 0 while rising and toward 180 otherwise, comparing against
			// the previous frame's y.
			if (rotateByDirection && !GameController.gc.gameover) {
				if (transform.localPosition.y - tempYLoc > 0) {
					transform.localEulerAngles = Vector3.Lerp (transform.localEulerAngles, new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, 0f), Time.deltaTime);
				} else {
					transform.localEulerAngles = Vector3.Lerp (transform.localEulerAngles, new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, 180), Time.deltaTime);
				}
				tempYLoc = transform.localPosition.y;
			}

			if (xSin) {
				// With xLerp, the offset swings ±xDist around the start; without it, Abs keeps it
				// in 0..xDist, a one-sided bounce.
				if (xLerp) 
					transform.localPosition = new Vector3 (transform.localPosition.x, yStartPos + Mathf.Sin (timeTemp * xSpeed) * xDist, transform.localPosition.z);
				else
					transform.localPosition = new Vector3 (transform.localPosition.x, yStartPos + Mathf.Abs(Mathf.Sin (timeTemp * xSpeed)) * xDist, transform.localPosition.z);
			}
			if (ySin) {
				// The sine is subtracted, so a positive phase moves the object left of its start.
				if (yLerp) 
					transform.localPosition = new Vector3 (xStartPos - Mathf.Sin (timeTemp * ySpeed) * yDist, transform.localPosition.y, transform.localPosition.z);
				else
					transform.localPosition = new Vector3 (xStartPos - Mathf.Abs(Mathf.Sin (timeTemp * ySpeed)) * yDist, transform.localPosition.y, transform.localPosition.z);
			}

		}
	}
}
