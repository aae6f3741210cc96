/*
 * Holds a read-only set of BIOS values whose property names follow the WMI Win32_BIOS class,
 * shaped for data contract serialization. Every property has a public getter and a protected
 * setter, so outside code can only read values, while a subclass or a serializer fills them. Each
 * value-typed property that can be absent has a matching Is…Null flag, because a byte, ushort,
 * bool or DateTime cannot itself hold null. The nested enum gives the BIOS characteristics array a
 * fixed set of named values, serialized by name.
 */
namespace Torritix.Obviria.WindowsManagement
{
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// The contract name is pinned here, so renaming the CLR class does not change the serialized
    /// element name; the contract namespace still comes from the CLR namespace by default, so
    /// moving the class to another namespace does change the wire format. Members have no Order, so
    /// the data contract serializer writes them in alphabetical order of name, not in the order
    /// declared here.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="Win32_BIOSModel")]
    [System.SerializableAttribute()]
    public class Win32_BIOSModel
    {
        
        /// <summary>
        /// Holds zero or more enum values, not a bit mask, so a BIOS with several characteristics
        /// has several array entries. Nothing here assigns a default, so the array stays null until
        /// a setter runs, and readers must allow for that.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BiosCharacteristicsValues[] BiosCharacteristics
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// A string array, unlike the single-string Version and SMBIOSBIOSVersion below; it is null
        /// when never set, and nothing here ties its entries to those properties.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] BIOSVersion
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BuildNumber
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodeSet
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrentLanguage
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// A byte defaults to 0, so a 0 here cannot by itself tell a real zero from a missing
        /// value; IsEmbeddedControllerMajorVersionNull makes that distinction.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte EmbeddedControllerMajorVersion
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// Same rule as the major version: read IsEmbeddedControllerMinorVersionNull before
        /// trusting a 0.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte EmbeddedControllerMinorVersion
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificationCode
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// A count held as ushort, so it ranges from 0 to 65535; a missing value also reads as 0
        /// unless IsInstallableLanguagesNull is checked.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort InstallableLanguages
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// An unset DateTime reads as DateTime.MinValue, which serializes as an ordinary date;
        /// IsInstallDateNull is the only sign that no date was supplied.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime InstallDate
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// Each Is…Null flag pairs with the value property of the same stem and is true when that
        /// value is absent. Nothing in this class keeps a flag and its value in step, so whatever
        /// sets them must set both, and readers should test the flag first.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsEmbeddedControllerMajorVersionNull
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsEmbeddedControllerMinorVersionNull
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsInstallableLanguagesNull
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsInstallDateNull
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// Needed because PrimaryBIOS is a plain bool: without this flag a missing value and a real
        /// false both read as false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPrimaryBIOSNull
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsReleaseDateNull
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSMBIOSMajorVersionNull
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSMBIOSMinorVersionNull
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSMBIOSPresentNull
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSoftwareElementStateNull
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSystemBiosMajorVersionNull
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSystemBiosMinorVersionNull
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTargetOperatingSystemNull
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LanguageEdition
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// Like the other arrays, null until set. Nothing here relates its length to
        /// InstallableLanguages, so the two can disagree.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] ListOfLanguages
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// Together with OriginatingNamespace, a plain string with no Is…Null partner, since a
        /// string can already be null to mark absence.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ManagementClassName
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Manufacturer
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OriginatingNamespace
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OtherTargetOS
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// Read only together with IsPrimaryBIOSNull; false alone does not mean the value was
        /// reported as false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PrimaryBIOS
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// Same rule as InstallDate: DateTime.MinValue with IsReleaseDateNull true means no release
        /// date, not a real date.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ReleaseDate
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SerialNumber
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SMBIOSBIOSVersion
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// Major and minor are separate ushort fields, each with its own Is…Null flag, so one can
        /// be present while the other is missing. For example major 2 and minor 7 would combine as
        /// 2.7 only if the caller joins them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort SMBIOSMajorVersion
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort SMBIOSMinorVersion
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// Paired with IsSMBIOSPresentNull; check that flag before taking false as a reported
        /// value, since it is also the default.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SMBIOSPresent
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SoftwareElementID
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// A raw ushort with no enum of its own in this class, so code that interprets it must
        /// supply its own mapping; a 0 may be missing data per IsSoftwareElementStateNull.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort SoftwareElementState
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Status
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// Same shape as the embedded controller and SMBIOS version pairs, but typed byte, so
        /// values range from 0 to 255.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte SystemBiosMajorVersion
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte SystemBiosMinorVersion
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// A raw ushort code rather than an enum; OtherTargetOS is a separate string, and nothing
        /// here links the two.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort TargetOperatingSystem
        {
            get;
            protected set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Version
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// Members carry no explicit numbers, so each takes its declaration position from zero:
        /// Reserved is 0, Reserved0 is 1, Unknown0 is 2, BIOS_Characteristics_Not_Supported is 3,
        /// and so on. Serialization uses the EnumMember names, but any code that casts integers to
        /// this enum depends on that order, so inserting or moving a member shifts every value
        /// after it.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Name="BiosCharacteristicsValues")]
        [System.SerializableAttribute()]
        public enum BiosCharacteristicsValues
        {
            
            /// <summary>
            /// As the first member it is 0, the default of the enum, so an uninitialised
            /// BiosCharacteristicsValues variable reads as Reserved.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Reserved")]
            Reserved,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Reserved0")]
            Reserved0,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Unknown0")]
            Unknown0,
            
            /// <summary>
            /// Here, as for every member, the EnumMember Value equals the identifier, so the
            /// serialized text matches the C# name; changing either one alone would break round
            /// trips with data already written.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="BIOS_Characteristics_Not_Supported")]
            BIOS_Characteristics_Not_Supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="ISA_is_supported")]
            ISA_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="MCA_is_supported")]
            MCA_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="EISA_is_supported")]
            EISA_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="PCI_is_supported")]
            PCI_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="PC_Card_PCMCIA_is_supported")]
            PC_Card_PCMCIA_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Plug_and_Play_is_supported")]
            Plug_and_Play_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="APM_is_supported")]
            APM_is_supported,
            
            /// <summary>
            /// The trailing underscore is part of both the identifier and the serialized value, so
            /// data must carry it exactly as shown.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="BIOS_is_Upgradeable_Flash_")]
            BIOS_is_Upgradeable_Flash_,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="BIOS_shadowing_is_allowed")]
            BIOS_shadowing_is_allowed,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="VL_VESA_is_supported")]
            VL_VESA_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="ESCD_support_is_available")]
            ESCD_support_is_available,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Boot_from_CD_is_supported")]
            Boot_from_CD_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Selectable_Boot_is_supported")]
            Selectable_Boot_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="BIOS_ROM_is_socketed_")]
            BIOS_ROM_is_socketed_,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Boot_From_PC_Card_PCMCIA_is_supported")]
            Boot_From_PC_Card_PCMCIA_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="EDD_Enhanced_Disk_Drive_Specification_is_supported")]
            EDD_Enhanced_Disk_Drive_Specification_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Int_13h_Japanese_Floppy_for_NEC_9800_1_2mb_3_5_1k_Bytes_Sector_360_RPM_is_supported")]
            Int_13h_Japanese_Floppy_for_NEC_9800_1_2mb_3_5_1k_Bytes_Sector_360_RPM_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Int_13h_Japanese_Floppy_for_Toshiba_1_2mb_3_5_360_RPM_is_supported")]
            Int_13h_Japanese_Floppy_for_Toshiba_1_2mb_3_5_360_RPM_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Int_13h_5_25_360_KB_Floppy_Services_are_supported")]
            Int_13h_5_25_360_KB_Floppy_Services_are_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Int_13h_5_25_1_2MB_Floppy_Services_are_supported")]
            Int_13h_5_25_1_2MB_Floppy_Services_are_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Int_13h_3_5_720_KB_Floppy_Services_are_supported")]
            Int_13h_3_5_720_KB_Floppy_Services_are_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Int_13h_3_5_2_88_MB_Floppy_Services_are_supported")]
            Int_13h_3_5_2_88_MB_Floppy_Services_are_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Int_5h_Print_Screen_Service_is_supported")]
            Int_5h_Print_Screen_Service_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Int_9h_8042_Keyboard_services_are_supported")]
            Int_9h_8042_Keyboard_services_are_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Int_14h_Serial_Services_are_supported")]
            Int_14h_Serial_Services_are_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Int_17h_printer_services_are_supported")]
            Int_17h_printer_services_are_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Int_10h_CGA_Mono_Video_Services_are_supported")]
            Int_10h_CGA_Mono_Video_Services_are_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NEC_PC_98")]
            NEC_PC_98,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="ACPI_supported")]
            ACPI_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="USB_Legacy_is_supported")]
            USB_Legacy_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="AGP_is_supported")]
            AGP_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="I2O_boot_is_supported")]
            I2O_boot_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="LS_120_boot_is_supported")]
            LS_120_boot_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="ATAPI_ZIP_Drive_boot_is_supported")]
            ATAPI_ZIP_Drive_boot_is_supported,
            
            /// <summary>
            /// A C# identifier cannot begin with a digit, so the name carries a Val_ prefix, and
            /// its serialized value keeps that prefix too.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Val_1394_boot_is_supported")]
            Val_1394_boot_is_supported,
            
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Smart_Battery_supported")]
            Smart_Battery_supported,
            
            /// <summary>
            /// The last member, so it takes the highest implicit value; the data contract
            /// serializer fails on an enum value that has no EnumMember attribute, so any member
            /// added later needs one as well.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE,
        }
    }
}
