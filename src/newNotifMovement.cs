/*
 * On first enable, starts an endless ping-pong tween that rises five units above the current local
 * position and scales to 1.1.
 */
using UnityEngine;

public class newNotifMovement : MonoBehaviour
{
    public float time;
    GoTween tween;

    void OnEnable()
    {
        // The tween is kept, so later enables do not stack a second one.
        if (tween == null)
            tween = Go.to(
                transform, 
                time,
                new GoTweenConfig()
                .localPosition(new Vector3(transform.localPosition.x, transform.localPosition.y + 5, transform.localPosition.z))
                .setEaseType(GoEaseType.BackOut)
                .scale(1.1f)
                .setIterations(-1, GoLoopType.PingPong)
                );
    }
}
