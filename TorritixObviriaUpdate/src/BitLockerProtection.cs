namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// BitLocker protection status.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BitLockerProtection")]
    public enum BitLockerProtection
    {
        /// <summary>
        /// BitLocker protection enabled
        /// </summary>
        [EnumMember(Value = "On")]
        On = 0,

        /// <summary>
        /// BitLocker protection disabled
        /// </summary>
        [EnumMember(Value = "Off")]
        Off = 1,

        /// <summary>
        /// BitLocker protection unavailable.
        /// </summary>
        [EnumMember(Value = "Unavailable")]
        Unavailable = 2,

        /// <summary>
        /// Status not applicable
        /// </summary>
        [EnumMember(Value = "NotApplicable")]
        NotApplicable = 3,

        /// <summary>
        /// Unknown BitLocker protection.
        /// </summary>
        [EnumMember(Value = "Unknown")]
        Unknown = 4,
    }
}
