namespace Torritix.Obviria.UserSettings.Configuration
{
    /// <summary>
    /// How the GUI application was started.
    /// </summary>
    public static class MVVOperatingMode
    {
        /// <summary>
        /// Whether the GUI is shown; null when not decided.
        /// </summary>
        public static bool? ShowGUI { get; set; }
    }
}
