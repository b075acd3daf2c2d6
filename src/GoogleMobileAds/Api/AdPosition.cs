namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Values for banner positioning.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions the banner at the top of the screen in portrait mode.
        /// </summary>
        Top,

        /// <summary>
        /// Positions the banner at the bottom of the screen in portrait mode.
        /// </summary>
        Bottom,

        /// <summary>
        /// Positions the banner at the top left corner of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Positions the banner at the top right corner of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Positions the banner at the bottom left corner of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Positions the banner at the bottom right corner of the screen.
        /// </summary>
        BottomRight
    }
}
