/*
 * Spins a world at xRotation, yRotation and zRotation degrees per second while
 * GameController.gc.canRotate is true and the game is running. When canRotate is false or the game
 * is over, the spin coasts towards a stop. While spinning, the stop timers copy the set speed for
 * each axis; they then decay. Nothing moves while paused.
 */
using UnityEngine;

// this script uses for rotating the 3D worlds
public class WorldRotation3D : MonoBehaviour {

    public float xRotation;
    public float yRotation;
    public float zRotation;

    /// <summary>
    /// Running angle totals, seeded from the starting rotation in Start. Angles are summed here and
    /// written to the transform, never read back from it.
    /// </summary>
    float xRotating;
    float yRotating;
    float zRotating;

    /// <summary>
    /// Until one normal spinning frame copies in the real speeds, a decay starts from 1 degree per
    /// second on each axis.
    /// </summary>
    float xStopTimer = 1;
    float yStopTimer = 1;
    float zStopTimer = 1;

    void Start () {
        xRotating = transform.localEulerAngles.x;
        yRotating = transform.localEulerAngles.y;
        zRotating = transform.localEulerAngles.z;
    }

    void Update()
    {

        if (!GameController.gc.pause)
        {
            // when player enters next world, world slowing down and stop. when player exit, game resume to rotate again
            if (GameController.gc.canRotate)
            {
                // when game over, worlds always stop rotate
                if (GameController.gc.gameover)
                {
                    
                    xStopTimer = Mathf.Lerp(xStopTimer, 0, Time.deltaTime); // these lines uses for slow down rotating, selecting to next world
                    yStopTimer = Mathf.Lerp(yStopTimer, 0, Time.deltaTime); // but game over we use these values to stop
                    zStopTimer = Mathf.Lerp(zStopTimer, 0, Time.deltaTime); // and when game over, we can use these values for that

                    

                    // A Lerp towards 0 by Time.deltaTime shrinks the speed by a factor of 1 -
                    // deltaTime per frame. At 60 frames per second the speed halves in about 41
                    // frames, roughly 0.7 seconds, and only ever approaches zero.
                    xRotating += xStopTimer * Time.deltaTime;
                    yRotating += yStopTimer * Time.deltaTime;
                    zRotating += zStopTimer * Time.deltaTime;

                    transform.localEulerAngles = new Vector3(xRotating, yRotating, zRotating);

                }
                else
                {
                    xRotating += xRotation * Time.deltaTime;
                    yRotating += yRotation * Time.deltaTime;
                    zRotating += zRotation * Time.deltaTime;
                    xStopTimer = xRotation;
                    yStopTimer = yRotation;
                    zStopTimer = zRotation;

                    transform.localEulerAngles = new Vector3(xRotating, yRotating, zRotating);
                }
            }
            else
            {
                xStopTimer = Mathf.Lerp(xStopTimer, 0, Time.deltaTime); // these lines uses for slow down rotating, selecting to next world
                yStopTimer = Mathf.Lerp(yStopTimer, 0, Time.deltaTime); // but game over we use these values to stop
                zStopTimer = Mathf.Lerp(zStopTimer, 0, Time.deltaTime); // and when game over, we can use these values for that



                xRotating += xStopTimer * Time.deltaTime;
                yRotating += yStopTimer * Time.deltaTime;
                zRotating += zStopTimer * Time.deltaTime;

                transform.localEulerAngles = new Vector3(xRotating, yRotating, zRotating);
            }

        }

       
    }
}
