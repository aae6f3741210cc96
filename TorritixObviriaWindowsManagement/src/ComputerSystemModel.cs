/*
 * Holds one snapshot of computer-system settings as a plain data object that
 * DataContractSerializer or runtime serialization can write and read. The nested enums give names
 * to the numeric codes, and each enum has its own NULL_ENUM_VALUE member. Most value-type
 * properties come in pairs: an Is…Null flag followed by the value itself, because a bool, number,
 * enum or DateTime cannot hold null. Strings and arrays can be null themselves, so they have no
 * flag. No constructor or method is declared, so whatever fills an instance sets flags and values
 * one by one through the setters, and most of those setters are protected.
 */
namespace Torritix.Obviria.WindowsManagement {
    using System;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// The ComputerSystemModel module.
    /// 
    /// Members of the Win32_ComputerSystem class.
    /// </summary>
    [DataContract(Name="ComputerSystemModel")]
    [Serializable()]
    public class ComputerSystemModel {
        
        /// <summary>
        /// Codes 0 to 3 are the named states, and NULL_ENUM_VALUE follows at 4. Because 0 is
        /// Disabled, a newly created model reports AdminPasswordStatus as Disabled while
        /// IsAdminPasswordStatusNull still reads false. The only way to tell "absent" from a real
        /// Disabled is a flag that the filling code sets.
        /// </summary>
        [DataContract(Name="AdminPasswordStatusValues")]
        [Serializable()]
        public enum AdminPasswordStatusValues : int {
            
            /// <summary>
            /// DataContractSerializer writes the EnumMember text, not the integer. Changing a Value
            /// string therefore changes the serialized form even when the C# member name stays the
            /// same. Every member in every enum here carries this attribute, so all defined codes
            /// can round-trip.
            /// </summary>
            [EnumMember(Value="Disabled")]
            Disabled = 0,
            
            [EnumMember(Value="Enabled")]
            Enabled = 1,
            
            [EnumMember(Value="Not_Implemented")]
            Not_Implemented = 2,
            
            [EnumMember(Value="Unknown0")]
            Unknown0 = 3,
            
            /// <summary>
            /// Nothing in this class ties NULL_ENUM_VALUE to the matching Is…Null flag; the two are
            /// set separately. DataContractSerializer rejects enum values that are not declared
            /// members. For example, (AdminPasswordStatusValues)7 would fail at serialization
            /// rather than being written as the number 7.
            /// </summary>
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 4,
        }
        
        /// <summary>
        /// Has the same four codes and numbers as BootOptionOnWatchDogValues, but it is a separate
        /// type with its own contract name. Moving a value across needs a cast through int. For
        /// example, Do_not_reboot is 3 in both, so the cast keeps the meaning, but only because the
        /// two tables line up.
        /// </summary>
        [DataContract(Name="BootOptionOnLimitValues")]
        [Serializable()]
        public enum BootOptionOnLimitValues : int {
            
            [EnumMember(Value="Reserved")]
            Reserved = 0,
            
            [EnumMember(Value="Operating_system")]
            Operating_system = 1,
            
            [EnumMember(Value="System_utilities")]
            System_utilities = 2,
            
            [EnumMember(Value="Do_not_reboot")]
            Do_not_reboot = 3,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 4,
        }
        
        [DataContract(Name="BootOptionOnWatchDogValues")]
        [Serializable()]
        public enum BootOptionOnWatchDogValues : int {
            
            [EnumMember(Value="Reserved")]
            Reserved = 0,
            
            [EnumMember(Value="Operating_system")]
            Operating_system = 1,
            
            [EnumMember(Value="System_utilities")]
            System_utilities = 2,
            
            [EnumMember(Value="Do_not_reboot")]
            Do_not_reboot = 3,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 4,
        }
        
        /// <summary>
        /// Unlike the enums above, the named states here start at 1 and NULL_ENUM_VALUE takes 0.
        /// Since 0 is the default of any enum property, a newly created model reads NULL_ENUM_VALUE
        /// here even though IsChassisBootupStateNull defaults to false.
        /// </summary>
        [DataContract(Name="ChassisBootupStateValues")]
        [Serializable()]
        public enum ChassisBootupStateValues : int {
            
            [EnumMember(Value="Other0")]
            Other0 = 1,
            
            [EnumMember(Value="Unknown0")]
            Unknown0 = 2,
            
            [EnumMember(Value="Safe")]
            Safe = 3,
            
            [EnumMember(Value="Warning")]
            Warning = 4,
            
            [EnumMember(Value="Critical")]
            Critical = 5,
            
