using UnityEngine;

public class HighScoreFlag : MonoBehaviour
{
    private void OnEnable()
    {
        transform.position = GameController.gc.spawnPosition;
        transform.localScale = Vector2.one;
        //This object comes in pretty good every new game
        Go.to(transform, 1f, new GoTweenConfig().position(Vector2.zero).setEaseType(GoEaseType.BounceOut));
    }

    public void RemoveFlag()
    {
        Go.to(transform, 1f,
            new GoTweenConfig().scale(0).onComplete(OnCompleteFlag).setEaseType(GoEaseType.CircIn));
    }

    void OnCompleteFlag(object obj) //Hide the flag after it has shrunk
    {
        gameObject.SetActive(false);
    }
}
