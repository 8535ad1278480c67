/*
 * Drops Time.timeScale to 0.1 the first time a Player-tagged collider enters the trigger after
 * enabling, and sets it back to 1 when timer runs out or the game is over.
 */
using UnityEngine;

public class TimeWarp : MonoBehaviour {

    bool isWarp;
    public float timer;
    float tempTimer;
    private void OnEnable()
    {
        isWarp = false;
        tempTimer = timer;
    }
    void Update()
    {
        if (isWarp && !GameController.gc.gameover && !GameController.gc.pause)
        {
            // Time.deltaTime is scaled, so at 0.1 a timer of 0.5 takes about 5 real seconds; the
            // countdown stops while paused.
            tempTimer -= Time.deltaTime;
            if (tempTimer < 0)
            {
                Time.timeScale = 1;
            }
        }
        else if (GameController.gc.gameover)
        {
            Time.timeScale = 1;
        }
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            if (isWarp == false)
            {
                Time.timeScale = 0.1f;
                isWarp = true;
            }
        }
    }
}