            [EnumMember(Value="Non_recoverable")]
            Non_recoverable = 6,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 0,
        }
        
        /// <summary>
        /// Codes run 0 to 5, with NULL_ENUM_VALUE at 6. The default 0 reads as
        /// Standalone_Workstation, so an unfilled model looks like a standalone workstation unless
        /// IsDomainRoleNull is checked.
        /// </summary>
        [DataContract(Name="DomainRoleValues")]
        [Serializable()]
        public enum DomainRoleValues : int {
            
            [EnumMember(Value="Standalone_Workstation")]
            Standalone_Workstation = 0,
            
            [EnumMember(Value="Member_Workstation")]
            Member_Workstation = 1,
            
            [EnumMember(Value="Standalone_Server")]
            Standalone_Server = 2,
            
            [EnumMember(Value="Member_Server")]
            Member_Server = 3,
            
            [EnumMember(Value="Backup_Domain_Controller")]
            Backup_Domain_Controller = 4,
            
            [EnumMember(Value="Primary_Domain_Controller")]
            Primary_Domain_Controller = 5,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 6,
        }
        
        /// <summary>
        /// Has the same numbers as the other password and status enums, with Disabled at 0 and
        /// NULL_ENUM_VALUE at 4. It is still a distinct type, so values cross between them only by
        /// cast.
        /// </summary>
        [DataContract(Name="FrontPanelResetStatusValues")]
        [Serializable()]
        public enum FrontPanelResetStatusValues : int {
            
            [EnumMember(Value="Disabled")]
            Disabled = 0,
            
            [EnumMember(Value="Enabled")]
            Enabled = 1,
            
            [EnumMember(Value="Not_Implemented")]
            Not_Implemented = 2,
            
            [EnumMember(Value="Unknown0")]
            Unknown0 = 3,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 4,
        }
        
        [DataContract(Name="KeyboardPasswordStatusValues")]
        [Serializable()]
        public enum KeyboardPasswordStatusValues : int {
            
            [EnumMember(Value="Disabled")]
            Disabled = 0,
            
            [EnumMember(Value="Enabled")]
            Enabled = 1,
            
            [EnumMember(Value="Not_Implemented")]
            Not_Implemented = 2,
            
            [EnumMember(Value="Unknown0")]
            Unknown0 = 3,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 4,
        }
        
        /// <summary>
        /// Matches PCSystemTypeValues up to 7, then inserts Slate at 8. That pushes Maximum to 9
        /// and NULL_ENUM_VALUE to 10. An integer cast between the two therefore turns Slate (8)
        /// into plain Maximum, and Maximum (9) into plain NULL_ENUM_VALUE.
        /// </summary>
        [DataContract(Name="PCSystemTypeExValues")]
        [Serializable()]
        public enum PCSystemTypeExValues : int {
            
            [EnumMember(Value="Unspecified")]
            Unspecified = 0,
            
            [EnumMember(Value="Desktop")]
            Desktop = 1,
            
            [EnumMember(Value="Mobile")]
            Mobile = 2,
            
            [EnumMember(Value="Workstation")]
            Workstation = 3,
            
            [EnumMember(Value="Enterprise_Server")]
            Enterprise_Server = 4,
            
            [EnumMember(Value="SOHO_Server")]
            SOHO_Server = 5,
            
            [EnumMember(Value="Appliance_PC")]
            Appliance_PC = 6,
            
            [EnumMember(Value="Performance_Server")]
            Performance_Server = 7,
            
            [EnumMember(Value="Slate")]
            Slate = 8,
            
            [EnumMember(Value="Maximum")]
            Maximum = 9,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 10,
        }
        
        /// <summary>
        /// Has no Slate member, so Maximum is 8 and NULL_ENUM_VALUE is 9. Code that handles both
        /// this and PCSystemTypeEx must not treat the number 8 the same way in each.
        /// </summary>
        [DataContract(Name="PCSystemTypeValues")]
        [Serializable()]
        public enum PCSystemTypeValues : int {
            
            [EnumMember(Value="Unspecified")]
            Unspecified = 0,
            
            [EnumMember(Value="Desktop")]
            Desktop = 1,
            
            [EnumMember(Value="Mobile")]
            Mobile = 2,
            
            [EnumMember(Value="Workstation")]
            Workstation = 3,
            
            [EnumMember(Value="Enterprise_Server")]
            Enterprise_Server = 4,
            
            [EnumMember(Value="SOHO_Server")]
            SOHO_Server = 5,
            
            [EnumMember(Value="Appliance_PC")]
            Appliance_PC = 6,
            
