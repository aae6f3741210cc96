/*
 * Data-contract record with one nested enum, in which every setter is protected, so instances are
 * filled by a subclass or by deserialization. Each numeric member sits beside a boolean whose name
 * starts with Is and ends with Null. Each Name argument fixes the wire name independently of the
 * C# property name.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.WindowsManagement
{
    [DataContract(Name = "Win32_EncryptableVolumeModel")]
    [Serializable]
    
    public class Win32_EncryptableVolumeModel
    {
        /// <summary>
        /// Written and read as the EnumMember strings rather than integers, so a string outside
        /// these four cannot be read back into the enum.
        /// </summary>
        [DataContract(Name = "VolumeTypeValues")]
        [Serializable]
        public enum VolumeTypeValues
        {
            [EnumMember(Value = "OSVolume")]
            OSVolume,
            [EnumMember(Value = "FixedDataVolume")]
            FixedDataVolume,
            [EnumMember(Value = "PortableDataVolume")]
            PortableDataVolume,
            /// <summary>
            /// Declared last, so its integer is 3, while a VolumeType that is never assigned
            /// defaults to 0, which is OSVolume, not NULL_ENUM_VALUE.
            /// </summary>
            [EnumMember(Value = "NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE,
        }

        [DataMember(Name = "ConversionStatus")]
        public UInt32 ConversionStatus { get; protected set; }

        [DataMember(Name = "DeviceID")]
        public string DeviceID { get; protected set; }
        
        [DataMember(Name = "DriveLetter")]
        public string DriveLetter { get; protected set; }
        
        [DataMember(Name = "EncryptionMethod")]
        public UInt32 EncryptionMethod { get; protected set; }
        
        [DataMember(Name = "IsConversionStatusNull")]
        public bool IsConversionStatusNull { get; protected set; }

        [DataMember(Name = "IsEncryptionMethodNull")]
        public bool IsEncryptionMethodNull { get; protected set; }

        /// <summary>
        /// The serializer matches this DataMember name exactly, doubled Is included, so changing it
        /// changes the wire format.
        /// </summary>
        [DataMember(Name = "IsIsVolumeInitializedForProtectionNull")]
        public bool IsIsVolumeInitializedForProtectionNull { get; protected set; }

        [DataMember(Name = "IsProtectionStatusNull")]
        public bool IsProtectionStatusNull { get; protected set; }

        [DataMember(Name = "IsVolumeInitializedForProtection")]
        public bool IsVolumeInitializedForProtection { get; protected set; }

        [DataMember(Name = "IsVolumeTypeNull")]
        public bool IsVolumeTypeNull { get; protected set; }

        [DataMember(Name = "ManagementClassName")]
        public string ManagementClassName { get; protected set; }

        [DataMember(Name = "OriginatingNamespace")]
        public string OriginatingNamespace { get; protected set; }
        
        [DataMember(Name = "PersistentVolumeID")]
        public string PersistentVolumeID { get; protected set; }
        
        [DataMember(Name = "ProtectionStatus")]
        public UInt32 ProtectionStatus { get; protected set; }
        
        [DataMember(Name = "VolumeType")]
        public VolumeTypeValues VolumeType { get; protected set; }
    }
}
