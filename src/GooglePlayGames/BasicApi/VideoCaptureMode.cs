namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Describes the metadata for a video recording.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// This is the value sent if no mode is set in the result object.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// The video was saved to file using VideoCaptureResult.getFilePath()
        /// </summary>
        File = 0,

        /// <summary>
        /// NOT SUPPORTED IN UNITY!   <br />
        /// The video is streaming and can only be accessed using:
        /// <a href="https://developers.google.com/android/reference/com/google/android/gms/games/video/VideoCaptureResult.html#getResult()">VideoCaptureResult.getResult()</a>.
        /// <br />
        /// If you need to save the video the mode must be set to
        /// <a href="https://developers.google.com/android/reference/com/google/android/gms/games/video/VideoConfiguration.Builder.html#setVideoCaptureMode(int)">Stream.Mode.STREAM_TO_FILE</a>.
        /// Otherwise the video will not upload.
        /// </summary>
        Stream = 1
    }
}
