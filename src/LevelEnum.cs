/*
 * Nests an enum of six levels, valued 0 to 5 in listed order.
 */
using UnityEngine;

public class LevelEnum : MonoBehaviour
{
    public enum Levels { MountainHut, SylvanDesert, ColourPalette, SuperCity, MountainPass, SandyOasis};
}
