using System.Windows;
using System.Windows.Controls;

namespace Torritix.Clarity.Controls
{
    /// <summary>
    /// The title bar of a Torritix window: the window's title and, when HasClose is set, a close
    /// button that closes the window.
    /// </summary>
    public class Torritix_WindowHeader : DockPanel
    {
        #region Locals
        private readonly Button _closeButton = new Button { Content = "X", Visibility = Visibility.Collapsed };
        private readonly TextBlock _title = new TextBlock { Margin = new Thickness(8, 4, 8, 4) };
        #endregion

        public Torritix_WindowHeader()
        {
            SetDock(_closeButton, Dock.Right);
            Children.Add(_closeButton);
            Children.Add(_title);
            _closeButton.Click += (s, e) => Window.GetWindow(this)?.Close();
            Loaded += (s, e) => _title.Text = Window.GetWindow(this)?.Title;
        }

        /// <summary>
        /// Whether the header shows its close button.
        /// </summary>
        public bool HasClose
        {
            get { return _closeButton.Visibility == Visibility.Visible; }
            set { _closeButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }
    }
}
