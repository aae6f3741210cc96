namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Criticality (importance) of the update.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Criticality")]
    public enum Criticality
    {
        /// <summary>
        /// The undefined importance.
        /// </summary>
        [EnumMember(Value = "Undefined")]
        Undefined = 0,

        /// <summary>
        /// The recommended importance.
        /// </summary>
        [EnumMember(Value = "Recommended")]
        Recommended = 1,

        /// <summary>
        /// The urgent importance.
        /// </summary>
        [EnumMember(Value = "Urgent")]
        Urgent = 2,

        /// <summary>
        /// The optional importance.
        /// </summary>
        [EnumMember(Value = "Optional")]
        Optional = 3,

        /// <summary>
        /// The security importance.
        /// </summary>
        [EnumMember(Value = "Urgent-Security Fix")]
        Security = 4,
    }
}
