namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Hashing algorithms for download verification
    /// </summary>
    [Serializable]
    [DataContract(Name = "HashAlogrithm")]
    public enum HashAlgorithm
    {
        /// <summary>
        /// Hash with MD5
        /// </summary>
        [EnumMember(Value = "Md5")]
        Md5 = 0,

        /// <summary>
        /// Hash with SHA-1
        /// </summary>
        [EnumMember(Value = "Sha1")]
        Sha1 = 1,

        /// <summary>
        /// Hash with SHA-256
        /// </summary>
        [EnumMember(Value = "Sha256")]
        Sha256 = 2,

        /// <summary>
        /// Hash with SHA-384
        /// </summary>
        [EnumMember(Value = "Sha384")]
        Sha384 = 3,

        /// <summary>
        /// Hash with SHA-512
        /// </summary>
        [EnumMember(Value = "Sha512")]
        Sha512 = 4,
    }
}
