using System.Windows;

namespace Torritix.Clarity.Controls
{
    /// <summary>
    /// The message box of the Torritix applications.
    /// </summary>
    public static class Torritix_MessageBox
    {
        /// <summary>
        /// Shows a message box and returns the button the user chose; topmost keeps it above
        /// every other window.
        /// </summary>
        public static MessageBoxResult Show(string title, string text, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, bool topmost)
        {
            return MessageBox.Show(text, title, button, icon, defaultResult, topmost ? MessageBoxOptions.DefaultDesktopOnly : MessageBoxOptions.None);
        }
    }
}
