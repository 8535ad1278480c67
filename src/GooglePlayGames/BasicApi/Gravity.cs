namespace GooglePlayGames.BasicApi
{

    /// <summary>
    /// Gravity flags on Android. This exists because when you call PopupView.setGravity you
    /// can pass it one or more gravity constants. This lets you do this. Constants are taken
    /// directly from Gravity in Android.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// Gravity for the top of the view.
        /// </summary>
        TOP = 48,

        /// <summary>
        /// Gravity for the bottom of the view.
        /// </summary>
        BOTTOM = 80,

        /// <summary>
        /// Gravity for the left of the view.
        /// </summary>
        LEFT = 3,

        /// <summary>
        /// Gravity for the right of the view.
        /// </summary>
        RIGHT = 5,

        /// <summary>
        /// Gravity for the horizontal center of the view.
        /// </summary>
        CENTER_HORIZONTAL = 1
    }
}
