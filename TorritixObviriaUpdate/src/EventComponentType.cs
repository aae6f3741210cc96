namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Component type of the Event
    /// </summary>
    [Serializable]
    [DataContract(Name = "EventComponentType")]
    public enum EventComponentType
    {
        /// <summary>
        /// BIOS
        /// </summary>
        [EnumMember(Value = "BIOS")]
        BIOS = 1,

        /// <summary>
        /// Driver
        /// </summary>
        [EnumMember(Value = "Driver")]
        Driver = 2,

        /// <summary>
        /// Firmware
        /// </summary>
        [EnumMember(Value = "Firmware")]
        Firmware = 3,

        /// <summary>
        /// Application
        /// </summary>
        [EnumMember(Value = "Application")]
        Application = 4,

        /// <summary>
        /// Utility
        /// </summary>
        [EnumMember(Value = "Utility")]
        Utility = 5,
    }
}
