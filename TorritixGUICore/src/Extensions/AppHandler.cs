/*
 * Static helpers for startup handling and alert dialogs. StartUpEventHandler decides from the
 * startup result whether the WPF application keeps running or shuts down with an exit code,
 * showing a localized alert first when another local instance is running. ShowWindowAlert looks up
 * the message text in application resources and passes it to ShowWindowAlertText, which picks a
 * localized title and shows the message box.
 */
using Torritix.App.Core.Utilities;
using Torritix.Obviria.Logger;
using System;
using System.Windows;

using Torritix.Clarity.Controls;

namespace Torritix.GUI.Core.Extensions
{
    public class AppHandler
    {
        private static readonly ILog _Logger = LogManager.GetLogger(typeof(AppHandler));
        /// <summary>
        /// Shutdown codes are the enum ordinals, so AlreadyRunning exits with 2.
        /// </summary>
        private enum ExitCode { Normal, RebootRequired, AlreadyRunning, InvalidSystem, InvalidArguments }

        public static void StartUpEventHandler(StartupResult startupResult, Application application)
        {
            try {
                switch (startupResult) {
                    case StartupResult.Success:
                    case StartupResult.RemoteScan:
                    case StartupResult.AutomationMode:
                        break;
                    // A duplicate remote scan exits without a dialog; the local duplicate below
                    // shows an alert first.
                    case StartupResult.AlreadyRunningRemoteScan:
                        application.Shutdown((int)ExitCode.AlreadyRunning);
                        break;
                    case StartupResult.AlreadyRunning:
                        ShowWindowAlert("localAppAlreadyRunning", application, MessageBoxImage.Exclamation);
                        application.Shutdown((int)ExitCode.AlreadyRunning);
                        break;
                    case StartupResult.CommandLineOPTIONSMissing:
                        break;
                    default:
                        // An unknown result throws into the catch below, which only logs it, so
                        // the application keeps running.
                        throw new ArgumentOutOfRangeException("startupResult");
                }
            }
            catch (Exception ex) {
                _Logger.Error("Error Occurred.", ex);
            }
        }

        public static bool IsExecuteNotification { get; set; }

        public static void ShowWindowAlertText(string text, Application application, MessageBoxImage msgBoxType = MessageBoxImage.Exclamation)
        {
            var title = string.Empty;
            // Error, Information and Question or Exclamation get localized titles. Any other type
            // keeps an empty title, and a missing resource leaves it null.
            switch (msgBoxType) {
                case MessageBoxImage.Error:
                    title = application.TryFindResource("localError") as string;
                    break;
                case MessageBoxImage.Information:
                    title = application.TryFindResource("localInformation") as string;
                    break;
                case MessageBoxImage.Question:
                case MessageBoxImage.Exclamation:
                    title = application.TryFindResource("localWarning") as string;
                    break;
            }
            
            // The icon is always Exclamation; msgBoxType only selects the title.
            Torritix_MessageBox.Show(title, text, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, false);
        }

        public static void ShowWindowAlert(string resourceKey, Application application, MessageBoxImage msgBoxType = MessageBoxImage.Exclamation)
        {
            var msg = application.TryFindResource(resourceKey) as string;
            // A missing or empty resource shows nothing.
            if (!string.IsNullOrEmpty(msg)) {
                ShowWindowAlertText(msg, application, msgBoxType);
            }
        }
    }
}
