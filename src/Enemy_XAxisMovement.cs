/*
 * Swings the z rotation as a sine wave, angle = sin(xSpeed * t) * xMeasure. t starts at
 * startPosTimer on enable and advances only after countTimer seconds, while the game is neither
 * over nor paused.
 */
using UnityEngine;

public class Enemy_XAxisMovement : MonoBehaviour
{
    public float xMeasure;
    public float xSpeed;
    public float startPosTimer;
    public float countTimer = 1f;
    private float tempTimer;
    private float tempCounter;

    private void OnEnable() {
        tempTimer = startPosTimer;
        tempCounter = countTimer;
        // Applies the starting phase at once; for example, startPosTimer 0 gives angle 0, the
        // centre of the swing between -xMeasure and +xMeasure.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, Mathf.Sin(xSpeed * tempTimer) * xMeasure);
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
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, Mathf.Sin(xSpeed * tempTimer) * xMeasure);
            }
        }
    }
}
