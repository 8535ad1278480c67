/*
 * Sets the z rotation to yspeed times a timer. The timer starts at startPosTimer on enable and
 * advances only after a countTimer-second wait, while the game is neither over nor paused.
 */
using UnityEngine;

public class Enemy_Circle_Rotation : MonoBehaviour
{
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

        // Applies the starting angle at once; for example, yspeed 90 and startPosTimer 2 give 180
        // degrees.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, yspeed * tempTimer);
    }

    private void Update()
    {
        if (!GameController.gc.gameover && !GameController.gc.pause)
        {
            if (tempCounter > 0)
            {
                tempCounter -= Time.deltaTime;
            }
            if (tempCounter <= 0)
            {
                tempTimer += Time.deltaTime;
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, yspeed * tempTimer);
            }
        }
    }
}