            [EnumMember(Value="Performance_Server")]
            Performance_Server = 7,
            
            [EnumMember(Value="Maximum")]
            Maximum = 8,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 9,
        }
        
        /// <summary>
        /// Serves as the element type of the PowerManagementCapabilities array, so one model can
        /// list several capabilities at once. NULL_ENUM_VALUE (8) is an ordinary element value
        /// here, not a marker that the whole array is absent.
        /// </summary>
        [DataContract(Name="PowerManagementCapabilitiesValues")]
        [Serializable()]
        public enum PowerManagementCapabilitiesValues : int {
            
            [EnumMember(Value="Unknown0")]
            Unknown0 = 0,
            
            [EnumMember(Value="Not_Supported")]
            Not_Supported = 1,
            
            [EnumMember(Value="Disabled")]
            Disabled = 2,
            
            [EnumMember(Value="Enabled")]
            Enabled = 3,
            
            [EnumMember(Value="Power_Saving_Modes_Entered_Automatically")]
            Power_Saving_Modes_Entered_Automatically = 4,
            
            [EnumMember(Value="Power_State_Settable")]
            Power_State_Settable = 5,
            
            [EnumMember(Value="Power_Cycling_Supported")]
            Power_Cycling_Supported = 6,
            
            [EnumMember(Value="Timed_Power_On_Supported")]
            Timed_Power_On_Supported = 7,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 8,
        }
        
        [DataContract(Name="PowerOnPasswordStatusValues")]
        [Serializable()]
        public enum PowerOnPasswordStatusValues : int {
            
            [EnumMember(Value="Disabled")]
            Disabled = 0,
            
            [EnumMember(Value="Enabled")]
            Enabled = 1,
            
            [EnumMember(Value="Not_Implemented")]
            Not_Implemented = 2,
            
            [EnumMember(Value="Unknown0")]
            Unknown0 = 3,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 4,
        }
        
        /// <summary>
        /// Codes 0 to 9 describe power states, with NULL_ENUM_VALUE at 10. The default 0 is
        /// Unknown0, so an unfilled model reports an unknown state rather than NULL_ENUM_VALUE.
        /// </summary>
        [DataContract(Name="PowerStateValues")]
        [Serializable()]
        public enum PowerStateValues : int {
            
            [EnumMember(Value="Unknown0")]
            Unknown0 = 0,
            
            [EnumMember(Value="Full_Power")]
            Full_Power = 1,
            
            [EnumMember(Value="Power_Save_Low_Power_Mode")]
            Power_Save_Low_Power_Mode = 2,
            
            [EnumMember(Value="Power_Save_Standby")]
            Power_Save_Standby = 3,
            
            [EnumMember(Value="Power_Save_Unknown")]
            Power_Save_Unknown = 4,
            
            [EnumMember(Value="Power_Cycle")]
            Power_Cycle = 5,
            
            [EnumMember(Value="Power_Off")]
            Power_Off = 6,
            
            [EnumMember(Value="Power_Save_Warning")]
            Power_Save_Warning = 7,
            
            [EnumMember(Value="Power_Save_Hibernate")]
            Power_Save_Hibernate = 8,
            
            [EnumMember(Value="Power_Save_Soft_Off")]
            Power_Save_Soft_Off = 9,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 10,
        }
        
        /// <summary>
        /// Uses the same layout as ChassisBootupStateValues and ThermalStateValues: states from 1
        /// to 6 and NULL_ENUM_VALUE at 0. A fresh model therefore defaults to NULL_ENUM_VALUE here.
        /// </summary>
        [DataContract(Name="PowerSupplyStateValues")]
        [Serializable()]
        public enum PowerSupplyStateValues : int {
            
            [EnumMember(Value="Other0")]
            Other0 = 1,
            
            [EnumMember(Value="Unknown0")]
            Unknown0 = 2,
            
            [EnumMember(Value="Safe")]
            Safe = 3,
            
            [EnumMember(Value="Warning")]
            Warning = 4,
            
            [EnumMember(Value="Critical")]
            Critical = 5,
            
            [EnumMember(Value="Non_recoverable")]
            Non_recoverable = 6,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 0,
        }
        
        /// <summary>
        /// Here Disabled is 3 and Enabled is 4, whereas the password status enums use 0 and 1 for
        /// those names. Numbers must never be copied from one of those enums into this one.
        /// NULL_ENUM_VALUE is 0, which is the default.
        /// </summary>
        [DataContract(Name="ResetCapabilityValues")]
        [Serializable()]
        public enum ResetCapabilityValues : int {
            
