/*
 * Holds the shared activity and edition enums, plus constants for opening the BitLocker Control
 * Panel item, deferral limits, notification timing and the toast logo.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// No explicit values, so members number from 0 in declaration order; Idle is 0 and is the
    /// default of an unset field.
    /// </summary>
    public enum ActivityState
    {
        Idle,
        InvColUpdate,
        Scanning,
        DeterminingUpdates,
        Downloading,
        Installing,
        DetermineDriverCab,
        Extract,
        VerifyCab,
        InstallationScan,
        ApplyingUpdates
    }

    public enum ApplicationEdition
    {
        Undefined,
        TorritixCommandUpdate,
        TorritixUpdate
    }

    public class Constants
    {
        /// <summary>
        /// Passed to control.exe, whose /name switch opens the named Control Panel item.
        /// </summary>
        public const string ControlPanelBitLockerArgs = "/name Microsoft.BitLockerDriveEncryption";

        public const string ControlPanelExe = "control.exe";

        /// <summary>
        /// The generic value to convert corresponding hours set through settings file to minutes
        /// </summary>
        public const int DEFERRAL_CONVERT_HOUR_TO_MINUTES = 60;

        /// <summary>
        /// Force the notification to be shown if system dont reboot. This interval is used to trigger countdown timer before shutting down the system
        /// </summary>
        public const int FORCED_NOTIFICATION_SCHEDULE_MINUTES = 5;

        /// <summary>
        /// Custom format giving month and day, then 24-hour time, each part two digits.
        /// </summary>
        public const string TOAST_NOTIFICATION_TIMESTAMP = "MM/dd HH:mm";
        public const int MIN_DEFERRAL = 1;
        public const int MAX_DEFERRAL_COUNT = 9;
        public const int MAX_DEFERRAL_INTERVAL = 99;

        public const int DEFER_NOTIFICATION_EXPIRATION_TIME = 5;
        public const int SCHEDULE_REBOOT_TIME = 5;
        
        public const string LOGO_URI = "ms-appx:///Assets/Toast/app.ico";
    }

}
