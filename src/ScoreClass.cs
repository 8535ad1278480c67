/*
 * Holds the score data that ScoreTrigger reads and flags and that SpawnObstacles resets.
 */
using UnityEngine;

public class ScoreClass : MonoBehaviour {

	public int score = 10;
	public bool isScoreUp;
	public bool onDestroy;
	public bool isEnd;

}
