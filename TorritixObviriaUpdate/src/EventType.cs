namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum of supported event types
    /// </summary>
    [Serializable]
    [DataContract(Name = "EventType")]
    public enum EventType
    {
        /// <summary>
        /// Update succeeded
        /// </summary>
        [EnumMember(Value = "UpdateComplete")]
        UpdateComplete = 0,

        /// <summary>
        /// Update failed
        /// </summary>
        [EnumMember(Value = "UpdateFailed")]
        UpdateFailed = 1,

        /// <summary>
        /// BIOS Updated
        /// </summary>
        [EnumMember(Value = "BIOSUpdated")]
        BiosUpdated = 2,
    }
}