            [EnumMember(Value="Other0")]
            Other0 = 1,
            
            [EnumMember(Value="Unknown0")]
            Unknown0 = 2,
            
            [EnumMember(Value="Disabled")]
            Disabled = 3,
            
            [EnumMember(Value="Enabled")]
            Enabled = 4,
            
            [EnumMember(Value="Not_Implemented")]
            Not_Implemented = 5,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 0,
        }
        
        /// <summary>
        /// Uses the same states and numbers as PowerSupplyStateValues, with NULL_ENUM_VALUE as the
        /// default 0.
        /// </summary>
        [DataContract(Name="ThermalStateValues")]
        [Serializable()]
        public enum ThermalStateValues : int {
            
            [EnumMember(Value="Other0")]
            Other0 = 1,
            
            [EnumMember(Value="Unknown0")]
            Unknown0 = 2,
            
            [EnumMember(Value="Safe")]
            Safe = 3,
            
            [EnumMember(Value="Warning")]
            Warning = 4,
            
            [EnumMember(Value="Critical")]
            Critical = 5,
            
            [EnumMember(Value="Non_recoverable")]
            Non_recoverable = 6,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 0,
        }
        
        /// <summary>
        /// Reserved takes the default 0, so an unfilled WakeUpType reads Reserved. NULL_ENUM_VALUE
        /// sits at 9, after AC_Power_Restored.
        /// </summary>
        [DataContract(Name="WakeUpTypeValues")]
        [Serializable()]
        public enum WakeUpTypeValues : int {
            
            [EnumMember(Value="Reserved")]
            Reserved = 0,
            
            [EnumMember(Value="Other0")]
            Other0 = 1,
            
            [EnumMember(Value="Unknown0")]
            Unknown0 = 2,
            
            [EnumMember(Value="APM_Timer")]
            APM_Timer = 3,
            
            [EnumMember(Value="Modem_Ring")]
            Modem_Ring = 4,
            
            [EnumMember(Value="LAN_Remote")]
            LAN_Remote = 5,
            
            [EnumMember(Value="Power_Switch")]
            Power_Switch = 6,
            
            /// <summary>
            /// The trailing underscore is part of both the C# name and the serialized text. Any
            /// code that matches on the string must include it.
            /// </summary>
            [EnumMember(Value="PCI_PME_")]
            PCI_PME_ = 7,
            
            [EnumMember(Value="AC_Power_Restored")]
            AC_Power_Restored = 8,
            
            [EnumMember(Value="NULL_ENUM_VALUE")]
            NULL_ENUM_VALUE = 9,
        }
        
        /// <summary>
        /// Flag paired with AdminPasswordStatus. Each Is…Null/value pair below follows this shape,
        /// and nothing here keeps a flag and its value consistent. All flags start false, so a new
        /// model presents every paired value as present with its default. Without an explicit
        /// Order, DataContractSerializer writes members alphabetically, not in declaration order.
        /// </summary>
        [DataMember(Name="IsAdminPasswordStatusNull")]
        public bool IsAdminPasswordStatusNull {
            get;
            // The protected setter keeps outside callers from changing the flag.
            // DataContractSerializer still assigns it on read through the DataMember on the
            // property.
            protected set;
        }
        
        [DataMember(Name="AdminPasswordStatus")]
        public ComputerSystemModel.AdminPasswordStatusValues AdminPasswordStatus {
            get;
            protected set;
        }
        
        [DataMember(Name="IsAutomaticManagedPagefileNull")]
        public bool IsAutomaticManagedPagefileNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// If True, the system is allowed to manage the pagefile.
        /// </summary>
        [DataMember(Name="AutomaticManagedPagefile")]
        public bool AutomaticManagedPagefile {
            get;
            // This setter is public, but IsAutomaticManagedPagefileNull keeps a protected setter.
            // Assigning true or false here leaves that flag at whatever it was.
            set;
        }
        
        [DataMember(Name="IsAutomaticResetBootOptionNull")]
        public bool IsAutomaticResetBootOptionNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Enable (True) or disable (False) automatic reset by the boot option when a system
        /// restarts after a watchdog triggered the restart or power status changes to the on
        /// state.
        /// </summary>
        [DataMember(Name="AutomaticResetBootOption")]
        public bool AutomaticResetBootOption {
            get;
            // Public like AutomaticManagedPagefile. Writing it does not touch
            // IsAutomaticResetBootOptionNull, which only this class or a subclass can change.
            set;
        }
        
