namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Bios password status as returned by inventory
    /// </summary>
    [Serializable]
    [DataContract(Name = "BiosPasswordStatus")]
    public enum BiosPasswordStatus
    {
        /// <summary>
        /// The bios password unknown
        /// </summary>
        [EnumMember(Value = "Unknown")]
        Unknown = 0,

        /// <summary>
        /// The bios password set
        /// </summary>
        [EnumMember(Value = "PasswordSet")]
        PasswordSet = 1,

        /// <summary>
        /// The bios password not set.
        /// </summary>
        [EnumMember(Value = "PasswordNotSet")]
        PasswordNotSet = 2,

        /// <summary>
        /// Status not applicable
        /// </summary>
        [EnumMember(Value = "NotApplicable")]
        NotApplicable = 3,
    }
}
