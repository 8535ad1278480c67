/*
 * Names of the friend characters; FriendsClass shows each name's ToString() as its label.
 */
using UnityEngine;

public class FriendNameEnum : MonoBehaviour
{
    public enum Friends { bobo, zyzo, lulu, zeon, feta, rbow, boxe, kody, eras, pigy, maxx, nana, tisa, knox};
}