        [DataMember(Name="IsAutomaticResetCapabilityNull")]
        public bool IsAutomaticResetCapabilityNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Indicates whether the Automatic Reset of the System was disabled (False) or enabled
        /// (True). This could be the trigger point for when the system automatically reboots after
        /// hanging.
        /// </summary>
        [DataMember(Name="AutomaticResetCapability")]
        public bool AutomaticResetCapability {
            get;
            // Unlike AutomaticResetBootOption just above, this value can only be written from
            // inside the class hierarchy or by deserialization.
            protected set;
        }
        
        [DataMember(Name="IsBootOptionOnLimitNull")]
        public bool IsBootOptionOnLimitNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// The system reset by the boot option if the watchdog reset counter reaches its limit.
        /// </summary>
        [DataMember(Name="BootOptionOnLimit")]
        public ComputerSystemModel.BootOptionOnLimitValues BootOptionOnLimit {
            get;
            protected set;
        }
        
        [DataMember(Name="IsBootOptionOnWatchDogNull")]
        public bool IsBootOptionOnWatchDogNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// The system reset by the watchdog timer expiration.
        /// </summary>
        [DataMember(Name="BootOptionOnWatchDog")]
        public ComputerSystemModel.BootOptionOnWatchDogValues BootOptionOnWatchDog {
            get;
            protected set;
        }
        
        [DataMember(Name="IsBootROMSupportedNull")]
        public bool IsBootROMSupportedNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Indicates whether the firmware is capable of updating the boot configuration.
        /// </summary>
        [DataMember(Name="BootROMSupported")]
        public bool BootROMSupported {
            get;
            protected set;
        }
        
        /// <summary>
        /// Stored as raw ushort codes with no enum, so each element is an unnamed number from 0 to
        /// 65535. The property has no Is…Null flag, so null and an empty array are the only ways to
        /// show absence.
        /// </summary>
        [DataMember(Name="BootStatus")]
        public ushort[] BootStatus {
            get;
            protected set;
        }
        
        /// <summary>
        /// Kept as free text, while ChassisBootupState uses an enum. The two are not derived from
        /// each other here.
        /// </summary>
        [DataMember(Name="BootupState")]
        public string BootupState {
            get;
            protected set;
        }
        
        /// <summary>
        /// Default value is null.
        /// </summary>
        [DataMember(Name="Caption")]
        public string Caption {
            get;
            protected set;
        }
        
        [DataMember(Name="IsChassisBootupStateNull")]
        public bool IsChassisBootupStateNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// State of the chassis at boot time.
        /// </summary>
        [DataMember(Name="ChassisBootupState")]
        public ComputerSystemModel.ChassisBootupStateValues ChassisBootupState {
            get;
            // Reads NULL_ENUM_VALUE (0) by default, not a real state. This is the opposite of
            // AdminPasswordStatus, whose default 0 is a real member.
            protected set;
        }
        
        [DataMember(Name="ChassisSKUNumber")]
        public string ChassisSKUNumber {
            get;
            protected set;
        }
        
        [DataMember(Name="CreationClassName")]
        public string CreationClassName {
            get;
            protected set;
        }
        
        [DataMember(Name="IsCurrentTimeZoneNull")]
        public bool IsCurrentTimeZoneNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Time difference, in minutes, of the current time zone from the Coordinated Universal
        /// Time (UTC).
        /// </summary>
        [DataMember(Name="CurrentTimeZone")]
        public short CurrentTimeZone {
            get;
            // Public setter paired with a protected IsCurrentTimeZoneNull. The value is a short
            // count of minutes, so an offset of five and a half hours has a magnitude of 330. The
            // short range of ±32767 leaves room for any such offset.
            set;
        }
        
        [DataMember(Name="IsDaylightInEffectNull")]
        public bool IsDaylightInEffectNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Daylight savings time state.
        /// </summary>
        [DataMember(Name="DaylightInEffect")]
        public bool DaylightInEffect {
            // Separate from EnableDaylightSavingsTime below. One describes the current state and
            // the other a setting, each with its own flag, and nothing links them.
            get;
            protected set;
        }
        
        [DataMember(Name="Description")]
        public string Description {
            get;
            protected set;
        }
        
        [DataMember(Name="DNSHostName")]
        public string DNSHostName {
            get;
            protected set;
        }
        
        [DataMember(Name="Domain")]
        public string Domain {
            get;
            protected set;
        }
        
        [DataMember(Name="IsDomainRoleNull")]
        public bool IsDomainRoleNull {
            get;
            protected set;
        }
        
