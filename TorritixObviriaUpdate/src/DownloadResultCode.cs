namespace Torritix.Obviria.Update
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Download result codes
    /// </summary>
    [DataContract(Name = "DownloadResultCode")]
    public enum DownloadResultCode
    {
        /// <summary>
        /// The pending download result code.
        /// </summary>
        [EnumMember(Value = "Pending")]
        Pending = -1,

        /// <summary>
        /// The succeeded download result code.
        /// </summary>
        [EnumMember(Value = "Succeeded")]
        Succeeded = 0,

        /// <summary>
        /// The downloading download result code.
        /// </summary>
        [EnumMember(Value = "Downloading")]
        Downloading = 1,

        /// <summary>
        /// The failed download result code.
        /// </summary>
        [EnumMember(Value = "Failed")]
        Failed = 2,

        /// <summary>
        /// The file not found download result code.
        /// </summary>
        [EnumMember(Value = "FileNotFound")]
        FileNotFound = 3,

        /// <summary>
        /// The invalid digital signature download result code.
        /// </summary>
        [EnumMember(Value = "InvalidDigitalSignature")]
        InvalidDigitalSignature = 4,

        /// <summary>
        /// The invalid checksum download result code.
        /// </summary>
        [EnumMember(Value = "InvalidChecksum")]
        InvalidChecksum = 5,

        /// <summary>
        /// The conference call in progress download result code.
        /// </summary>
        [EnumMember(Value = "ConferenceCallInProgress")]
        ConferenceCallInProgress = 6,

        /// <summary>
        /// The windows update in progress download result code.
        /// </summary>
        [EnumMember(Value = "WindowsUpdateInProgress")]
        WindowsUpdateInProgress = 7,

        /// <summary>
        /// The invalid file size download result code.
        /// </summary>
        [EnumMember(Value = "InvalidFileSize")]
        InvalidFileSize = 8,

        /// <summary>
        /// The BIOS password required download result code
        /// </summary>
        [EnumMember(Value = "BIOSPasswordRequired")]
        BIOSPasswordRequired = 9,
    }
}
