/*
 * Bobs the object along local y as sin(yspeed * t) * yMeasure, keeping x and z. t starts at
 * startPosTimer on enable and advances after the countTimer wait, while the game is neither over
 * nor paused.
 */
using UnityEngine;

public class Enemy_YAxisMovement : MonoBehaviour
{
    public float yMeasure;
    public float yspeed;
    public float startPosTimer;
    public float countTimer = 1f;
    private float tempTimer;
    private float tempCounter;
    private float yPosTemp;

    private void OnEnable()
    {
        tempTimer = startPosTimer;
        tempCounter = countTimer;
        transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Sin(yspeed * tempTimer) * yMeasure, transform.localPosition.z);
    }

    private void Update()
    {
        if (!GameController.gc.gameover && !GameController.gc.pause)
        {
            if (tempCounter > 0)
            {
                // On the frame the countdown reaches zero, the check below passes too, so motion
                // resumes in that same frame.
                tempCounter -= Time.deltaTime;
            }
            if (tempCounter <= 0)
            {
                tempTimer += Time.deltaTime;
                transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Sin(yspeed * tempTimer) * yMeasure, transform.localPosition.z);
            }
        }
    }
}
