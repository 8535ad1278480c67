/*
 * Switches the backdrop to the world selected in ChangeWorld. Each child of this object is one
 * world's scenery, and skycolors holds the matching camera colour at the same index.
 * ChangeBackgrounds shrinks the backdrop, and AfterChangeBG then activates only the child at
 * worldIndex, fades the sky camera to its colour and scales everything back up. Awake collects the
 * children, starts at zero scale and runs one change, so the first world appears.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundChanger : MonoBehaviour
{
    public static BackgroundChanger bc;

    public GameObject sky;
    public List<GameObject> worlds = new List<GameObject>();

    public List<Color> skycolors = new List<Color>();//Add a color slot for each world and change color as you please
    public List<Color> textcolors = new List<Color>();//Add a color slot for each world and change color as you please

    private Color tempCol;

    void Awake()
    {
        bc = this;

        for (int i = 0; i < transform.childCount; i++)
        {
            worlds.Add(transform.GetChild(i).gameObject);
        }

        transform.localScale = Vector2.zero;

        ChangeBackgrounds();
    }

    public Color BGColor
    {
        get { return sky.GetComponent<Camera>().backgroundColor; }
        set
        {
            sky.GetComponent<Camera>().backgroundColor = value;
        }
    }

    public void ChangeBackgrounds()
    {
        // Killing running tweens first keeps rapid switches from finishing out of order.
        Go.killAllTweensWithTarget(transform);
        Go.to(transform, 0.3f, new GoTweenConfig()
            .scale(0f)
            .onComplete(new System.Action<AbstractGoTween>(AfterChangeBG))
            .setEaseType(GoEaseType.BackIn));
    }

    private void AfterChangeBG(object obj)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (ChangeWorld.change.worldIndex == i)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);

            }
        }

        // skycolors needs an entry for every world index, or this lookup throws.
        Go.to(sky.GetComponent<Camera>(), 1f, new GoTweenConfig().colorProp("backgroundColor", skycolors[ChangeWorld.change.worldIndex]).setEaseType(GoEaseType.Linear));

        tempCol = skycolors[ChangeWorld.change.worldIndex];
        Go.to(this, 1f, new GoTweenConfig()
            .colorProp("BGColor", tempCol).setEaseType(GoEaseType.Linear));
        Go.to(transform, 1f, new GoTweenConfig()
            .scale(1f).setEaseType(GoEaseType.BackOut));
    }
}
