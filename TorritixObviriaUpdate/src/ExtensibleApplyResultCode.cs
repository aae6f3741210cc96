namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Extensible ApplyResultCode
    /// </summary>
    public enum ExtensibleApplyResultCode
    {
        /// <summary>
        /// The pending apply result code.
        /// </summary>
        Pending = -1,

        /// <summary>
        /// The succeeded apply result code.
        /// </summary>
        Succeeded = 0,

        /// <summary>
        /// The exited with errors apply result code.
        /// </summary>
        ExitedWithErrors = 1,

        /// <summary>
        /// The failed apply result code.
        /// </summary>
        Failed = 2,

        /// <summary>
        /// The rebooting system apply result code.
        /// </summary>
        RebootingSystem = 3,

        /// <summary>
        /// The requires reboot apply result code.
        /// </summary>
        RequiresReboot = 4,

        /// <summary>
        /// The not applicable apply result code.
        /// </summary>
        NotApplicable = 5,

        /// <summary>
        /// The missing dependency apply result code.
        /// </summary>
        MissingDependency = 6,

        /// <summary>
        /// The file not found apply result code.
        /// </summary>
        FileNotFound = 7,

        /// <summary>
        /// The invalid digital signature apply result code.
        /// </summary>
        InvalidDigitalSignature = 8,

        /// <summary>
        /// The invalid checksum apply result code.
        /// </summary>
        InvalidChecksum = 9,

        /// <summary>
        /// The power adapter required apply result code.
        /// </summary>
        PowerAdapterRequired = 10,

        /// <summary>
        /// The bit locker in use apply result code.
        /// </summary>
        BitLockerAndTpmInUse = 11,

        /// <summary>
        /// The cancelled apply result code.
        /// </summary>
        Cancelled = 12,

        /// <summary>
        /// Pending self update apply result code.
        /// </summary>
        PendingSelfUpdate = 13,

        /// <summary>
        /// Incorrect BIOS password
        /// </summary>
        IncorrectBIOSPassword = 14,

        /// <summary>
        /// Conference Call In Progress
        /// </summary>
        ConferenceCallInProgress = 15,

        /// <summary>
        /// Windows Update In Progress
        /// </summary>
        WindowsUpdateInProgress = 16,

        /// <summary>
        /// Invalid File Size
        /// </summary>
        InvalidFileSize = 17,

        /// <summary>
        /// DownloadFailed
        /// </summary>
        DownloadFailed = 18,

        /// <summary>
        /// BIOS password required
        /// </summary>
        BIOSPasswordRequired = 19,

        /// <summary>
        /// Unknown Code
        /// </summary>
        UnknownCode = int.MaxValue
    }
}
