// Stand-in for the NativeShare plugin: the component hands the text and a blank screenshot to the
// phone's share sheet, which prints what is shared.
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public void ShareScreenshotWithText(string text)
    {
        Debug.Log("Share sheet: \"" + text + "\" with screenshot.png");
    }
}
