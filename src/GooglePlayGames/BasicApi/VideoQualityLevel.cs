/*
 * Quality levels run from SD = 0 to FullHD = 3, with Unknown = -1, so a default value reads as SD.
 */
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Describes the quality of the video recording.
    /// </summary>
    public enum VideoQualityLevel
    {
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3
    }
}
