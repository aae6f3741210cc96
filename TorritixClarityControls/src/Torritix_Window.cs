using System.Windows;

namespace Torritix.Clarity.Controls
{
    /// <summary>
    /// The base window of the Torritix applications.
    /// </summary>
    public class Torritix_Window : Window
    {
        /// <summary>
        /// The name of the dialog being shown, for the application's records.
        /// </summary>
        public string DialogName { get; private set; }

        /// <summary>
        /// Shows the window as a modal dialog under the given name.
        /// </summary>
        public bool? ShowDialog(string dialogName)
        {
            DialogName = dialogName;
            return ShowDialog();
        }
    }
}
