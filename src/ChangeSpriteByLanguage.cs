/*
 * Picks this object's sprite once, at Start, from the device's system language. Simplified Chinese
 * gets chSimple, Traditional Chinese gets chTrad, and every other language gets english. The
 * sprite goes to a UI Image when one exists, otherwise to a SpriteRenderer; if neither exists,
 * nothing changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSpriteByLanguage : MonoBehaviour
{
    public Sprite english;
    public Sprite chTrad;
    public Sprite chSimple;

    void Start()
    {
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            if (GetComponent<Image>() != null)
            {
                GetComponent<Image>().sprite = chSimple;
            }
            else if (GetComponent<SpriteRenderer>() != null)
            {
                GetComponent<SpriteRenderer>().sprite = chSimple;
            }
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            if (GetComponent<Image>() != null)
            {
                GetComponent<Image>().sprite = chTrad;
            }
            else if (GetComponent<SpriteRenderer>() != null)
            {
                GetComponent<SpriteRenderer>().sprite = chTrad;
            }
        }
        else
        {
            if (GetComponent<Image>() != null)
            {
                GetComponent<Image>().sprite = english;
            }
            else if (GetComponent<SpriteRenderer>() != null)
            {
                GetComponent<SpriteRenderer>().sprite = english;
            }
        }

    }

}
