namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

#pragma warning disable SA1602
    /// <summary>
    /// Bios bypass password status as reported in inventory
    /// </summary>
    [Serializable]
    [DataContract(Name = "BypassPassword")]
    public enum BypassPassword
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember(Value = "Unknown")]
        Unknown = 0,

        /// <summary>
        /// Reboot Bypass
        /// </summary>
        [EnumMember(Value = "RebootBypass")]
        RebootBypass = 1,

        /// <summary>
        /// Bypass password disabled
        /// </summary>
        [EnumMember(Value = "Disabled")]
        Disabled = 2,

        /// <summary>
        /// Bypassword not applicable
        /// </summary>
        [EnumMember(Value = "NotApplicable")]
        NotApplicable = 3,
    }
#pragma warning restore SA1602
}
