/*
 * Destroys the parent EnemyClass obstacle of a touching scoreup collider during play with a
 * non-zero score, if its ScoreClass has isScoreUp set and onDestroy clear.
 */
using UnityEngine;

public class CallDestroyOnTrigger : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "scoreup" && !GameController.gc.gameover && col.GetComponent<ScoreClass>().isScoreUp && !col.GetComponent<ScoreClass>().onDestroy && GameController.gc.score != 0)
        {
            col.transform.parent.GetComponent<EnemyClass>().DestroyObstacle();
        }
    }
}
