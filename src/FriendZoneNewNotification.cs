/*
 * Pops the notification in from zero to full scale on enable; RemoveNotif shrinks it back to zero,
 * then deactivates it.
 */
using UnityEngine;

public class FriendZoneNewNotification : MonoBehaviour
{
    void OnEnable()
    {
        transform.localScale = Vector2.zero;
        Go.to(transform, 0.5f, new GoTweenConfig().scale(1f, false).setEaseType(GoEaseType.BackOut));
    }

    public void RemoveNotif()
    {
        Go.to(transform, 0.5f, new GoTweenConfig().scale(0f, false).onComplete(OnRemove).setEaseType(GoEaseType.BackIn));
    }

    public void OnRemove(object obj)
    {
        gameObject.SetActive(false);
    }
}
