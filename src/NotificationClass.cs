/*
 * While the game is over, punches this object's scale once every two seconds of
 * GameMaster.gamePlayTimer, timed from when it was enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NotificationClass : MonoBehaviour
{
    float timer;

    void OnEnable()
    {
        timer = GameMaster.gamePlayTimer;
    }

    void Update()
    {
        if (GameMaster.gamePlayTimer - timer > 2f)
        {
            if (GameController.gc.gameover)
            {
                Go.to(transform, 1f, new GoTweenConfig().scale(0, false).setEaseType(GoEaseType.Punch));

                timer = GameMaster.gamePlayTimer;
            }
        }
    }
}
