/*
 * Adjusts a UI element or a camera for a few screen aspect ratios. CalculateAspect classifies
 * Camera.main's aspect, and Awake then applies the matching inspector position or scale when
 * changePos is set, and a fixed orthographic size when changeCamSize is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatioChecker : MonoBehaviour
{
    enum Aspects
    {
        iPhoneX,
        ratio3X4,
        ratio2X3,
        ratioNull
    }

    Aspects mainAspect;
    public bool changePos;
    [Header("iPhoneX")]
    public Vector2 iPhoneXPos;
    [Header("3:4")]
    public Vector3 aspect3X4Scale;
    [Header("2:3")]
    public Vector3 aspect2X3Scale;

    [Header("CamSize")]
    public bool changeCamSize;

    void Awake()
    {
        // A false result means no ratio matched. This keeps the default mainAspect, iPhoneX, from
        // being applied in that case.
        if (CalculateAspect() && changePos)
        {
            switch (mainAspect)
            {
                case Aspects.iPhoneX:
                    GetComponent<RectTransform>().anchoredPosition = iPhoneXPos;
                    break;
                case Aspects.ratio2X3:
                    transform.localScale = aspect2X3Scale;
                    break;
                case Aspects.ratio3X4:
                    transform.localScale = aspect3X4Scale;
                    break;
                default:
                    break;
            }
            
        }

        if (CalculateAspect() && changeCamSize)
        {
            if (mainAspect == Aspects.iPhoneX)
            {
                GetComponent<Camera>().orthographicSize = 5.3f;
            }
            else if(mainAspect == Aspects.ratio3X4 || mainAspect == Aspects.ratio2X3)
            {
                // Both the 3:4 and the 2:3 classes share the size 4.
                GetComponent<Camera>().orthographicSize = 4f;
            }
        }
    }

    bool CalculateAspect()
    {
        // The aspect is truncated to two decimals. For example, 1125/2436 ≈ 0.4618 becomes 0.46
        // and selects iPhoneX, 1.3333 becomes 1.33 for 3:4, and 0.6666 becomes 0.66 for 2:3, so
        // each class is matched in both orientations.
        var ratio = Mathf.Floor(Camera.main.aspect * 100) / 100;
        if (ratio / 0.46f == 1 || ratio / 2.16f == 1 || (Screen.width == 2436 && Screen.height == 1125))
        {
            mainAspect = Aspects.iPhoneX;
            return true;
        }
        else if (ratio / 0.75f == 1 || ratio / 1.33f == 1)
        {
            mainAspect = Aspects.ratio3X4;
            return true;
        }
        else if (ratio / 0.66f == 1 || ratio / 1.5f == 1)
        {
            mainAspect = Aspects.ratio2X3;
            return true;
        }
        return false;
    }
}
