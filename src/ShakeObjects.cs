/*
 * Every intervalTime seconds runs a three-step tween chain on this object. It grows to scaleVal
 * and moves to positionVal over shakeTime1, punches the rotation towards rotationVal over
 * shakeTime2, then returns to startScale, startPos and startRot over shakeTime3. Start applies
 * those start values first, so each shake begins from them.
 */
using UnityEngine;
public class ShakeObjects : MonoBehaviour
{

    public float intervalTime;
    public Vector3 scaleVal;
    public Vector3 startScale;
    public Vector3 rotationVal;
    public Vector3 startRot;
    public Vector3 positionVal;
    public Vector3 startPos;
    public float shakeTime1;
    public float shakeTime2;
    public float shakeTime3;

    float tempTimer;

    void Start()
    {
        transform.localScale = startScale;
        transform.localEulerAngles = startRot;
        transform.localPosition = startPos;
    }

    void Update()
    {
        // The timer uses scaled time and resets to zero at each shake, so with intervalTime 3 the
        // first shake starts 3 seconds in.
        tempTimer += Time.deltaTime;
        if (tempTimer >= intervalTime)
        {
            tempTimer = 0;

            Go.to(transform, shakeTime1, new GoTweenConfig().scale(scaleVal, false).localPosition(positionVal, false).onComplete(OnScale1_Complete).setEaseType(GoEaseType.BackOut));
        }
    }

    public void OnScale1_Complete(object obj)
    {
        Go.to(transform, shakeTime2, new GoTweenConfig().localEulerAngles(rotationVal, false).setEaseType(GoEaseType.Punch).onComplete(OnRotateComplete));
    }

    public void OnRotateComplete(object obj)
    {
        Go.to(transform, shakeTime3, new GoTweenConfig().scale(startScale, false).localPosition(startPos, false).localEulerAngles(startRot, false).setEaseType(GoEaseType.BackIn));
    }

}
