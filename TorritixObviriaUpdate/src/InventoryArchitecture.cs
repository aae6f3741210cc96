namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Inventory Architecture
    /// </summary>
    [Serializable]
    [DataContract(Name = "Architecture")]
    public enum InventoryArchitecture
    {
        /// <summary>
        /// Unknown/Undefined Architecture
        /// </summary>
        [EnumMember(Value = "Undefined")]
        Undefined = 0,

        /// <summary>
        /// 32-bit Architecture
        /// </summary>
        [EnumMember(Value = "x86")]
        x86 = 1,

        /// <summary>
        /// 64-bit Architecture
        /// </summary>
        [EnumMember(Value = "x64")]
        x64 = 2,

        /// <summary>
        /// ARM64 Architecture
        /// </summary>
        [EnumMember(Value = "ARM64")]
        ARM64 = 3,
    }
}
