/*
 * Overlay states as integer codes. Unknown is -1 and the others run from 1 to 4, so the enum's
 * default of 0 matches no member.
 */
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// When you call ShowCaptureOverlay to display the recording overlay you can
    /// retrieve the current state to show if you're recording or have stopped and
    /// are reviewing the clip.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4
    }
}
