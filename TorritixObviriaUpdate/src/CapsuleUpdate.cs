namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Bios Capsule Update
    /// </summary>
    [Serializable]
    [DataContract(Name = "CapsuleUpdate")]
    public enum CapsuleUpdate
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember(Value = "Unknown")]
        Unknown = 0,

        /// <summary>
        /// Capsule Update Enabled
        /// </summary>
        [EnumMember(Value = "Enabled")]
        Enabled = 1,

        /// <summary>
        /// Capsule Update Disabled
        /// </summary>
        [EnumMember(Value = "Disabled")]
        Disabled = 2,

        /// <summary>
        /// Not Applicable
        /// </summary>
        [EnumMember(Value = "NotApplicable")]
        NotApplicable = 3,
    }
}
