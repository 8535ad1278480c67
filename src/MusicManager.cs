/*
 * Static handle whose SetMusic restarts the AudioManager on this object.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public static MusicManager mm;

    void Awake()
    {
        mm = this;
    }

    public void SetMusic()
    {
        GetComponent<AudioManager>().StopAndStart();
    }
}
