/*
 * Manages an obstacle built from its children. Awake records each child's local position and scale
 * and finds the star under the child named StarHolder. OnEnable can reactivate every child.
 * DestroyObstacle tweens each child in turn to (0, 1.4), and AfterDestroy then resets and
 * deactivates the obstacle. SetStar shows or hides the star and records the choice in isStared.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyClass : MonoBehaviour
{
    public List<Vector2> childPos;
    public List<Vector2> childScale;
    public GameObject star;
    public int objIndex;
    public bool isStared;
    public bool activeOnEnable;
    private int scoreFlagIndex;
    private int tempIndex;

    private void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "StarHolder")
            {
                // Takes StarHolder's first child; if several children are named StarHolder, the
                // last one found wins.
                star = transform.GetChild(i).GetChild(0).gameObject;
            }
            childPos.Add(transform.GetChild(i).transform.localPosition);
            childScale.Add(transform.GetChild(i).transform.localScale);
        }
    }

    private void OnEnable()
    {
        if (activeOnEnable)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    public void DestroyObstacle()
    {
        tempIndex = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            tempIndex++;
            if (transform.GetChild(i).GetComponent<ScoreClass>() != null)
            {
                transform.GetChild(i).GetComponent<ScoreClass>().onDestroy = true;
            }
            Go.killAllTweensWithTarget(transform.GetChild(i));
            // Only the last child's tween gets the callback. All tweens last 0.8 s and start i *
            // 0.1 s apart, so the last one ends last. For example, child 3 of 4 starts at 0.3 s,
            // and AfterDestroy runs only after every child has moved.
            if (i != transform.childCount - 1)
            {
                Go.to(transform.GetChild(i), 0.8f, new GoTweenConfig().localPosition(new Vector2(0f, 1.4f), false).setDelay(i * 0.1f).setEaseType(GoEaseType.BackIn));
            }
            else
            {
                Go.to(transform.GetChild(i), 0.8f, new GoTweenConfig().localPosition(new Vector2(0f, 1.4f), false).onComplete(AfterDestroy).setDelay(i * 0.1f).setEaseType(GoEaseType.BackIn));
            }
        }
    }

    private void AfterDestroy(AbstractGoTween obj)
    {
        transform.localPosition = Vector2.zero;
        transform.rotation = transform.parent.rotation;
        gameObject.SetActive(false);
    }

    public void SetStar(bool haveStar)
    {
        if (haveStar)
        {
            isStared = true;
            star.SetActive(true);
        }
        else
        {
            isStared = false;
            star.SetActive(false);
        }
    }
}
