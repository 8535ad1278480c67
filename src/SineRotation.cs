/*
 * Rocks the local z angle as startRot − sin(speed·t)·measure, where t restarts at startPosTimer on
 * each enable. t advances only after countTimer seconds of unpaused time have passed, and
 * stopOnGameOver also freezes it after game over. With abs, the angle stays on one side, between
 * startRot and startRot − |measure|.
 */
using UnityEngine;

public class SineRotation : MonoBehaviour {

	public float speed;
	public float measure;
	public float startRot;
	public float startPosTimer;

	float tempTimer;

	public float countTimer = 1f;
	float tempCounter;

	float yPosTemp;

	public bool stopOnGameOver;

	public bool abs;

	void OnEnable ()
	{
		// The starting angle is applied at once, so nothing jumps during the countTimer delay.
		tempTimer = startPosTimer;
		tempCounter = countTimer;
		if (abs)
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, startRot - Mathf.Abs(Mathf.Sin (speed * tempTimer) * measure));
		else
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, startRot - Mathf.Sin (speed * tempTimer) * measure);
	}

	void Update ()
	{
		if (stopOnGameOver) {
			if (GameController.gc.gameover == false) {
				if (!GameController.gc.pause) {
					// The delay counts down first; once it reaches zero, the rotation updates
					// every unpaused frame.
					if (tempCounter > 0)
						tempCounter -= Time.deltaTime;
					if (tempCounter <= 0) {
						tempTimer += Time.deltaTime;

						if (abs)
							transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, startRot - Mathf.Abs(Mathf.Sin (speed * tempTimer) * measure));
						else
							transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, startRot - Mathf.Sin (speed * tempTimer) * measure);
					}
				}
			}

		} else {

			// Same as the branch above, without the game-over check.
			if (!GameController.gc.pause) {
				if (tempCounter > 0)
					tempCounter -= Time.deltaTime;
				if (tempCounter <= 0) {
					tempTimer += Time.deltaTime;

					if (abs)
						transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, startRot - Mathf.Abs(Mathf.Sin (speed * tempTimer) * measure));
					else
						transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, startRot - Mathf.Sin (speed * tempTimer) * measure);
				}
			}
		}
	}
}
