/*
 * Data-contract record of enclosure attributes with four nested enums, plain strings, numbers,
 * arrays and a DateTime. Every setter is protected, so outside code can only read an instance, and
 * values come from a subclass or from deserialization. Each single-valued member of value type has
 * a boolean named Is plus its name plus Null beside it, because such members cannot themselves
 * hold null. Each Name argument fixes the wire name, so renaming a C# property does not change the
 * serialized form.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.WindowsManagement
{
    [DataContract(Name = "Win32_SystemEnclosureModel")]
    [Serializable]
    
    public class Win32_SystemEnclosureModel
    {
        /// <summary>
        /// Under the data-contract serializer the wire form is the EnumMember string, so reordering
        /// members leaves it unchanged but shifts the underlying integers: NULL_ENUM_VALUE is 0,
        /// Other0 1, Unknown0 2, Desktop 3, and so on up to Sealed_Case_PC at 24.
        /// </summary>
        [DataContract(Name = "ChassisTypesValues")]
        [Serializable]
        public enum ChassisTypesValues
        {
            /// <summary>
            /// Being first, this is 0, so any field or array element of this type that is never
            /// assigned reads as NULL_ENUM_VALUE.
            /// </summary>
            [EnumMember(Value = "NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE,
            [EnumMember(Value = "Other0")]
            Other0,
            [EnumMember(Value = "Unknown0")]
            Unknown0,
            [EnumMember(Value = "Desktop")]
            Desktop,
            [EnumMember(Value = "Low_Profile_Desktop")]
            Low_Profile_Desktop,
            [EnumMember(Value = "Pizza_Box")]
            Pizza_Box,
            [EnumMember(Value = "Mini_Tower")]
            Mini_Tower,
            [EnumMember(Value = "Tower")]
            Tower,
            [EnumMember(Value = "Portable")]
            Portable,
            [EnumMember(Value = "Laptop")]
            Laptop,
            [EnumMember(Value = "Notebook")]
            Notebook,
            [EnumMember(Value = "Hand_Held")]
            Hand_Held,
            [EnumMember(Value = "Docking_Station")]
            Docking_Station,
            [EnumMember(Value = "All_in_One")]
            All_in_One,
            [EnumMember(Value = "Sub_Notebook")]
            Sub_Notebook,
            [EnumMember(Value = "Space_Saving")]
            Space_Saving,
            [EnumMember(Value = "Lunch_Box")]
            Lunch_Box,
            [EnumMember(Value = "Main_System_Chassis")]
            Main_System_Chassis,
            [EnumMember(Value = "Expansion_Chassis")]
            Expansion_Chassis,
            [EnumMember(Value = "SubChassis")]
            SubChassis,
            [EnumMember(Value = "Bus_Expansion_Chassis")]
            Bus_Expansion_Chassis,
            [EnumMember(Value = "Peripheral_Chassis")]
            Peripheral_Chassis,
            [EnumMember(Value = "Storage_Chassis")]
            Storage_Chassis,
            [EnumMember(Value = "Rack_Mount_Chassis")]
            Rack_Mount_Chassis,
            [EnumMember(Value = "Sealed_Case_PC")]
            Sealed_Case_PC,
        }


        /// <summary>
        /// A string outside these six values cannot be read back into this enum; NULL_ENUM_VALUE is
        /// 0 and Breach_Successful is 5.
        /// </summary>
        [DataContract(Name = "SecurityBreachValues")]
        [Serializable]
        public enum SecurityBreachValues
        {
            [EnumMember(Value = "NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE,
            [EnumMember(Value = "Other0")]
            Other0,
            [EnumMember(Value = "Unknown0")]
            Unknown0,
            [EnumMember(Value = "No_Breach")]
            No_Breach,
            [EnumMember(Value = "Breach_Attempted")]
            Breach_Attempted,
            [EnumMember(Value = "Breach_Successful")]
            Breach_Successful,
        }


        /// <summary>
        /// Same leading layout as SecurityBreachValues: NULL_ENUM_VALUE 0, Other0 1, Unknown0 2,
        /// then None 3, External_interface_locked_out 4 and External_interface_enabled 5.
        /// </summary>
        [DataContract(Name = "SecurityStatusValues")]
        [Serializable]
        public enum SecurityStatusValues
        {
            [EnumMember(Value = "NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE,
            [EnumMember(Value = "Other0")]
            Other0,
            [EnumMember(Value = "Unknown0")]
            Unknown0,
            [EnumMember(Value = "None")]
            None,
            [EnumMember(Value = "External_interface_locked_out")]
            External_interface_locked_out,
            [EnumMember(Value = "External_interface_enabled")]
            External_interface_enabled,
        }


        /// <summary>
        /// Unlike the other three enums, Unknown0 comes first and NULL_ENUM_VALUE last, so the
        /// default 0 is Unknown0 and NULL_ENUM_VALUE is 9.
        /// </summary>
        [DataContract(Name = "ServicePhilosophyValues")]
        [Serializable]
        public enum ServicePhilosophyValues
        {
            [EnumMember(Value = "Unknown0")]
            Unknown0,
            [EnumMember(Value = "Other0")]
            Other0,
            [EnumMember(Value = "Service_From_Top")]
            Service_From_Top,
            [EnumMember(Value = "Service_From_Front")]
            Service_From_Front,
            [EnumMember(Value = "Service_From_Back")]
            Service_From_Back,
            [EnumMember(Value = "Service_From_Side")]
            Service_From_Side,
            [EnumMember(Value = "Sliding_Trays")]
            Sliding_Trays,
            [EnumMember(Value = "Removable_Sides")]
            Removable_Sides,
            [EnumMember(Value = "Moveable")]
            Moveable,
            /// <summary>
            /// Adding a member before this one would raise its integer value, though not its
            /// serialized string.
            /// </summary>
            [EnumMember(Value = "NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE,
        }

        /// <summary>
        /// A bool stays false when missing from a payload, so false alone does not show whether a
        /// value was sent; the same holds for every bool, number and float member below.
        /// </summary>
        [DataMember(Name = "AudibleAlarm")]
        public bool AudibleAlarm { get; protected set; }
        
        /// <summary>
        /// Strings and arrays, unlike the value-type members, can be null themselves, and none of
        /// them has a matching Null flag.
        /// </summary>
        [DataMember(Name = "BreachDescription")]
        public string BreachDescription { get; protected set; }
        
        [DataMember(Name = "CableManagementStrategy")]
        public string CableManagementStrategy { get; protected set; }
        
        [DataMember(Name = "Caption")]
        public string Caption { get; protected set; }
        
        /// <summary>
        /// An array, so it may be null, empty or hold several values, and each element is written
        /// as its ChassisTypesValues string.
        /// </summary>
        [DataMember(Name = "ChassisTypes")]
        public ChassisTypesValues[] ChassisTypes { get; protected set; }
        
        [DataMember(Name = "CreationClassName")]
        public string CreationClassName { get; protected set; }
        
        /// <summary>
        /// Signed Int16, unlike the unsigned UInt16 of HeatGeneration and NumberOfPowerCords, so
        /// negative values can be stored here.
        /// </summary>
        [DataMember(Name = "CurrentRequiredOrProduced")]
        public Int16 CurrentRequiredOrProduced { get; protected set; }
        
        /// <summary>
        /// Depth, Height, Weight and Width are floats that read as 0 when missing, and each has its
        /// own Null flag.
        /// </summary>
        [DataMember(Name = "Depth")]
        public float Depth { get; protected set; }
        
        [DataMember(Name = "Description")]
        public string Description { get; protected set; }
        
        [DataMember(Name = "HeatGeneration")]
        public UInt16 HeatGeneration { get; protected set; }
        
        [DataMember(Name = "Height")]
        public float Height { get; protected set; }
        
        [DataMember(Name = "HotSwappable")]
        public bool HotSwappable { get; protected set; }
        
        /// <summary>
        /// DateTime is a value type, so when this member is missing it stays DateTime.MinValue
        /// rather than null.
        /// </summary>
        [DataMember(Name = "InstallDate")]
        public DateTime InstallDate { get; protected set; }
        
        /// <summary>
        /// The seventeen flags that follow are plain members; nothing in this type sets them or
        /// ties them to the values they are named after.
        /// </summary>
        [DataMember(Name = "IsAudibleAlarmNull")]
        public bool IsAudibleAlarmNull { get; protected set; }

        [DataMember(Name = "IsCurrentRequiredOrProducedNull")]
        public bool IsCurrentRequiredOrProducedNull { get; protected set; }

        [DataMember(Name = "IsDepthNull")]
        public bool IsDepthNull { get; protected set; }

        [DataMember(Name = "IsHeatGenerationNull")]
        public bool IsHeatGenerationNull { get; protected set; }

        [DataMember(Name = "IsHeightNull")]
        public bool IsHeightNull { get; protected set; }

        [DataMember(Name = "IsHotSwappableNull")]
        public bool IsHotSwappableNull { get; protected set; }

        [DataMember(Name = "IsInstallDateNull")]
        public bool IsInstallDateNull { get; protected set; }

        [DataMember(Name = "IsLockPresentNull")]
        public bool IsLockPresentNull { get; protected set; }

        [DataMember(Name = "IsNumberOfPowerCordsNull")]
        public bool IsNumberOfPowerCordsNull { get; protected set; }

        [DataMember(Name = "IsPoweredOnNull")]
        public bool IsPoweredOnNull { get; protected set; }

        [DataMember(Name = "IsRemovableNull")]
        public bool IsRemovableNull { get; protected set; }

        [DataMember(Name = "IsReplaceableNull")]
        public bool IsReplaceableNull { get; protected set; }

        [DataMember(Name = "IsSecurityBreachNull")]
        public bool IsSecurityBreachNull { get; protected set; }

        [DataMember(Name = "IsSecurityStatusNull")]
        public bool IsSecurityStatusNull { get; protected set; }

        [DataMember(Name = "IsVisibleAlarmNull")]
        public bool IsVisibleAlarmNull { get; protected set; }

        [DataMember(Name = "IsWeightNull")]
        public bool IsWeightNull { get; protected set; }

        [DataMember(Name = "IsWidthNull")]
        public bool IsWidthNull { get; protected set; }

        /// <summary>
        /// Like the other bool members, this has a separate Null flag, so a reader sees three
        /// states only by checking both members.
        /// </summary>
        [DataMember(Name = "LockPresent")]
        public bool LockPresent { get; protected set; }
        
        [DataMember(Name = "ManagementClassName")]
        public string ManagementClassName { get; protected set; }
        
        [DataMember(Name = "Manufacturer")]
        public string Manufacturer { get; protected set; }
        
        [DataMember(Name = "Model")]
        public string Model { get; protected set; }
        
        [DataMember(Name = "Name")]
        public string Name { get; protected set; }
        
        [DataMember(Name = "NumberOfPowerCords")]
        public UInt16 NumberOfPowerCords { get; protected set; }
        
        [DataMember(Name = "OriginatingNamespace")]
        public string OriginatingNamespace { get; protected set; }
        
        [DataMember(Name = "OtherIdentifyingInfo")]
        public string OtherIdentifyingInfo { get; protected set; }
        
        [DataMember(Name = "PartNumber")]
        public string PartNumber { get; protected set; }
        
        [DataMember(Name = "PoweredOn")]
        public bool PoweredOn { get; protected set; }
        
        [DataMember(Name = "Removable")]
        public bool Removable { get; protected set; }
        
        [DataMember(Name = "Replaceable")]
        public bool Replaceable { get; protected set; }
        
        /// <summary>
        /// A single enum value, unlike the ChassisTypes array; if it is never assigned it reads as
        /// NULL_ENUM_VALUE, because that member is 0.
        /// </summary>
        [DataMember(Name = "SecurityBreach")]
        public SecurityBreachValues SecurityBreach { get; protected set; }
        
        /// <summary>
        /// Defaults to NULL_ENUM_VALUE in the same way, and a string outside its six EnumMember
        /// values cannot be read back.
        /// </summary>
        [DataMember(Name = "SecurityStatus")]
        public SecurityStatusValues SecurityStatus { get; protected set; }
        
        [DataMember(Name = "SerialNumber")]
        public string SerialNumber { get; protected set; }
        
        /// <summary>
        /// A string array with no Null flag, so null, empty and populated are the only states a
        /// reader can see.
        /// </summary>
        [DataMember(Name = "ServiceDescriptions")]
        public string[] ServiceDescriptions { get; protected set; }
        
        /// <summary>
        /// Each element uses ServicePhilosophyValues, so an element that is never assigned reads as
        /// Unknown0, not NULL_ENUM_VALUE.
        /// </summary>
        [DataMember(Name = "ServicePhilosophy")]
        public ServicePhilosophyValues[] ServicePhilosophy { get; protected set; }
        
        [DataMember(Name = "SKU")]
        public string SKU { get; protected set; }
        
        [DataMember(Name = "SMBIOSAssetTag")]
        public string SMBIOSAssetTag { get; protected set; }
        
        [DataMember(Name = "Status")]
        public string Status { get; protected set; }
        
        [DataMember(Name = "Tag")]
        public string Tag { get; protected set; }
        
        /// <summary>
        /// A string array like ServiceDescriptions; nothing here ties its length to ChassisTypes.
        /// </summary>
        [DataMember(Name = "TypeDescriptions")]
        public string[] TypeDescriptions { get; protected set; }
        
        [DataMember(Name = "Version")]
        public string Version { get; protected set; }
        
        /// <summary>
        /// Paired with IsVisibleAlarmNull, which has its own setter, so the two can be set
        /// independently.
        /// </summary>
        [DataMember(Name = "VisibleAlarm")]
        public bool VisibleAlarm { get; protected set; }
        
        /// <summary>
        /// Weight and Width read as 0 when missing, the same as a stored zero, and differ only in
        /// their Null flags.
        /// </summary>
        [DataMember(Name = "Weight")]
        public float Weight { get; protected set; }
        
        [DataMember(Name = "Width")]
        public float Width { get; protected set; }


    }
}
