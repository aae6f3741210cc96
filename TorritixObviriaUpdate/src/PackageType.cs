namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Plain text XML or compressed (Zip)
    /// </summary>
    [Serializable]
    [DataContract(Name = "PackageType")]
    public enum PackageType
    {
        /// <summary>
        /// uncompressed
        /// </summary>
        [EnumMember(Value = "Plain")]
        Plain = 0,

        /// <summary>
        /// zip
        /// </summary>
        [EnumMember(Value = "Zipped")]
        Zipped = 1,
    }
}
