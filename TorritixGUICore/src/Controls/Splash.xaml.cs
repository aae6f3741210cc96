/*
 * Fills the startup splash. The constructor writes the footer text and, only when ShowGUI has a
 * value, calls Load. Load shows the product line and, for a headless run that is not executing a
 * notification, swaps the spinner for a managed-by-organization message.
 */
using System;
using System.Reflection;
using System.Windows.Controls;
using Torritix.Obviria.UserSettings.Configuration;
using Torritix.GUI.Core.Extensions;

namespace Torritix.GUI.Core.Controls
{
    /// <summary>
    /// Interaction logic for Splash.xaml
    /// </summary>
    public partial class Splash : UserControl
    {
        public Splash()
        {
            InitializeComponent();
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            txtBlock_version.Text = $"Version {version.Major}.{version.Minor}.{version.Build}";
            txtBlock_copyrightInfo.Text = $"© {DateTime.Now.Year} Torritix Inc.";
            if (MVVOperatingMode.ShowGUI != null)
            {
                Load();
            }
        }
        
        private void Load()
        {       
                            
                txtBlock_dcdm.Text = "Torritix Client Device Manager | Update";                
                txtBlock_dcdm.Visibility = System.Windows.Visibility.Visible;
                // ShowGUI is compared with null and with false, so only an explicit false counts
                // as headless; null skips Load entirely.
                if (MVVOperatingMode.ShowGUI == false && !AppHandler.IsExecuteNotification)
                {
                    txtBlock_headless.Text = "This application settings are managed by your organization";
                    txtBlock_headless.Visibility = System.Windows.Visibility.Visible;
                    localSpinner.Visibility = System.Windows.Visibility.Collapsed;
                }
                
                rowHeight.Height=new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
                UpdateLayout();
        }
    }
}
