/*
 * Resets the parent character's jump when this trigger enters any collider other than the listed
 * marker and pickup tags or a spring, and only while the game is not over.
 */
using UnityEngine;

public class ResetJump : MonoBehaviour {


	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag != "tutorialCol" && col.tag != "worldMag" && col.tag != "scoreup" && col.tag != "star" && col.tag != "scoretrigger" && col.tag != "timeWarp" && !IsSpring (col.gameObject) && !GameController.gc.gameover)
			transform.parent.gameObject.GetComponent<CharacterMovement> ().ResetJump (true);

	}

	bool IsSpring (GameObject go)
	{
		if (go.GetComponent<SpringTrigger> () != null)
			return true;
		return false;
	}

}
