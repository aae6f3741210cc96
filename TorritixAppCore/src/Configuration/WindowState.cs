namespace Torritix.App.Core.Configuration
{
    /// <summary>
    /// State of the main window, with the same names and values as WPF's WindowState, so the
    /// settings that store it can be read where WPF is missing.
    /// </summary>
    public enum WindowState
    {
        Normal = 0,
        Minimized = 1,
        Maximized = 2
    }
}
