/*
 * Holds one snapshot of an operating system's reported properties as a WCF data contract that
 * DataContractSerializer writes and reads by the names in the DataMember attributes, which here
 * always equal the property names. No constructor or method assigns anything, so values arrive
 * only through a derived class using the protected setters or through deserialization. Value-type
 * members cannot hold null, so each is paired by name with an Is...Null boolean, and a reader must
 * check that flag before trusting the value. Strings and the MUILanguages array show absence with
 * null instead. Most nested enums also end in a NULL_ENUM_VALUE member, so an enum property can
 * mark a missing value through its flag or through that member. Enums travel as their EnumMember
 * strings, so renumbering a member leaves the wire unchanged, while changing a Value string breaks
 * every peer that uses the old one.
 */
namespace Torritix.Obviria.WindowsManagement
{
    using System;
    using System.Runtime.Serialization;


    /// <summary>
    /// Class for CIM_OperatingSystem
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "Win32_OperatingSystemModel")]
    [Serializable]
    public class Win32_OperatingSystemModel
    {
        /// <summary>
        /// Possible values: Always_Off, Always_On, Opt_In, Opt_Out
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Name = "DataExecutionPrevention_SupportPolicyValues")]
        [Serializable]
        public enum DataExecutionPrevention_SupportPolicyValues
        {
            /// <summary>
            /// Always_Off is 0, which is also the default of an unassigned enum property, so an
            /// instance whose policy was never set serializes as Always_Off rather than
            /// NULL_ENUM_VALUE; only IsDataExecutionPrevention_SupportPolicyNull tells the two
            /// apart.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Always_Off")]
            Always_Off = 0,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Always_On")]
            Always_On = 1,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Opt_In")]
            Opt_In = 2,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Opt_Out")]
            Opt_Out = 3,
            /// <summary>
            /// NULL_ENUM_VALUE takes 4, one past the real policies, so a new policy needs a number
            /// other than 4; the number itself never travels, only the Value string does.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 4,
        }


        /// <summary>
        /// Possible values: Val_40_bit, Val_128_bit, N_bit
        /// </summary>
        [Serializable]
        [DataContract(Name="EncryptionLevelValues")]
        public enum EncryptionLevelValues
        {
            /// <summary>
            /// The numbers 0 to 2 are positions and not bit counts: Val_128_bit is 1, so code that
            /// needs a key length must map the member rather than use its integer.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Val_40_bit")]
            Val_40_bit = 0,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Val_128_bit")]
            Val_128_bit = 1,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="N_bit")]
            N_bit = 2,
            /// <summary>
            /// Here NULL_ENUM_VALUE is 3, so a range check of 0 to 2 accepts exactly the reported
            /// levels.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 3,
        }


        /// <summary>
        /// Possible values: None, Minimum, Maximum
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Name = "ForegroundApplicationBoostValues")]
        [Serializable]
        public enum ForegroundApplicationBoostValues
        {
            /// <summary>
            /// None is 0, so an unassigned ForegroundApplicationBoost reads as None;
            /// IsForegroundApplicationBoostNull is what separates an unreported boost from a
            /// reported None.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="None")]
            None = 0,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Minimum")]
            Minimum = 1,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Maximum")]
            Maximum = 2,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 3,
        }


        /// <summary>
        /// Possible values: Optimize_for_Applications, Optimize_for_System_Performance
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Name = "LargeSystemCacheValues")]
        [Serializable]
        public enum LargeSystemCacheValues
        {
            /// <summary>
            /// Optimize_for_Applications is 0, so the default of an unassigned LargeSystemCache is
            /// indistinguishable from a reported choice without IsLargeSystemCacheNull.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Optimize_for_Applications")]
            Optimize_for_Applications = 0,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Optimize_for_System_Performance")]
            Optimize_for_System_Performance = 1,
            /// <summary>
            /// NULL_ENUM_VALUE is 2 in this enum but 3 or 4 in others, so code must compare against
            /// the member of the right enum and never against one shared number.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 2,
        }


        /// <summary>
        /// Possible values: Small_Business, Enterprise, BackOffice, Communication_Server, Terminal_Server, Small_Business_Restricted_, Embedded_NT, Data_Center
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Name = "OSProductSuiteValues")]
        [Serializable]
        public enum OSProductSuiteValues
        {
            /// <summary>
            /// Members are distinct powers of two from 1 to 128, but the enum has no Flags
            /// attribute, so DataContractSerializer writes only a value equal to one member: 2 goes
            /// out as Enterprise, while 18 (Enterprise plus Terminal_Server) matches no member and
            /// fails to serialize.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Small_Business")]
            Small_Business = 1,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Enterprise")]
            Enterprise = 2,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="BackOffice")]
            BackOffice = 4,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Communication_Server")]
            Communication_Server = 8,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Terminal_Server")]
            Terminal_Server = 16,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Small_Business_Restricted_")]
            Small_Business_Restricted_ = 32,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Embedded_NT")]
            Embedded_NT = 64,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Data_Center")]
            Data_Center = 128,
            /// <summary>
            /// NULL_ENUM_VALUE takes 256, the next power of two, so it never equals a single suite
            /// bit. No member has the value 0, which is what an OSProductSuite that was never
            /// assigned holds, so such a property needs a member assigned before the object is
            /// serialized.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 256,
        }


        /// <summary>
        /// Possible values: Unknown, Other, MACOS, ATTUNIX, DGUX, DECNT, Digital_Unix, OpenVMS, HPUX, AIX, MVS, OS400, OS_2, JavaVM, MSDOS, WIN3x, WIN95, WIN98, WINNT, WINCE, NCR3000, NetWare, OSF, DC_OS, Reliant_UNIX, SCO_UnixWare, SCO_OpenServer, Sequent, IRIX, Solaris, SunOS, U6000, ASERIES, TandemNSK, TandemNT, BS2000, LINUX, Lynx, XENIX, VM_ESA, Interactive_UNIX, BSDUNIX, FreeBSD, NetBSD, GNU_Hurd, OS9, MACH_Kernel, Inferno, QNX, EPOC, IxWorks, VxWorks, MiNT, BeOS, HP_MPE, NextStep, PalmPilot, Rhapsody, Windows_2000, Dedicated, OS_390, VSE, TPF
        /// </summary>
        [Serializable]
        [DataContract(Name="OSTypeValues")]
        public enum OSTypeValues
        {
            /// <summary>
            /// The first two members keep a trailing 0 both in the name and in the Value string, so
            /// peers exchange the strings Unknown0 and Other0. Unknown0 is also 0, the default of
            /// an unassigned OSType, so IsOSTypeNull is needed to tell an unreported type from a
            /// reported Unknown0.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Unknown0")]
            Unknown0 = 0,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Other0")]
            Other0 = 1,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="MACOS")]
            MACOS = 2,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="ATTUNIX")]
            ATTUNIX = 3,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="DGUX")]
            DGUX = 4,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="DECNT")]
            DECNT = 5,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Digital_Unix")]
            Digital_Unix = 6,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="OpenVMS")]
            OpenVMS = 7,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="HPUX")]
            HPUX = 8,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="AIX")]
            AIX = 9,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="MVS")]
            MVS = 10,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="OS400")]
            OS400 = 11,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="OS_2")]
            OS_2 = 12,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="JavaVM")]
            JavaVM = 13,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="MSDOS")]
            MSDOS = 14,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="WIN3x")]
            WIN3x = 15,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="WIN95")]
            WIN95 = 16,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="WIN98")]
            WIN98 = 17,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="WINNT")]
            WINNT = 18,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="WINCE")]
            WINCE = 19,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NCR3000")]
            NCR3000 = 20,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NetWare")]
            NetWare = 21,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="OSF")]
            OSF = 22,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="DC_OS")]
            DC_OS = 23,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Reliant_UNIX")]
            Reliant_UNIX = 24,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="SCO_UnixWare")]
            SCO_UnixWare = 25,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="SCO_OpenServer")]
            SCO_OpenServer = 26,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Sequent")]
            Sequent = 27,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="IRIX")]
            IRIX = 28,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Solaris")]
            Solaris = 29,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="SunOS")]
            SunOS = 30,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="U6000")]
            U6000 = 31,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="ASERIES")]
            ASERIES = 32,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="TandemNSK")]
            TandemNSK = 33,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="TandemNT")]
            TandemNT = 34,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="BS2000")]
            BS2000 = 35,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="LINUX")]
            LINUX = 36,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Lynx")]
            Lynx = 37,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="XENIX")]
            XENIX = 38,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="VM_ESA")]
            VM_ESA = 39,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Interactive_UNIX")]
            Interactive_UNIX = 40,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="BSDUNIX")]
            BSDUNIX = 41,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="FreeBSD")]
            FreeBSD = 42,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NetBSD")]
            NetBSD = 43,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="GNU_Hurd")]
            GNU_Hurd = 44,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="OS9")]
            OS9 = 45,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="MACH_Kernel")]
            MACH_Kernel = 46,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Inferno")]
            Inferno = 47,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="QNX")]
            QNX = 48,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="EPOC")]
            EPOC = 49,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="IxWorks")]
            IxWorks = 50,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="VxWorks")]
            VxWorks = 51,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="MiNT")]
            MiNT = 52,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="BeOS")]
            BeOS = 53,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="HP_MPE")]
            HP_MPE = 54,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NextStep")]
            NextStep = 55,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="PalmPilot")]
            PalmPilot = 56,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Rhapsody")]
            Rhapsody = 57,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Windows_2000")]
            Windows_2000 = 58,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Dedicated")]
            Dedicated = 59,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="OS_390")]
            OS_390 = 60,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="VSE")]
            VSE = 61,
            /// <summary>
            /// TPF closes a consecutive run from 0 to 62 with no gaps; a type added after it cannot
            /// take 63, which NULL_ENUM_VALUE already holds, so it needs a higher number.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="TPF")]
            TPF = 62,
            /// <summary>
            /// NULL_ENUM_VALUE is the only member here that names no type, so a reader should treat
            /// it like a set IsOSTypeNull flag.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 63,
        }


        /// <summary>
        /// Possible values: NULL_ENUM_VALUE, Work_Station, Domain_Controller, Server
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Name = "ProductTypeValues")]
        [Serializable]
        public enum ProductTypeValues
        {
            /// <summary>
            /// This is the one enum whose NULL_ENUM_VALUE is 0, so an unassigned ProductType
            /// already reads as unreported and the real types start at 1.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 0,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Work_Station")]
            Work_Station = 1,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Domain_Controller")]
            Domain_Controller = 2,
            /// <summary>
            /// Server is the highest reported type, so a check of 1 to 3 accepts exactly the
            /// reported types and rejects the missing marker.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Server")]
            Server = 3,
        }


        /// <summary>
        /// Possible values: Windows_Server_2003_Small_Business_Edition, Windows_Server_2003_Enterprise_Edition, Windows_Server_2003_Backoffice_Edition, Windows_Server_2003_Communications_Edition, Microsoft_Terminal_Services, Windows_Server_2003_Small_Business_Edition_Restricted, Windows_XP_Embedded, Windows_Server_2003_Datacenter_Edition, Single_User, Windows_XP_Home_Edition, Windows_Server_2003_Web_Edition
        /// </summary>
        [Serializable]
        [DataContract(Name="SuiteMaskValues")]
        public enum SuiteMaskValues
        {
            /// <summary>
            /// Unlike OSProductSuiteValues, these members are numbered consecutively from 0 rather
            /// than as bits, so a SuiteMask holds exactly one member, and the first one at 0 is
            /// also what an unassigned property reads as.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Windows_Server_2003_Small_Business_Edition")]
            Windows_Server_2003_Small_Business_Edition = 0,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Windows_Server_2003_Enterprise_Edition")]
            Windows_Server_2003_Enterprise_Edition = 1,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Windows_Server_2003_Backoffice_Edition")]
            Windows_Server_2003_Backoffice_Edition = 2,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Windows_Server_2003_Communications_Edition")]
            Windows_Server_2003_Communications_Edition = 3,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Microsoft_Terminal_Services")]
            Microsoft_Terminal_Services = 4,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Windows_Server_2003_Small_Business_Edition_Restricted")]
            Windows_Server_2003_Small_Business_Edition_Restricted = 5,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Windows_XP_Embedded")]
            Windows_XP_Embedded = 6,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Windows_Server_2003_Datacenter_Edition")]
            Windows_Server_2003_Datacenter_Edition = 7,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Single_User")]
            Single_User = 8,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Windows_XP_Home_Edition")]
            Windows_XP_Home_Edition = 9,
            [System.Runtime.Serialization.EnumMemberAttribute(Value="Windows_Server_2003_Web_Edition")]
            Windows_Server_2003_Web_Edition = 10,
            /// <summary>
            /// NULL_ENUM_VALUE jumps to 20 and leaves 11 to 19 free; a new member placed there
            /// keeps every existing number and, because only Value strings travel, every existing
            /// wire form.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 20,
        }


        /// <summary>
        /// Boot device that contains the operating system
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "BootDevice")]
        public string BootDevice
        {
            // A string member, so absence is a null reference rather than a flag;
            // DataContractSerializer writes a null string as an element marked nil, and readers
            // must expect null here.
            get;
            // The protected setter lets outside code read but not assign; DataContractSerializer
            // still assigns it during deserialization because it sets data members regardless of
            // accessor visibility.
            protected set;
        }



        /// <summary>
        /// The current build number for the operating system
        /// </summary>
        [DataMember()]
        public string BuildNumber
        {
            // Held as a string, so build numbers compare as text: under ordinal comparison "9600"
            // sorts after "10240" because '9' is greater than '1'; parse to a number before
            // ordering builds.
            get;
            protected set;
        }
        /// <summary>
        /// The type of build used for the operating system. For example, the build could be a "Multitasking", "Uniprocessor free", or "Symmetric Multiprocessor Checked" build
        /// </summary>
        [DataMember()]
        public string BuildType
        {
            // Free text with no matching enum or flag, so equality checks against it depend on the
            // exact spelling and case the filler used.
            get;
            protected set;
        }
        /// <summary>
        /// Short description of the object - a one-line string
        /// </summary>
        [DataMember()]
        public string Caption
        {
            // Caption, Description and Name are three separate strings; none is derived from
            // another here, so each has to be assigned on its own.
            get;
            protected set;
        }
        /// <summary>
        /// Code page value used by the operating system
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "CodeSet")]
        public string CodeSet
        {
            // The code page travels as text rather than as an integer, so a consumer that picks an
            // encoding from it must parse it first and handle a null or non-numeric value before
            // that parse.
            get;
            protected set;
        }



        /// <summary>
        /// Country code of the operating system
        /// </summary>
        [DataMember()]
        public string CountryCode
        {
            // Like the other strings it has no Is...Null companion, so a null reference is its
            // only way to show the country code was not reported.
            get;
            protected set;
        }
        /// <summary>
        /// isCreationClassName should always contain the string "CIM_OperatingSystem" or a string that is derived from "CIM_OperatingSystem".
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "CreationClassName")]
        public string CreationClassName
        {
            // Nothing in this class checks the value its summary expects; whatever string the
            // filler assigns is serialized as is.
            get;
            protected set;
        }



        /// <summary>
        /// If the CSName is the object name of a Unitary Computer System instance, the CSCreationClassName should have the name of the CreationClassName of that instance
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "CSCreationClassName")]
        public string CSCreationClassName
        {
            // Members without an Order are written in ordinal name order, so this one goes out
            // before Caption ('S' sorts before 'a') even though it is declared after it;
            // reordering declarations in this file never changes the wire order.
            get;
            protected set;
        }



        /// <summary>
        /// Most recently rolled up service pack installed on the computer
        /// </summary>
        [DataMember()]
        public string CSDVersion
        {
            // The service pack appears here as text and again as numbers in
            // ServicePackMajorVersion and ServicePackMinorVersion; nothing here keeps the text and
            // the numbers in agreement, so a change to one must be made to the other by whoever
            // fills the model.
            get;
            protected set;
        }



        /// <summary>
        /// CSName should have the value of the Name property for an associated instance of CIM_UnitaryComputerSystem.
        /// </summary>
        [DataMember()]
        public string CSName
        {
            // Assigned independently of CSCreationClassName; any consistency between the two is up
            // to the filler.
            get;
            protected set;
        }
        /// <summary>
        /// Offset from GMT time to local time. This is defined as LocalDateTime - UTC time. The CIM datetime format should be used to represent this offset
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "CurrentTimeZone")]
        public short CurrentTimeZone
        {
            // A short holds -32768 to 32767; following the summary's definition of local minus
            // UTC, a zone behind UTC gives a negative number. Zero is both a real offset and the
            // value of an unassigned property, so IsCurrentTimeZoneNull is what separates UTC from
            // an unreported zone.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the 32-bit applications running on 64-bit Windows should receive Data Execution Prevention (DEP) coverage
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "DataExecutionPrevention_32BitApplications")]
        public bool DataExecutionPrevention_32BitApplications
        {
            // A bool defaults to false, so false here means either that coverage is off or that
            // the value was never reported; IsDataExecutionPrevention_32BitApplicationsNull
            // decides which.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether Data Execution Prevention (DEP) is available, for example on 64-bit Windows, and is configured to be OptIn/OptOut
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "DataExecutionPrevention_Available")]
        public bool DataExecutionPrevention_Available
        {
            // The four DataExecutionPrevention_ members are assigned independently; nothing forces
            // the policy or the coverage flags to be cleared when this one is false.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the drivers should receive Data Execution Prevention (DEP) coverage
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "DataExecutionPrevention_Drivers")]
        public bool DataExecutionPrevention_Drivers
        {
            // Read together with IsDataExecutionPrevention_DriversNull; with that flag true, this
            // false carries no information.
            get;
            protected set;
        }



        /// <summary>
        /// Opt In: DEP applies to all Windows system executables and only explicitly registered applications. Opt Out: DEP applies to all Windows system executables and all applications. An administrator can explicitly configure a list of programs to be excluded from DEP coverage
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "DataExecutionPrevention_SupportPolicy")]
        public DataExecutionPrevention_SupportPolicyValues DataExecutionPrevention_SupportPolicy
        {
            // Two markers can say the policy is missing,
            // IsDataExecutionPrevention_SupportPolicyNull and the member NULL_ENUM_VALUE, and
            // nothing here sets one from the other, so a reader should treat either as no policy.
            get;
            protected set;
        }



        /// <summary>
        /// If TRUE, the Operating System is a multiprocessor debug kernel, which indicates "slower" executable code
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Debug")]
        public bool Debug
        {
            // With IsDebugNull true, this false means nothing and must not be read as a statement
            // that the build is not a debug one.
            get;
            protected set;
        }



        /// <summary>
        /// Description of the object
        /// </summary>
        [DataMember()]
        public string Description
        {
            get;
            protected set;
        }
        /// <summary>
        /// If TRUE, the operating system is spread across multiple drives, or paging files are spread across multiple drives
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Distributed")]
        public bool Distributed
        {
            // Paired with IsDistributedNull; the value is only meaningful when that flag is false.
            get;
            protected set;
        }



        /// <summary>
        /// Level of encryption supported by the operating system
        /// </summary>
        [DataMember()]
        public EncryptionLevelValues EncryptionLevel
        {
            // Serialized as the member's Value string, for example Val_128_bit rather than 1; a
            // peer that sends a string matching no member makes deserialization of the whole
            // object fail.
            get;
            protected set;
        }
        /// <summary>
        /// ForegroundApplicationBoost indicates the quantum lengths associated with foreground processes
        /// </summary>
        [DataMember()]
        public ForegroundApplicationBoostValues ForegroundApplicationBoost
        {
            get;
            protected set;
        }



        /// <summary>
        /// Number, in kilobytes, of physical memory currently unused and available
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "FreePhysicalMemory")]
        public ulong FreePhysicalMemory
        {
            // Kilobytes, so 2097152 here is 2 GiB (2097152 / 1024 / 1024); multiply by 1024 before
            // comparing with byte counts.
            get;
            protected set;
        }



        /// <summary>
        /// Number, in kilobytes, that can be mapped into the operating system paging files without causing any other pages to be swapped out
        /// </summary>
        [DataMember()]
        public ulong FreeSpaceInPagingFiles
        {
            // Also kilobytes; the free share of the paging files is this over
            // SizeStoredInPagingFiles, for example 524288 of 1048576 is 50%, and a
            // SizeStoredInPagingFiles of 0, meaning no paging files, must be checked before
            // dividing.
            get;
            protected set;
        }



        /// <summary>
        /// Number, in kilobytes, of virtual memory currently unused and available
        /// </summary>
        [DataMember()]
        public ulong FreeVirtualMemory
        {
            // Kilobytes; with TotalVirtualMemorySize of 4194304 and this at 3145728, 1048576 KB is
            // in use. Both Is...Null flags must be false for that difference to mean anything.
            get;
            protected set;
        }



        /// <summary>
        /// Date and Time the object was installed. This property does not need a value to indicate that the object is installed
        /// </summary>
        [DataMember()]
        public System.DateTime InstallDate
        {
            // A DateTime cannot be null, so an unreported install date stays DateTime.MinValue if
            // never assigned and is marked by IsInstallDateNull. DataContractSerializer keeps the
            // Kind, writing a Local value with its offset and a Utc value with a Z.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates the current time zone. If this property is set to NULL, then it is indicated that the current time zone is not applicable to this instance of Win32_OperatingSystem
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsCurrentTimeZoneNull")]
        public bool IsCurrentTimeZoneNull
        {
            // True means CurrentTimeZone holds no reported offset. The flag and the value are
            // linked only by name, so whoever fills the model must set both together; setting this
            // to true does not reset CurrentTimeZone.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the operating system enables Windows-based application support for DEP. 32 bit application support is applicable for 64 bit OS only
        /// </summary>
        [DataMember()]
        public bool IsDataExecutionPrevention_32BitApplicationsNull
        {
            // When true, DataExecutionPrevention_32BitApplications keeps whatever was last
            // assigned, false by default, and must be ignored.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether Data Execution Prevention is available for the operating system. If this property is set to NULL, then it is indicates whether DateExecutionPrevention is available for the operating system is not set
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsDataExecutionPrevention_AvailableNull")]
        public bool IsDataExecutionPrevention_AvailableNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the operating system enables Windows-based driver support for DEP
        /// </summary>
        [DataMember()]
        public bool IsDataExecutionPrevention_DriversNull
        {
            get;
            protected set;
        }



        /// <summary>
        ///  If this property is set to NULL, then it indicates that the support policy for Windows-based application DEP is set to its default value
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsDataExecutionPrevention_SupportPolicyNull")]
        public bool IsDataExecutionPrevention_SupportPolicyNull
        {
            // True together with a SupportPolicy of Always_Off (0) is what an instance looks like
            // when the policy was flagged missing and never assigned, since 0 is the enum default.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the IsDebug has a value. If this property is set to  NULL, then it indicates that the IsDebug is not set
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsDebugNull")]
        public bool IsDebugNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Return Distributed flag. If this property is set to NULL, then it indicates that the Distributed flag is not set
        /// </summary>
        [DataMember()]
        public bool IsDistributedNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates the level of encryption supported by the operating system
        /// </summary>
        [DataMember()]
        public bool IsEncryptionLevelNull
        {
            // Needed because the default 0 of EncryptionLevel is Val_40_bit, a real level, so
            // without this flag an unreported level would read as 40 bits.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates the quantum length associated with foreground processes. If this property is set to NULL, then it indicates that ForegroundApplicationBoost is not applicable
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsForegroundApplicationBoostNull")]
        public bool IsForegroundApplicationBoostNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the FreePhysicalMemory has a value. If this property is set to NULL, then it indicates that the value of FreePhysicalMemory is unknown
        /// </summary>
        [DataMember()]
        public bool IsFreePhysicalMemoryNull
        {
            // Separates an unreported figure from a reported 0 KB free; both leave
            // FreePhysicalMemory at 0 when it was never assigned.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the FreeSpaceInPagingFiles has a value. If this property is set to NULL, then it indicates that the value of FreeSpaceInPagingFiles is unknown
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsFreeSpaceInPagingFilesNull")]
        public bool IsFreeSpaceInPagingFilesNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the FreeVirtualMemory has a value. If this property is set to NULL, then it indicates that the value of FreeVirtualMemory is unknown
        /// </summary>
        [DataMember()]
        public bool IsFreeVirtualMemoryNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the InstallDate has a value. If this property is set to NULL, then a known value for InstallDate
        /// </summary>
        [DataMember()]
        public bool IsInstallDateNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates how the system cache should be optimized. If this property is set to NULL, then a known value for LargeSystemCache
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsLargeSystemCacheNull")]
        public bool IsLargeSystemCacheNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the LastBootUpTime has a value. If this property is set to NULL, then it indicates that the value of LastBootUpTime is unknown
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsLastBootUpTimeNull")]
        public bool IsLastBootUpTimeNull
        {
            // Check this before computing uptime as LocalDateTime minus LastBootUpTime; with an
            // unassigned boot time of DateTime.MinValue the difference would come out as thousands
            // of years.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the LocalDateTime has a value. If this property is set to "NULL, then it indicates that the value of LocalDateTime is unknown
        /// </summary>
        [DataMember()]
        public bool IsLocalDateTimeNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the MaxNumberOfProcesses has a value. If this property is set to NULL, then it indicates that the value for MaxNumberOfProcesses is unknown
        /// </summary>
        [DataMember()]
        public bool IsMaxNumberOfProcessesNull
        {
            // A flag of true means MaxNumberOfProcesses must be skipped, even where it holds a
            // value that looks plausible.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the MaxProcessMemorySize has a value. If this property is set to NULL, then it indicates that the value for MaxProcessMemorySize is unknown
        /// </summary>
        [DataMember()]
        public bool IsMaxProcessMemorySizeNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the NumberOfLicensedUsers has a value. If this property is set to NULL, then it indicates that the value for NumberOfLicensedUsers is unknown or does not apply to this instance
        /// </summary>
        [DataMember()]
        public bool IsNumberOfLicensedUsersNull
        {
            // Per its summary, true can mean either unknown or not applicable, and the flag itself
            // does not say which.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether NumberOfProcesses has a value. If this property is set to NULL, then it indicates that the value of this property is unknown
        /// </summary>
        [DataMember()]
        public bool IsNumberOfProcessesNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the NumberOfUsers has a value. If this property is set to NULL, then it indicates that the value for NumberOfUsers is unknown
        /// </summary>
        [DataMember()]
        public bool IsNumberOfUsersNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the OperatingSystemSKU has a value. If this property is set to NULL, then a known value for this property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsOperatingSystemSKUNull")]
        public bool IsOperatingSystemSKUNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the OSLanguage has a value. If this property is set to NULL, then it indicates that the OSLanguage is unknown
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsOSLanguageNull")]
        public bool IsOSLanguageNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the OSProductSuite has a value. If this property is set to NULL, then a value for OSProductSuite is not applicable
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsOSProductSuiteNull")]
        public bool IsOSProductSuiteNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the OSType has a value. If this property is set to NULL, then it indicates that the OSType is unknown
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsOSTypeNull")]
        public bool IsOSTypeNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the PAEEnabled has a value. If this property is set to NULL, then it indicates that the physical address extension (PAE) mode of operation is disabled
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsPAEEnabledNull")]
        public bool IsPAEEnabledNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the PortableOperatingSystem has a value. If this property is set to NULL, then it indicates whether a value for PortableOperatingSystem is not set
        /// </summary>
        [DataMember()]
        public bool IsPortableOperatingSystemNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the Primary flag. If this property is set to NULL, then it indicates that the Primary flag is not set
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsPrimaryNull")]
        public bool IsPrimaryNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the ProductType has a value. If this property is set to NULL, then a known value for ProductType
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsProductTypeNull")]
        public bool IsProductTypeNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the Major version number of the service pack has a value. If this property is set to NULL, then it indicates that the Major version of ServicePack is not set
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsServicePackMajorVersionNull")]
        public bool IsServicePackMajorVersionNull
        {
            // With this flag false, a ServicePackMajorVersion of 0 means no service pack; with it
            // true, the number is unknown and the 0 is only the default.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the Minor version number of the service pack has a value. If this property is set to NULL, then it indicates that the Minor version of ServicePack is not set
        /// </summary>
        [DataMember()]
        public bool IsServicePackMinorVersionNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the SizeStoredInPagingFiles has a value. If this property is set to NULL, then it indicates that the value of SizeStoredInPagingFiles is unknown
        /// </summary>
        [DataMember()]
        public bool IsSizeStoredInPagingFilesNull
        {
            // Needed because 0 in SizeStoredInPagingFiles is itself meaningful, standing for no
            // paging files, so 0 alone cannot also mean unreported.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the SuiteMask has a value. If this property is set to NULL, then a value for this property is not applicable
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IsSuiteMaskNull")]
        public bool IsSuiteMaskNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the TotalSwapSpaceSize has a value. If this property is set to NULL, then this value is unknown
        /// </summary>
        [DataMember()]
        public bool IsTotalSwapSpaceSizeNull
        {
            // This flag is how the summary's null swap size is expressed, since a ulong cannot
            // hold null.
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the TotalVirtualMemorySize has a value. If this property is set to NULL, then it indicates that the value of TotalVirtualMemorySize is unknown
        /// </summary>
        [DataMember()]
        public bool IsTotalVirtualMemorySizeNull
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the TotalVisibleMemorySize has a value. If this property is set to NULL, then value for TotalVisibleMemorySize is unknown
        /// </summary>
        [DataMember()]
        public bool IsTotalVisibleMemorySizeNull
        {
            // Must be false before TotalVisibleMemorySize is used in any arithmetic, such as the
            // used-memory example given there.
            get;
            protected set;
        }



        /// <summary>
        /// Cache allocation between applications and the system
        /// </summary>
        [DataMember()]
        public LargeSystemCacheValues LargeSystemCache
        {
            // The system cache setting; an unassigned property reads as Optimize_for_Applications,
            // so check IsLargeSystemCacheNull first.
            get;
            protected set;
        }



        /// <summary>
        /// Date object was last booted
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "LastBootUpTime")]
        public System.DateTime LastBootUpTime
        {
            // Subtracting this from LocalDateTime gives uptime, for example a boot at 08:00 and a
            // local time of 20:30 the same day gives 12.5 hours; this holds only when both were
            // assigned with the same DateTimeKind and neither null flag is set.
            get;
            protected set;
        }



        /// <summary>
        /// Local date and time for the operating system
        /// </summary>
        [DataMember()]
        public System.DateTime LocalDateTime
        {
            // Serialized with its DateTimeKind, so a receiver sees the same instant only if the
            // filler assigned the Kind that matches how the value was read.
            get;
            protected set;
        }



        /// <summary>
        /// Language identifier used by the operating system
        /// </summary>
        [DataMember()]
        public string Locale
        {
            // Locale is a string while OSLanguage, with a similar summary, is a uint; the two are
            // set independently and can use different forms.
            get;
            protected set;
        }



        /// <summary>
        /// Name of the management class the data was read from
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "ManagementClassName")]
        public string ManagementClassName
        {
            // Has no null flag, so a missing class name is a null reference.
            get;
            protected set;
        }



        /// <summary>
        /// Name of the operating system manufacturer
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Manufacturer")]
        public string Manufacturer
        {
            get;
            protected set;
        }



        /// <summary>
        /// Maximum number of process contexts that can be executed concurrently by the operating system
        /// </summary>
        [DataMember()]
        public uint MaxNumberOfProcesses
        {
            // A uint from 0 to 4294967295; headroom is this minus NumberOfProcesses, for example
            // 4294967295 and 120 leave 4294967175, but both flags must be false first and a
            // smaller maximum than count would wrap around.
            get;
            protected set;
        }



        /// <summary>
        /// Maximum number of memory in kilobytes that may be allocated to a single process
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "MaxProcessMemorySize")]
        public ulong MaxProcessMemorySize
        {
            // Kilobytes, like the other memory figures here; 8388608 means 8 GiB for one process.
            get;
            protected set;
        }



        /// <summary>
        /// Array of MUI language code identifiers installed on this operating system
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "MUILanguages")]
        public string[] MUILanguages
        {
            // An array, so absence can show up as null or as an empty array and both must be
            // handled. The setter stores the array reference it is given, so a caller that later
            // changes that array changes what this model serializes.
            get;
            protected set;
        }



        /// <summary>
        /// Name of the operating system
        /// </summary>
        [DataMember()]
        public string Name
        {
            get;
            protected set;
        }



        /// <summary>
        /// Number of user licenses for the operating system
        /// </summary>
        [DataMember()]
        public uint NumberOfLicensedUsers
        {
            // 0 is a legal uint here and also the unassigned default, so
            // IsNumberOfLicensedUsersNull decides whether it is a count.
            get;
            protected set;
        }



        /// <summary>
        /// Number of process contexts currently loaded or running on the operating system
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "NumberOfProcesses")]
        public uint NumberOfProcesses
        {
            // A snapshot count with no link to MaxNumberOfProcesses in code; nothing prevents it
            // from exceeding that maximum.
            get;
            protected set;
        }



        /// <summary>
        /// Number of user sessions for which the operating system is storing state information currently
        /// </summary>
        [DataMember()]
        public uint NumberOfUsers
        {
            // Read only when IsNumberOfUsersNull is false; 0 is otherwise ambiguous.
            get;
            protected set;
        }



        /// <summary>
        /// Product that is installed on a computer running the operating system. If the product is not listed in the Values section, use the Other value in OSType
        /// </summary>
        [DataMember()]
        public uint OperatingSystemSKU
        {
            // A raw uint with no enum, so any number passes; without a NULL_ENUM_VALUE,
            // IsOperatingSystemSKUNull is the only marker of a missing value.
            get;
            protected set;
        }



        /// <summary>
        /// Name of the organization that the product is registered to
        /// </summary>
        [DataMember()]
        public string Organization
        {
            get;
            protected set;
        }



        /// <summary>
        /// Name of the operating system namespace. Subclasses of this class must indicate the organization that is responsible for defining that subclass
        /// </summary>
        [DataMember()]
        public string OriginatingNamespace
        {
            get;
            protected set;
        }



        /// <summary>
        /// Operating system architecture. For example: "32-bit", "64-bit", "PowerPC", and "Alpha"
        /// </summary>
        [DataMember()]
        public string OSArchitecture
        {
            // Free text, so a test for a 64-bit system must match the string the filler wrote,
            // such as "64-bit", exactly; no enum limits the spelling.
            get;
            protected set;
        }



        /// <summary>
        /// Language identifier used by the operating system
        /// </summary>
        [DataMember()]
        public uint OSLanguage
        {
            // A numeric identifier defaulting to 0 when unassigned; IsOSLanguageNull tells an
            // unreported language from a reported 0.
            get;
            protected set;
        }



        /// <summary>
        /// Additional system information
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "OSProductSuite")]
        public OSProductSuiteValues OSProductSuite
        {
            // Must hold one member before serialization: the default 0 and any combination of
            // suite bits have no member, as the enum's members show.
            get;
            protected set;
        }



        /// <summary>
        /// Specific operating system types, such as: MACOS, ATTUNIX, DGUX, DECNT, Digital_Unix, OpenVMS, MVS, OS400, OS2, JavaVM
        /// </summary>
        [DataMember()]
        public OSTypeValues OSType
        {
            // Check both IsOSTypeNull and NULL_ENUM_VALUE; either one means no type was reported.
            get;
            protected set;
        }



        /// <summary>
        /// Additional description for the current operating system version
        /// </summary>
        [DataMember()]
        public string OtherTypeDescription
        {
            get;
            protected set;
        }



        /// <summary>
        /// Indicates whether the operating system is running in Physical Address Extensions (PAE) mode
        /// </summary>
        [DataMember()]
        public bool PAEEnabled
        {
            // The summary of IsPAEEnabledNull gives its own reading of a true flag, so handle that
            // flag before interpreting this bool.
            get;
            protected set;
        }



        /// <summary>
        /// Registry key for the retail product
        /// </summary>
        [DataMember()]
        public string PlusProductID
        {
            get;
            protected set;
        }



        /// <summary>
        /// Version number for retail product
        /// </summary>
        [DataMember()]
        public string PlusVersionNumber
        {
            get;
            protected set;
        }



        /// <summary>
        /// If TRUE, the operating system is a portable version
        /// </summary>
        [DataMember()]
        public bool PortableOperatingSystem
        {
            // A bool that defaults to false; only with IsPortableOperatingSystemNull false does
            // false mean a non-portable system.
            get;
            protected set;
        }



        /// <summary>
        /// If TRUE, this is the primary operating system
        /// </summary>
        [DataMember()]
        public bool Primary
        {
            // Paired with IsPrimaryNull; a false with that flag set says nothing about which
            // system is primary.
            get;
            protected set;
        }



        /// <summary>
        /// Additional system information
        /// </summary>
        [DataMember()]
        public ProductTypeValues ProductType
        {
            // Its default 0 is NULL_ENUM_VALUE, so for an unassigned instance both this member and
            // IsProductTypeNull report a missing type.
            get;
            protected set;
        }



        /// <summary>
        /// Name of the registered user of the operating system
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "RegisteredUser")]
        public string RegisteredUser
        {
            get;
            protected set;
        }



        /// <summary>
        /// Product serial identification number
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "SerialNumber")]
        public string SerialNumber
        {
            get;
            protected set;
        }



        /// <summary>
        /// Major version number of the service pack. If a service pack version number does not exist, the value is zero (0)
        /// </summary>
        [DataMember()]
        public ushort ServicePackMajorVersion
        {
            // A ushort from 0 to 65535; for version 2.1 this is 2 and the minor is 1. Compare this
            // first and the minor only on a tie, so 1.5 is older than 2.0.
            get;
            protected set;
        }



        /// <summary>
        /// Minor version number of the service pack. If a service pack version number does not exist, the value is zero (0)
        /// </summary>
        [DataMember()]
        public ushort ServicePackMinorVersion
        {
            // Only breaks ties between equal major versions; its own null flag is separate from
            // the major's, so one can be reported while the other is not.
            get;
            protected set;
        }



        /// <summary>
        /// Number of kilobytes that can be stored in the operating system paging files. 0 (zero) indicates that there are no paging files. Be aware that this number does not represent the actual size of the paging file on disk
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "SizeStoredInPagingFiles")]
        public ulong SizeStoredInPagingFiles
        {
            // Kilobytes; it is the denominator for the paging-file share worked out at
            // FreeSpaceInPagingFiles, so its 0 case must be handled there.
            get;
            protected set;
        }



        /// <summary>
        /// Current status of the object. This property does not apply to all objects
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Status")]
        public string Status
        {
            get;
            protected set;
        }



        /// <summary>
        /// Product suites installed on an operating system
        /// </summary>
        [DataMember()]
        public SuiteMaskValues SuiteMask
        {
            // Holds one edition, not a combination; its default 0 is the first edition, so
            // IsSuiteMaskNull must be checked before reading it.
            get;
            protected set;
        }



        /// <summary>
        /// Name of the disk drive from which the operating system starts
        /// </summary>
        [DataMember()]
        public string SystemDevice
        {
            get;
            protected set;
        }



        /// <summary>
        /// System directory of the operating system
        /// </summary>
        [DataMember()]
        public string SystemDirectory
        {
            // SystemDevice, SystemDirectory and SystemDrive are assigned independently; nothing
            // checks that the directory lies on the drive.
            get;
            protected set;
        }



        /// <summary>
        /// Letter of the disk drive on which the operating system resides
        /// </summary>
        [DataMember()]
        public string SystemDrive
        {
            get;
            protected set;
        }



        /// <summary>
        /// Total swap space in kilobytes that may be used simultaneously for memory management purposes. Null value indicates that a swap file does not exist
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "TotalSwapSpaceSize")]
        public ulong TotalSwapSpaceSize
        {
            // The summary's null for a missing swap file cannot be stored in a ulong, so that case
            // is IsTotalSwapSpaceSizeNull true with the number left at 0.
            get;
            protected set;
        }



        /// <summary>
        /// Total number, in kilobytes, of virtual memory. For example, for a computer with 128MB of RAM and a 50MB paging file, the value of this property would be 182MB
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "TotalVirtualMemorySize")]
        public ulong TotalVirtualMemorySize
        {
            // Kilobytes; used virtual memory is this minus FreeVirtualMemory, and since both are
            // ulong a larger free value would wrap around to a huge number, so compare them before
            // subtracting.
            get;
            protected set;
        }



        /// <summary>
        /// Total amount, in kilobytes, of physical memory available to the operating system. This value does not necessarily indicate the true amount of physical memory, but what is reported to the operating system as available to it
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "TotalVisibleMemorySize")]
        public ulong TotalVisibleMemorySize
        {
            // Kilobytes; used physical memory is this minus FreePhysicalMemory, for example
            // 8388608 - 2097152 = 6291456 KB, which is 6 GiB.
            get;
            protected set;
        }



        /// <summary>
        /// Version number of the operating system
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Version")]
        public string Version
        {
            // Held as text, so "6.3" sorts after "10.0" under ordinal comparison; split on the
            // dots and compare each part as a number when ordering versions.
            get;
            protected set;
        }



        /// <summary>
        /// Windows installation path
        /// </summary>
        [DataMember()]
        public string WindowsDirectory
        {
            // A path string with no null flag; a missing directory shows up only as a null
            // reference.
            get;
            protected set;
        }
    }
}