        [DataMember(Name="DomainRole")]
        public ComputerSystemModel.DomainRoleValues DomainRole {
            get;
            // Sits beside Domain, PartOfDomain and Workgroup, but nothing in this class checks
            // that they agree. For example, DomainRole can say Member_Server while PartOfDomain
            // stays false.
            protected set;
        }
        
        [DataMember(Name="IsEnableDaylightSavingsTimeNull")]
        public bool IsEnableDaylightSavingsTimeNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// True if daylight savings time is used.
        /// </summary>
        [DataMember(Name="EnableDaylightSavingsTime")]
        public bool EnableDaylightSavingsTime {
            get;
            // Publicly settable, while IsEnableDaylightSavingsTimeNull is not. A caller that
            // assigns a value cannot also mark it as present.
            set;
        }
        
        [DataMember(Name="IsFrontPanelResetStatusNull")]
        public bool IsFrontPanelResetStatusNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Status of the Front Panel Reset button.
        /// </summary>
        [DataMember(Name="FrontPanelResetStatus")]
        public ComputerSystemModel.FrontPanelResetStatusValues FrontPanelResetStatus {
            get;
            protected set;
        }
        
        [DataMember(Name="IsHypervisorPresentNull")]
        public bool IsHypervisorPresentNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// If &quot;True&quot;, a Hypervisor is present.
        /// </summary>
        [DataMember(Name="HypervisorPresent")]
        public bool HypervisorPresent {
            get;
            protected set;
        }
        
        [DataMember(Name="IsInfraredSupportedNull")]
        public bool IsInfraredSupportedNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// If &quot;True&quot;, an infrared port exists on the computer system.
        /// </summary>
        [DataMember(Name="InfraredSupported")]
        public bool InfraredSupported {
            get;
            protected set;
        }
        
        [DataMember(Name="InitialLoadInfo")]
        public string[] InitialLoadInfo {
            // Holds an array of strings, while LastLoadInfo below holds a single string. Neither
            // is parsed or checked by this class.
            get;
            protected set;
        }
        
        [DataMember(Name="IsInstallDateNull")]
        public bool IsInstallDateNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Indicates when the object was installed. Lack of a value does not indicate that the
        /// object is not installed.
        /// </summary>
        [DataMember(Name="InstallDate")]
        public System.DateTime InstallDate {
            get;
            // A DateTime cannot be null, so when no date is known this still reads
            // default(DateTime), the earliest value DateTime can hold. IsInstallDateNull is the
            // only signal of absence. The DateTime Kind is whatever the filling code supplied.
            protected set;
        }
        
        [DataMember(Name="IsKeyboardPasswordStatusNull")]
        public bool IsKeyboardPasswordStatusNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// The password status for the keyboard.
        /// </summary>
        [DataMember(Name="KeyboardPasswordStatus")]
        public ComputerSystemModel.KeyboardPasswordStatusValues KeyboardPasswordStatus {
            get;
            // Uses the same code table as AdminPasswordStatus and PowerOnPasswordStatus, but in
            // its own enum type. A default 0 reads as Disabled.
            protected set;
        }
        
        [DataMember(Name="LastLoadInfo")]
        public string LastLoadInfo {
            get;
            protected set;
        }
        
        [DataMember(Name="Manufacturer")]
        public string Manufacturer {
            get;
            protected set;
        }
        
        [DataMember(Name="Model")]
        public string Model {
            get;
            protected set;
        }
        
        [DataMember(Name="Name")]
        public string Name {
            get;
            protected set;
        }
        
        [DataMember(Name="NameFormat")]
        public string NameFormat {
            get;
            protected set;
        }
        
        [DataMember(Name="IsNetworkServerModeEnabledNull")]
        public bool IsNetworkServerModeEnabledNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// If (True), the network server mode is enabled for the system.
        /// </summary>
        [DataMember(Name="NetworkServerModeEnabled")]
        public bool NetworkServerModeEnabled {
            get;
            protected set;
        }
        
        [DataMember(Name="IsNumberOfLogicalProcessorsNull")]
        public bool IsNumberOfLogicalProcessorsNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Number of logical processors available on the computer.
        /// </summary>
        [DataMember(Name="NumberOfLogicalProcessors")]
        public uint NumberOfLogicalProcessors {
            get;
            // Both processor counts are uint and default to 0 when unfilled. A ratio such as 8
            // logical over 1 physical is only meaningful when both Is…Null flags are false and
            // NumberOfProcessors is non-zero.
            protected set;
        }
        
        [DataMember(Name="IsNumberOfProcessorsNull")]
        public bool IsNumberOfProcessorsNull {
            get;
            protected set;
        }
        
