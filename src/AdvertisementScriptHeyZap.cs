/*
 * Subclass of AdvertisementScript whose Update override only writes a log line every frame.
 */
using UnityEngine;
using Heyzap;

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
