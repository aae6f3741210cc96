namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Apply result codes
    /// </summary>
    [Serializable]
    [DataContract(Name = "ApplyResultCode")]
    public enum ApplyResultCode
    {
        /// <summary>
        /// The pending apply result code.
        /// </summary>
        [EnumMember(Value = "Pending")]
        Pending = -1,

        /// <summary>
        /// The succeeded apply result code.
        /// </summary>
        [EnumMember(Value = "Succeeded")]
        Succeeded = 0,

        /// <summary>
        /// The exited with errors apply result code.
        /// </summary>
        [EnumMember(Value = "ExitedWithErrors")]
        ExitedWithErrors = 1,

        /// <summary>
        /// The failed apply result code.
        /// </summary>
        [EnumMember(Value = "Failed")]
        Failed = 2,

        /// <summary>
        /// The rebooting system apply result code.
        /// </summary>
        [EnumMember(Value = "RebootingSystem")]
        RebootingSystem = 3,

        /// <summary>
        /// The requires reboot apply result code.
        /// </summary>
        [EnumMember(Value = "RequiresReboot")]
        RequiresReboot = 4,

        /// <summary>
        /// The not applicable apply result code.
        /// </summary>
        [EnumMember(Value = "NotApplicable")]
        NotApplicable = 5,

        /// <summary>
        /// The missing dependency apply result code.
        /// </summary>
        [EnumMember(Value = "MissingDependency")]
        MissingDependency = 6,

        /// <summary>
        /// The file not found apply result code.
        /// </summary>
        [EnumMember(Value = "FileNotFound")]
        FileNotFound = 7,

        /// <summary>
        /// The invalid digital signature apply result code.
        /// </summary>
        [EnumMember(Value = "InvalidDigitalSignature")]
        InvalidDigitalSignature = 8,

        /// <summary>
        /// The invalid checksum apply result code.
        /// </summary>
        [EnumMember(Value = "InvalidChecksum")]
        InvalidChecksum = 9,

        /// <summary>
        /// The power adapter required apply result code.
        /// </summary>
        [EnumMember(Value = "PowerAdapterRequired")]
        PowerAdapterRequired = 10,

        /// <summary>
        /// The bit locker in use apply result code.
        /// </summary>
        [EnumMember(Value = "BitLockerAndTpmInUse")]
        BitLockerAndTpmInUse = 11,

        /// <summary>
        /// The cancelled apply result code.
        /// </summary>
        [EnumMember(Value = "Cancelled")]
        Cancelled = 12,

        /// <summary>
        /// The pending self update apply result code.
        /// </summary>
        [EnumMember(Value = "PendingSelfUpdate")]
        PendingSelfUpdate = 13,
    }
}