        [DataMember(Name="NumberOfProcessors")]
        public uint NumberOfProcessors {
            get;
            protected set;
        }
        
        [DataMember(Name="OEMLogoBitmap")]
        public byte[] OEMLogoBitmap {
            // Raw bytes that this class never decodes. The getter returns the stored array itself,
            // so changing an element through it changes this model.
            get;
            protected set;
        }
        
        [DataMember(Name="OEMStringArray")]
        public string[] OEMStringArray {
            get;
            // Holds free-form strings with no fixed count or order enforced here. It may be null.
            protected set;
        }
        
        [DataMember(Name="IsPartOfDomainNull")]
        public bool IsPartOfDomainNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Flag indicating whether the computer is part of a domain (True) or part of a workgroup
        /// (False).
        /// </summary>
        [DataMember(Name="PartOfDomain")]
        public bool PartOfDomain {
            get;
            protected set;
        }
        
        [DataMember(Name="IsPauseAfterResetNull")]
        public bool IsPauseAfterResetNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Time in milliseconds the system BIOS pauses after automatic system reset.
        /// </summary>
        [DataMember(Name="PauseAfterReset")]
        public long PauseAfterReset {
            get;
            // Stored as a long number of milliseconds, so 30000 means a 30-second pause. The wide
            // type leaves no practical overflow, but the class does not reject negative values.
            protected set;
        }
        
        [DataMember(Name="IsPCSystemTypeNull")]
        public bool IsPCSystemTypeNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Enumeration indicating the current configuration of a Personal Computer system.
        /// </summary>
        [DataMember(Name="PCSystemType")]
        public ComputerSystemModel.PCSystemTypeValues PCSystemType {
            get;
            protected set;
        }
        
        [DataMember(Name="IsPCSystemTypeExNull")]
        public bool IsPCSystemTypeExNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Enumeration indicating the current configuration of a Personal Computer system.
        /// </summary>
        [DataMember(Name="PCSystemTypeEx")]
        public ComputerSystemModel.PCSystemTypeExValues PCSystemTypeEx {
            get;
            protected set;
        }
        
        [DataMember(Name="PowerManagementCapabilities")]
        public ComputerSystemModel.PowerManagementCapabilitiesValues[] PowerManagementCapabilities {
            get;
            // There is no Is…Null flag, so a null array is the only sign of absence. Each element
            // must be a declared member of the enum, or serialization fails.
            protected set;
        }
        
        [DataMember(Name="IsPowerManagementSupportedNull")]
        public bool IsPowerManagementSupportedNull {
            get;
            protected set;
        }
        
        [DataMember(Name="PowerManagementSupported")]
        public bool PowerManagementSupported {
            get;
            protected set;
        }
        
        [DataMember(Name="IsPowerOnPasswordStatusNull")]
        public bool IsPowerOnPasswordStatusNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// The system power on password status.
        /// </summary>
        [DataMember(Name="PowerOnPasswordStatus")]
        public ComputerSystemModel.PowerOnPasswordStatusValues PowerOnPasswordStatus {
            get;
            // Reads Disabled (0) by default, like the other password status values.
            // IsPowerOnPasswordStatusNull is what separates "absent" from "disabled".
            protected set;
        }
        
        [DataMember(Name="IsPowerStateNull")]
        public bool IsPowerStateNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// The system&apos;s current power state.
        /// </summary>
        [DataMember(Name="PowerState")]
        public ComputerSystemModel.PowerStateValues PowerState {
            get;
            protected set;
        }
        
        [DataMember(Name="IsPowerSupplyStateNull")]
        public bool IsPowerSupplyStateNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// State of the power supply or supplies when last booted.
        /// </summary>
        [DataMember(Name="PowerSupplyState")]
        public ComputerSystemModel.PowerSupplyStateValues PowerSupplyState {
            get;
            protected set;
        }
        
        [DataMember(Name="PrimaryOwnerContact")]
        public string PrimaryOwnerContact {
            get;
            protected set;
        }
        
        [DataMember(Name="PrimaryOwnerName")]
        public string PrimaryOwnerName {
            get;
            protected set;
        }
        
        [DataMember(Name="IsResetCapabilityNull")]
        public bool IsResetCapabilityNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Enumeration indicating the Reset capability of the computer system.
        /// </summary>
        [DataMember(Name="ResetCapability")]
        public ComputerSystemModel.ResetCapabilityValues ResetCapability {
            get;
            // Reads NULL_ENUM_VALUE (0) by default, because the enum starts its real states at 1.
            protected set;
        }
        
