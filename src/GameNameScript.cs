/*
 * Animates the letters of the game name on the loading screen. Each letter gets a random
 * light-grey tint and scales in with a slight stagger; AnimateNameOut scales them back to zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameNameScript : MonoBehaviour
{
    public List<GameObject> gos;

    // Use this for initialization
    void Start()
    {
        AnimateNameIn();
    }

    public void AnimateNameIn() //Game name animate during loading
    {
        for (int i = 0; i < gos.Count; i++)
        {
            // With hue and saturation fixed at 0 and value between 0.8 and 1, each letter gets a
            // random grey close to white.
            gos[i].GetComponent<Image>().color = UnityEngine.Random.ColorHSV(0f, 0f, 0f, 0f, .8f, 1f);
            // A delay of i*0.01 s staggers the letters; for example, the tenth letter (i = 9)
            // starts 0.09 s after the first.
            Go.to(gos[i].transform, .5f, new GoTweenConfig().scale(1).setEaseType(GoEaseType.BackOut).setDelay(i*.01f));
        }
    }

    public void AnimateNameOut() //Game name animate after loaded
    {
        for (int i = 0; i < gos.Count; i++)
        {
            Go.to(gos[i].transform, .5f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn).setDelay(i*.01f));
        }
    }
}
