/*
 * When the Player collides, launches the character through CharacterMovement with this spring's
 * force and spin settings, plays a boing sound, and tweens the spring up by dist from its current
 * local position over one second.
 */
using UnityEngine;

public class SpringTrigger : MonoBehaviour {

	public float springForce = 7f;
	public int spinCount = 1;
	public float timeToSpin = 0.2f;

	public float dist = 1f;

	void OnCollisionEnter2D (Collision2D col)
	{
		if (col.gameObject.tag == "Player") {
			CharacterMovement.cm.SpringForce (springForce, spinCount, timeToSpin);
			Go.to (transform, 1f, 
				new GoTweenConfig ()
					.localPosition (new Vector3 (transform.localPosition.x, transform.localPosition.y + dist, transform.localPosition.z), false)
					.setDelay (0.1f)
					.setEaseType(GoEaseType.SineInOut)
			);

			AudioLibrary.al.SpringBoingSound ();
		}
	}
}