        [DataMember(Name="IsResetCountNull")]
        public bool IsResetCountNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Number of automatic resets since the last reset.
        /// </summary>
        [DataMember(Name="ResetCount")]
        public short ResetCount {
            get;
            // Both ResetCount and ResetLimit are short and are not compared anywhere here. For
            // example, a count of 2 against a limit of 5 is just two stored numbers, and any
            // checking is left to the caller.
            protected set;
        }
        
        [DataMember(Name="IsResetLimitNull")]
        public bool IsResetLimitNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Number of consecutive times a system reset is attempted.
        /// </summary>
        [DataMember(Name="ResetLimit")]
        public short ResetLimit {
            get;
            protected set;
        }
        
        /// <summary>
        /// Roles indicate that computer&apos;s current role.
        /// </summary>
        [DataMember(Name="Roles")]
        public string[] Roles {
            get;
            // The public setter replaces the whole array reference. The getter hands out the
            // stored array itself, so elements can also be changed in place by any holder.
            set;
        }
        
        [DataMember(Name="Status")]
        public string Status {
            get;
            protected set;
        }
        
        [DataMember(Name="SupportContactDescription")]
        public string[] SupportContactDescription {
            get;
            protected set;
        }
        
        [DataMember(Name="SystemFamily")]
        public string SystemFamily {
            get;
            protected set;
        }
        
        [DataMember(Name="SystemSKUNumber")]
        public string SystemSKUNumber {
            get;
            // This setter is public, while the similar ChassisSKUNumber above only accepts writes
            // from inside the class hierarchy or from deserialization.
            set;
        }
        
        [DataMember(Name="IsSystemStartupDelayNull")]
        public bool IsSystemStartupDelayNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Number of seconds a system BIOS is to wait before starting the Operating System
        /// bootstrap process.
        /// </summary>
        [DataMember(Name="SystemStartupDelay")]
        public ushort SystemStartupDelay {
            get;
            // The ushort holds 0 to 65535 seconds, and the public setter leaves
            // IsSystemStartupDelayNull untouched. For example, 30 means a thirty-second wait.
            set;
        }
        
        [DataMember(Name="SystemStartupOptions")]
        public string[] SystemStartupOptions {
            get;
            // The public setter swaps the whole array. No flag is paired with it, so null stands
            // in for absence.
            set;
        }
        
        [DataMember(Name="IsSystemStartupSettingNull")]
        public bool IsSystemStartupSettingNull {
            get;
            protected set;
        }
        
        [DataMember(Name="SystemStartupSetting")]
        public byte SystemStartupSetting {
            get;
            // The byte limits this to 0 through 255. Assigning it publicly does not update
            // IsSystemStartupSettingNull.
            set;
        }
        
        [DataMember(Name="SystemType")]
        public string SystemType {
            get;
            protected set;
        }
        
        [DataMember(Name="IsThermalStateNull")]
        public bool IsThermalStateNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Thermal state of the system when last booted.
        /// </summary>
        [DataMember(Name="ThermalState")]
        public ComputerSystemModel.ThermalStateValues ThermalState {
            get;
            // Reads NULL_ENUM_VALUE (0) by default, the same way as ChassisBootupState and
            // PowerSupplyState.
            protected set;
        }
        
        [DataMember(Name="IsTotalPhysicalMemoryNull")]
        public bool IsTotalPhysicalMemoryNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// Total size of physical memory in bytes.
        /// </summary>
        [DataMember(Name="TotalPhysicalMemory")]
        public ulong TotalPhysicalMemory {
            get;
            // Counted in bytes as a ulong. For example, 16 GiB is 16 × 1024³ = 17,179,869,184,
            // well inside the type's range. Dividing by 1024³ gives GiB.
            protected set;
        }
        
        [DataMember(Name="UserName")]
        public string UserName {
            get;
            // A plain string with no format checking here. It may be null.
            protected set;
        }
        
        [DataMember(Name="IsWakeUpTypeNull")]
        public bool IsWakeUpTypeNull {
            get;
            protected set;
        }
        
        /// <summary>
        /// The event that causes the system to power up.
        /// </summary>
        [DataMember(Name="WakeUpType")]
        public ComputerSystemModel.WakeUpTypeValues WakeUpType {
            get;
            // Reads Reserved (0) by default, not NULL_ENUM_VALUE, so check IsWakeUpTypeNull to
            // tell them apart.
            protected set;
        }
        
        [DataMember(Name="Workgroup")]
        public string Workgroup {
            get;
            // Publicly settable, unlike Domain. Nothing here clears Domain or PartOfDomain when
            // Workgroup is assigned.
            set;
        }
    }
}
