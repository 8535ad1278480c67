/*
 * Awards a "scoreup" object's score only once, using isScoreUp as the one-shot flag and skipping
 * objects flagged onDestroy. When the object is marked isEnd, the level completes with its parent.
 */
using UnityEngine;

public class ScoreTrigger : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D col)
	{
		if(col.tag == "scoreup" && col.gameObject.GetComponent<ScoreClass>().isScoreUp == false && col.gameObject.GetComponent<ScoreClass>().onDestroy == false)
		{
			col.gameObject.GetComponent<ScoreClass> ().isScoreUp = true;
			GameController.gc.ScoreUpTrigger (col.gameObject.GetComponent<ScoreClass>().score);
			if (col.gameObject.GetComponent<ScoreClass>().isEnd) {
				GameController.gc.CompleteGame (col.transform.parent.gameObject);
			}
		}
	}
}
