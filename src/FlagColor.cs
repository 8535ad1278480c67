/*
 * On enable, tints the sprite with the text colour of the current world index.
 */
using UnityEngine;

public class FlagColor : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<SpriteRenderer>().color = BackgroundChanger.bc.textcolors[ChangeWorld.change.worldIndex];
    }
}
