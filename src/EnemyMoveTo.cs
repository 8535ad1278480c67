/*
 * Moves an object from a start pose to an end pose with a GoKit tween, optionally starting by
 * itself after a delay. OnEnable snaps back to the start pose and builds a fresh tween, so each
 * enable replays the move. Update counts the delay only on unpaused frames, then mirrors the
 * game's pause state onto the tween. At game over it destroys the tween when stopOnGameOver is
 * set.
 */
using UnityEngine;
public class EnemyMoveTo : MonoBehaviour
{

    public float moveTime = 5;
    public bool stopOnGameOver = true;
    public float delay;

    public bool startOnStart;
    float tempRot;
    Vector2 size;

    public Vector2 startPos, startRot;
    public Vector2 endPos, endRot;

    public GoEaseType ease;

    GoTween tween;
    GoTweenConfig config;

    bool complete;

    float delayTimer;

    bool start;

    private void OnEnable()
    {
        
        // Kills tweens left on this transform by an earlier enable before the pose is reset.
        Go.killAllTweensWithTarget(transform);
        transform.localPosition = startPos;
        transform.localEulerAngles = startRot;
        delayTimer = 0;
        start = false;
        config = new GoTweenConfig().setEaseType(ease).localPosition(endPos).localEulerAngles(endRot);
        tween = new GoTween(transform, moveTime, config);
        
    }
    public void StartMoving()
    {
        Go.addTween(tween);
        tween.play();
    }

    void Update()
    {
        if(!start && startOnStart && !GameController.gc.pause)
        {
            delayTimer += Time.deltaTime;
            if(delayTimer >= delay)
            {
                StartMoving();
                start = true;
            }
        }

        if(!GameController.gc.gameover || !stopOnGameOver)
        {
            if (GameController.gc.pause)
            {
                tween.pause();
            }
            else
            {
                tween.play();
            }
        }
        else
        {
            tween.destroy();
        }

    }
    
    
}
