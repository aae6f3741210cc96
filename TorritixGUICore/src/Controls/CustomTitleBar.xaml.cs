/*
 * Supplies minimize, maximize/restore and close buttons for whichever Window hosts this control;
 * each click handler finds that window by walking up the visual tree and changes its state.
 * Maximize and restore share one handler that swaps which of the two buttons shows and restyles
 * the close button, and close sets a static flag before closing the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Torritix.GUI.Core.Controls
{
    /// <summary>
    /// Interaction logic for CustomTitleBar.xaml
    /// </summary>
    public partial class CustomTitleBar : UserControl
    {
        /// <summary>
        /// Static, so every title bar shares one value; only Close sets it and nothing here clears
        /// it.
        /// </summary>
        public static bool SplashClosed;
        public CustomTitleBar()
        {
            InitializeComponent();
        }

        //helper methods

        private Window Window
        {
            get { return FindAncestorWindow<Window>(this); }
        }

        /// <summary>
        /// Recursive: returns the nearest visual ancestor assignable to T, or null once the top of
        /// the tree is passed without one.
        /// </summary>
        private static T FindAncestorWindow<T>(DependencyObject obj) where T : DependencyObject
        {
            var parent = VisualTreeHelper.GetParent(obj);

            if (parent == null) return null;
            var parentAsT = parent as T;
            return parentAsT ?? FindAncestorWindow<T>(parent);
        }

        //button event methods

        private void Minimize(object sender, RoutedEventArgs e)
        {
            Window.WindowState = WindowState.Minimized;
        }

        private void MaximizeOrRestore(object sender, RoutedEventArgs e)
        {
            switch (Window.WindowState)
            {
                case WindowState.Normal:
                    Window.WindowState = WindowState.Maximized;
                    btn_maximize.Visibility = Visibility.Collapsed;
                    btn_restore.Visibility = Visibility.Visible;
                    btn_close.Style = TryFindResource("TitleBarButtonStyle") as Style;
                    break;
                case WindowState.Maximized:
                    Window.WindowState = WindowState.Normal;
                    btn_maximize.Visibility = Visibility.Visible;
                    btn_restore.Visibility = Visibility.Collapsed;
                    btn_close.Style = TryFindResource("CloseButtonStyle") as Style;
                    break;
            }

        }

        private void Close(object sender, RoutedEventArgs e)
        {
            SplashClosed = true;
            Window.Close();
        }
    }
}
