/*
 * Keeps a static instance and reads the iOS major version from SystemInfo.operatingSystem.
 */
using UnityEngine;

public class NativeReviewRequest : MonoBehaviour
{
    #region Single
    public static NativeReviewRequest _Instance;

    private void Awake()
    {
        _Instance = this;
    }
    #endregion

    public static void RequestReview()
    {
    }

    public static float iOSVersion
    {
        get
        {
            float v = -1f;
            string str = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);

            // Only the text before the first dot is parsed. On unparsable text, TryParse writes 0
            // into v, so 0 is returned.
            float.TryParse(str.Split('.')[0], out v);
            return v;
        }
    }
}
