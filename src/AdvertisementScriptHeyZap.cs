/*
 * Subclass of AdvertisementScript whose Update override only writes a log line every frame.
 */
using UnityEngine;
using HeyzapAds;

public class AdvertisementScriptHeyZap : AdvertisementScript
{

    void Start()
    {
        
    }

    public override void Update()
    {
        Debug.Log("!");
    }
}
