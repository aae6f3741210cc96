namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Stage of an update operation
    /// </summary>
    [Serializable]
    [DataContract(Name = "ProgressStage")]
    public enum ProgressStage
    {
        /// <summary>
        /// Not Started
        /// </summary>
        [EnumMember(Value = "NotStarted")]
        NotStarted = 0,

        /// <summary>
        /// Checking for Updating Components.
        /// </summary>
        [EnumMember(Value = "CheckingUpdatingComponents")]
        CheckingUpdatingComponents = 1,

        /// <summary>
        /// Scanning.
        /// </summary>
        [EnumMember(Value = "Scanning")]
        Scanning = 2,

        /// <summary>
        /// Checking For Updates.
        /// </summary>
        [EnumMember(Value = "CheckingForUpdates")]
        CheckingForUpdates = 3,

        /// <summary>
        /// Downloading.
        /// </summary>
        [EnumMember(Value = "Downloading")]
        Downloading = 4,

        /// <summary>
        /// Extracting ADR cab.
        /// </summary>
        [EnumMember(Value = "ExtractingAdrCab")]
        ExtractingAdrCab = 5,

        /// <summary>
        /// Validating ADR cab.
        /// </summary>
        [EnumMember(Value = "ValidatingAdrCab")]
        ValidatingAdrCab = 6,

        /// <summary>
        /// Creating System Restore
        /// </summary>
        [EnumMember(Value = "CreatingSystemRestore")]
        CreatingSystemRestore = 7,

        /// <summary>
        /// Applying.
        /// </summary>
        [EnumMember(Value = "Applying")]
        Applying = 8,
    }
}
