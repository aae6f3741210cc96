/*
 * Defines the shapes a WCF service exchanges about Windows management data: two data-contract
 * classes that carry TPM and volume readings, and several service contracts whose operations
 * return such models. The model classes have only protected setters, so outside a subclass their
 * values arrive through DataContractSerializer, which writes DataMember properties whatever the
 * setter's visibility. Each non-nullable member (bool, integer, DateTime or enum) has a bool
 * Is...Null partner, while strings and arrays can hold null themselves. Enums travel as their
 * EnumMember text, not their numbers, and each overloaded Get pair gets a separate operation name
 * on the wire.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Torritix.Obviria.WindowsManagement
{
/// <summary>
/// The contract name is fixed as Win32_TpmModel, but no Namespace is given, so its XML namespace
/// comes from the CLR namespace Torritix.Obviria.WindowsManagement. Moving the class to another C#
/// namespace therefore changes the contract that clients see, even though the service contracts
/// below use their own fixed namespace.
/// </summary>
[System.Serializable]
[DataContract(Name="Win32_TpmModel")]
public class Win32_TpmModel 
{
    
    /// <summary>
    /// A non-nullable bool reads false both when the reading was false and when it was never set,
    /// so on its own it cannot show absence; IsIsActivated_InitialValueNull is the member carried
    /// beside it, and the two have to be read together.
    /// </summary>
    [DataMember(Name="IsActivated_InitialValue")]
    public bool IsActivated_InitialValue { get; protected set; }

    
    [DataMember(Name="IsEnabled_InitialValue")]
    public bool IsEnabled_InitialValue { get; protected set; }

    
    /// <summary>
    /// The DataMember Name fixes the wire element as IsIsActivated_InitialValueNull, so renaming
    /// the C# property leaves the contract unchanged, while editing the Name string breaks peers
    /// that expect the old element.
    /// </summary>
    [DataMember(Name="IsIsActivated_InitialValueNull")]
    public bool IsIsActivated_InitialValueNull { get; protected set; }

    
    [DataMember(Name="IsIsEnabled_InitialValueNull")]
    public bool IsIsEnabled_InitialValueNull { get; protected set; }

    
    [DataMember(Name="IsIsOwned_InitialValueNull")]
    public bool IsIsOwned_InitialValueNull { get; protected set; }

    
    [DataMember(Name="IsManufacturerIdNull")]
    public bool IsManufacturerIdNull { get; protected set; }

    
    [DataMember(Name="IsOwned_InitialValue")]
    public bool IsOwned_InitialValue { get; protected set; }

    
    /// <summary>
    /// String members like this one have no Is...Null partner, because a string can itself be null.
    /// </summary>
    [DataMember(Name="ManagementClassName")]
    public string ManagementClassName { get; protected set; }

    
    /// <summary>
    /// A uint defaults to 0, so a zero here is ambiguous by itself; IsManufacturerIdNull is the
    /// partner flag carried with it.
    /// </summary>
    [DataMember(Name="ManufacturerId")]
    public uint ManufacturerId { get; protected set; }

    
    [DataMember(Name="ManufacturerVersion")]
    public string ManufacturerVersion { get; protected set; }

    
    [DataMember(Name="ManufacturerVersionInfo")]
    public string ManufacturerVersionInfo { get; protected set; }

    
    [DataMember(Name="OriginatingNamespace")]
    public string OriginatingNamespace { get; protected set; }

    
    [DataMember(Name="PhysicalPresenceVersionInfo")]
    public string PhysicalPresenceVersionInfo { get; protected set; }

    
    [DataMember(Name="SpecVersion")]
    public string SpecVersion { get; protected set; }
}

/// <summary>
/// Holds one volume's readings. Nested enums give the coded properties their wire text, and each
/// value-type member has an Is...Null partner. Which enum value sits at 0 decides what an unset
/// property reads as, and this differs from enum to enum.
/// </summary>
[System.Serializable]
[DataContract(Name="Win32_VolumeModel")]
public class Win32_VolumeModel 
{
    /// <summary>
    /// An enum marked DataContract is serialized as the EnumMember text of each value, so only
    /// listed values can be written. A raw cast such as (AccessValues)9 fails serialization, and
    /// incoming text that is not listed fails deserialization. Here NULL_ENUM_VALUE comes last at
    /// 5, so default(AccessValues) is Unknown0.
    /// </summary>
    [System.Serializable]
    [DataContract(Name="AccessValues")]
    public enum AccessValues
    {
        [EnumMember(Value="Unknown0")]
        Unknown0 = 0,
        [EnumMember(Value="Readable")]
        Readable = 1,
        [EnumMember(Value="Writeable")]
        Writeable = 2,
        [EnumMember(Value="Read_Write_Supported")]
        Read_Write_Supported = 3,
        [EnumMember(Value="Write_Once")]
        Write_Once = 4,
        [EnumMember(Value="NULL_ENUM_VALUE")]
        NULL_ENUM_VALUE = 5,
    }

    /// <summary>
    /// Unlike AccessValues, NULL_ENUM_VALUE takes 0 here and the named states start at 1, so an
    /// unset Availability serializes as NULL_ENUM_VALUE, and (AvailabilityValues)3 is
    /// Running_Full_Power. Inserting a member anywhere but at the end would shift these numeric
    /// meanings while leaving the wire text unchanged.
    /// </summary>
    [System.Serializable]
    [DataContract(Name="AvailabilityValues")]
    public enum AvailabilityValues
    {
        [EnumMember(Value="NULL_ENUM_VALUE")]
        NULL_ENUM_VALUE = 0,
        [EnumMember(Value="Other0")]
        Other0 = 1,
        [EnumMember(Value="Unknown0")]
        Unknown0 = 2,
        [EnumMember(Value="Running_Full_Power")]
        Running_Full_Power = 3,
        [EnumMember(Value="Warning")]
        Warning = 4,
        [EnumMember(Value="In_Test")]
        In_Test = 5,
        [EnumMember(Value="Not_Applicable")]
        Not_Applicable = 6,
        [EnumMember(Value="Power_Off")]
        Power_Off = 7,
        [EnumMember(Value="Off_Line")]
        Off_Line = 8,
        [EnumMember(Value="Off_Duty")]
        Off_Duty = 9,
        [EnumMember(Value="Degraded")]
        Degraded = 10,
        [EnumMember(Value="Not_Installed")]
        Not_Installed = 11,
        [EnumMember(Value="Install_Error")]
        Install_Error = 12,
        [EnumMember(Value="Power_Save_Unknown")]
        Power_Save_Unknown = 13,
        [EnumMember(Value="Power_Save_Low_Power_Mode")]
        Power_Save_Low_Power_Mode = 14,
        [EnumMember(Value="Power_Save_Standby")]
        Power_Save_Standby = 15,
        [EnumMember(Value="Power_Cycle")]
        Power_Cycle = 16,
        [EnumMember(Value="Power_Save_Warning")]
        Power_Save_Warning = 17,
        [EnumMember(Value="Paused")]
        Paused = 18,
        [EnumMember(Value="Not_Ready")]
        Not_Ready = 19,
        [EnumMember(Value="Not_Configured")]
        Not_Configured = 20,
        [EnumMember(Value="Quiesced")]
        Quiesced = 21,
    }

    /// <summary>
    /// Zero here is This_device_is_working_properly_ and NULL_ENUM_VALUE is 32, so a
    /// ConfigManagerErrorCode that was never assigned reads as, and serializes as, a working
    /// device.
    /// </summary>
    [System.Serializable]
    [DataContract(Name="ConfigManagerErrorCodeValues")]
    public enum ConfigManagerErrorCodeValues
    {
        [EnumMember(Value="This_device_is_working_properly_")]
        This_device_is_working_properly_ = 0,
        [EnumMember(Value="This_device_is_not_configured_correctly_")]
        This_device_is_not_configured_correctly_ = 1,
        [EnumMember(Value="Windows_cannot_load_the_driver_for_this_device_")]
        Windows_cannot_load_the_driver_for_this_device_ = 2,
        [EnumMember(Value="The_driver_for_this_device_might_be_corrupted_or_your_system_may_be_running_low_on_memory_or_other_resources_")]
        The_driver_for_this_device_might_be_corrupted_or_your_system_may_be_running_low_on_memory_or_other_resources_ = 3,
        [EnumMember(Value="This_device_is_not_working_properly_One_of_its_drivers_or_your_registry_might_be_corrupted_")]
        This_device_is_not_working_properly_One_of_its_drivers_or_your_registry_might_be_corrupted_ = 4,
        [EnumMember(Value="The_driver_for_this_device_needs_a_resource_that_Windows_cannot_manage_")]
        The_driver_for_this_device_needs_a_resource_that_Windows_cannot_manage_ = 5,
        [EnumMember(Value="The_boot_configuration_for_this_device_conflicts_with_other_devices_")]
        The_boot_configuration_for_this_device_conflicts_with_other_devices_ = 6,
        [EnumMember(Value="Cannot_filter_")]
        Cannot_filter_ = 7,
        [EnumMember(Value="The_driver_loader_for_the_device_is_missing_")]
        The_driver_loader_for_the_device_is_missing_ = 8,
        [EnumMember(Value="This_device_is_not_working_properly_because_the_controlling_firmware_is_reporting_the_resources_for_the_device_incorrectly_")]
        This_device_is_not_working_properly_because_the_controlling_firmware_is_reporting_the_resources_for_the_device_incorrectly_ = 9,
        [EnumMember(Value="This_device_cannot_start_")]
        This_device_cannot_start_ = 10,
        [EnumMember(Value="This_device_failed_")]
        This_device_failed_ = 11,
        [EnumMember(Value="This_device_cannot_find_enough_free_resources_that_it_can_use_")]
        This_device_cannot_find_enough_free_resources_that_it_can_use_ = 12,
        [EnumMember(Value="Windows_cannot_verify_this_device_s_resources_")]
        Windows_cannot_verify_this_device_s_resources_ = 13,
        [EnumMember(Value="This_device_cannot_work_properly_until_you_restart_your_computer_")]
        This_device_cannot_work_properly_until_you_restart_your_computer_ = 14,
        [EnumMember(Value="This_device_is_not_working_properly_because_there_is_probably_a_re_enumeration_problem_")]
        This_device_is_not_working_properly_because_there_is_probably_a_re_enumeration_problem_ = 15,
        [EnumMember(Value="Windows_cannot_identify_all_the_resources_this_device_uses_")]
        Windows_cannot_identify_all_the_resources_this_device_uses_ = 16,
        [EnumMember(Value="This_device_is_asking_for_an_unknown_resource_type_")]
        This_device_is_asking_for_an_unknown_resource_type_ = 17,
        [EnumMember(Value="Reinstall_the_drivers_for_this_device_")]
        Reinstall_the_drivers_for_this_device_ = 18,
        [EnumMember(Value="Failure_using_the_VxD_loader_")]
        Failure_using_the_VxD_loader_ = 19,
        [EnumMember(Value="Your_registry_might_be_corrupted_")]
        Your_registry_might_be_corrupted_ = 20,
        [EnumMember(Value="System_failure_Try_changing_the_driver_for_this_device_If_that_does_not_work_see_your_hardware_documentation_Windows_is_removing_this_device_")]
        System_failure_Try_changing_the_driver_for_this_device_If_that_does_not_work_see_your_hardware_documentation_Windows_is_removing_this_device_ = 21,
        [EnumMember(Value="This_device_is_disabled_")]
        This_device_is_disabled_ = 22,
        [EnumMember(Value="System_failure_Try_changing_the_driver_for_this_device_If_that_doesn_t_work_see_your_hardware_documentation_")]
        System_failure_Try_changing_the_driver_for_this_device_If_that_doesn_t_work_see_your_hardware_documentation_ = 23,
        [EnumMember(Value="This_device_is_not_present_is_not_working_properly_or_does_not_have_all_its_drivers_installed_")]
        This_device_is_not_present_is_not_working_properly_or_does_not_have_all_its_drivers_installed_ = 24,
        [EnumMember(Value="Windows_is_still_setting_up_this_device_")]
        Windows_is_still_setting_up_this_device_ = 25,
        /// <summary>
        /// Member names within one C# enum must differ, so the second
        /// Windows_is_still_setting_up_this_device_ entry carries a 0 suffix, and that suffixed
        /// text is what goes on the wire for 26.
        /// </summary>
        [EnumMember(Value="Windows_is_still_setting_up_this_device_0")]
        Windows_is_still_setting_up_this_device_0 = 26,
        [EnumMember(Value="This_device_does_not_have_valid_log_configuration_")]
        This_device_does_not_have_valid_log_configuration_ = 27,
        [EnumMember(Value="The_drivers_for_this_device_are_not_installed_")]
        The_drivers_for_this_device_are_not_installed_ = 28,
        [EnumMember(Value="This_device_is_disabled_because_the_firmware_of_the_device_did_not_give_it_the_required_resources_")]
        This_device_is_disabled_because_the_firmware_of_the_device_did_not_give_it_the_required_resources_ = 29,
        [EnumMember(Value="This_device_is_using_an_Interrupt_Request_IRQ_resource_that_another_device_is_using_")]
        This_device_is_using_an_Interrupt_Request_IRQ_resource_that_another_device_is_using_ = 30,
        [EnumMember(Value="This_device_is_not_working_properly_because_Windows_cannot_load_the_drivers_required_for_this_device_")]
        This_device_is_not_working_properly_because_Windows_cannot_load_the_drivers_required_for_this_device_ = 31,
        [EnumMember(Value="NULL_ENUM_VALUE")]
        NULL_ENUM_VALUE = 32,
    }

    /// <summary>
    /// NULL_ENUM_VALUE is 7, after RAM_Disk = 6, so an unset DriveType defaults to Unknown0, not to
    /// the null marker.
    /// </summary>
    [System.Serializable]
    [DataContract(Name="DriveTypeValues")]
    public enum DriveTypeValues
    {
        [EnumMember(Value="Unknown0")]
        Unknown0 = 0,
        [EnumMember(Value="No_Root_Directory")]
        No_Root_Directory = 1,
        [EnumMember(Value="Removable_Disk")]
        Removable_Disk = 2,
        [EnumMember(Value="Local_Disk")]
        Local_Disk = 3,
        [EnumMember(Value="Network_Drive")]
        Network_Drive = 4,
        [EnumMember(Value="Compact_Disc")]
        Compact_Disc = 5,
        [EnumMember(Value="RAM_Disk")]
        RAM_Disk = 6,
        [EnumMember(Value="NULL_ENUM_VALUE")]
        NULL_ENUM_VALUE = 7,
    }

    /// <summary>
    /// Used as array elements. Each entry of PowerManagementCapabilities serializes as its own
    /// EnumMember text, and NULL_ENUM_VALUE = 8 can appear as an element like any other value.
    /// </summary>
    [System.Serializable]
    [DataContract(Name="PowerManagementCapabilitiesValues")]
    public enum PowerManagementCapabilitiesValues
    {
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

    /// <summary>
    /// As in AvailabilityValues, NULL_ENUM_VALUE is 0 and Other0 is 1, so default(StatusInfoValues)
    /// is NULL_ENUM_VALUE and (StatusInfoValues)3 is Enabled.
    /// </summary>
    [System.Serializable]
    [DataContract(Name="StatusInfoValues")]
    public enum StatusInfoValues
    {
        [EnumMember(Value="NULL_ENUM_VALUE")]
        NULL_ENUM_VALUE = 0,
        [EnumMember(Value="Other0")]
        Other0 = 1,
        [EnumMember(Value="Unknown0")]
        Unknown0 = 2,
        [EnumMember(Value="Enabled")]
        Enabled = 3,
        [EnumMember(Value="Disabled")]
        Disabled = 4,
        [EnumMember(Value="Not_Applicable")]
        Not_Applicable = 5,
    }


    /// <summary>
    /// Unknown0 is both the default and a real listed state, so IsAccessNull is the only member
    /// shown that can mark Access as absent.
    /// </summary>
    [DataMember(Name="Access")]
    public Win32_VolumeModel.AccessValues Access { get; protected set; }

    
    [DataMember(Name="Automount")]
    public bool Automount { get; protected set; }

    
    [DataMember(Name="Availability")]
    public Win32_VolumeModel.AvailabilityValues Availability { get; protected set; }

    
    /// <summary>
    /// The ulong members BlockSize, Capacity, FreeSpace and NumberOfBlocks default to 0, which the
    /// type alone cannot tell apart from an unset reading; each has its own Is...Null partner.
    /// </summary>
    [DataMember(Name="BlockSize")]
    public ulong BlockSize { get; protected set; }

    
    [DataMember(Name="BootVolume")]
    public bool BootVolume { get; protected set; }

    
    [DataMember(Name="Capacity")]
    public ulong Capacity { get; protected set; }

    
    [DataMember(Name="Caption")]
    public string Caption { get; protected set; }

    
    [DataMember(Name="Compressed")]
    public bool Compressed { get; protected set; }

    
    /// <summary>
    /// An unset value is 0, This_device_is_working_properly_, so read IsConfigManagerErrorCodeNull
    /// before treating this as a device status.
    /// </summary>
    [DataMember(Name="ConfigManagerErrorCode")]
    public Win32_VolumeModel.ConfigManagerErrorCodeValues ConfigManagerErrorCode { get; protected set; }

    
    [DataMember(Name="ConfigManagerUserConfig")]
    public bool ConfigManagerUserConfig { get; protected set; }

    
    [DataMember(Name="CreationClassName")]
    public string CreationClassName { get; protected set; }

    
    [DataMember(Name="Description")]
    public string Description { get; protected set; }

    
    [DataMember(Name="DeviceID")]
    public string DeviceID { get; protected set; }

    
    [DataMember(Name="DirtyBitSet")]
    public bool DirtyBitSet { get; protected set; }

    
    [DataMember(Name="DriveLetter")]
    public string DriveLetter { get; protected set; }

    
    [DataMember(Name="DriveType")]
    public Win32_VolumeModel.DriveTypeValues DriveType { get; protected set; }

    
    [DataMember(Name="ErrorCleared")]
    public bool ErrorCleared { get; protected set; }

    
    [DataMember(Name="ErrorDescription")]
    public string ErrorDescription { get; protected set; }

    
    [DataMember(Name="ErrorMethodology")]
    public string ErrorMethodology { get; protected set; }

    
    [DataMember(Name="FileSystem")]
    public string FileSystem { get; protected set; }

    
    [DataMember(Name="FreeSpace")]
    public ulong FreeSpace { get; protected set; }

    
    [DataMember(Name="IndexingEnabled")]
    public bool IndexingEnabled { get; protected set; }

    
    /// <summary>
    /// DateTime is a value type, so an unset InstallDate holds DateTime.MinValue and still
    /// serializes as a date; IsInstallDateNull is its partner flag.
    /// </summary>
    [DataMember(Name="InstallDate")]
    public System.DateTime InstallDate { get; protected set; }

    
    /// <summary>
    /// The Is...Null members from here to IsSystemVolumeNull each pair with one value-type property
    /// of the same base name. They are separate bools, and nothing in this class keeps a flag and
    /// its property consistent.
    /// </summary>
    [DataMember(Name="IsAccessNull")]
    public bool IsAccessNull { get; protected set; }

    
    [DataMember(Name="IsAutomountNull")]
    public bool IsAutomountNull { get; protected set; }

    
    [DataMember(Name="IsAvailabilityNull")]
    public bool IsAvailabilityNull { get; protected set; }

    
    [DataMember(Name="IsBlockSizeNull")]
    public bool IsBlockSizeNull { get; protected set; }

    
    [DataMember(Name="IsBootVolumeNull")]
    public bool IsBootVolumeNull { get; protected set; }

    
    [DataMember(Name="IsCapacityNull")]
    public bool IsCapacityNull { get; protected set; }

    
    [DataMember(Name="IsCompressedNull")]
    public bool IsCompressedNull { get; protected set; }

    
    [DataMember(Name="IsConfigManagerErrorCodeNull")]
    public bool IsConfigManagerErrorCodeNull { get; protected set; }

    
    [DataMember(Name="IsConfigManagerUserConfigNull")]
    public bool IsConfigManagerUserConfigNull { get; protected set; }

    
    [DataMember(Name="IsDirtyBitSetNull")]
    public bool IsDirtyBitSetNull { get; protected set; }

    
    [DataMember(Name="IsDriveTypeNull")]
    public bool IsDriveTypeNull { get; protected set; }

    
    [DataMember(Name="IsErrorClearedNull")]
    public bool IsErrorClearedNull { get; protected set; }

    
    [DataMember(Name="IsFreeSpaceNull")]
    public bool IsFreeSpaceNull { get; protected set; }

    
    [DataMember(Name="IsIndexingEnabledNull")]
    public bool IsIndexingEnabledNull { get; protected set; }

    
    [DataMember(Name="IsInstallDateNull")]
    public bool IsInstallDateNull { get; protected set; }

    
    [DataMember(Name="IsLastErrorCodeNull")]
    public bool IsLastErrorCodeNull { get; protected set; }

    
    [DataMember(Name="IsMaximumFileNameLengthNull")]
    public bool IsMaximumFileNameLengthNull { get; protected set; }

    
    [DataMember(Name="IsNumberOfBlocksNull")]
    public bool IsNumberOfBlocksNull { get; protected set; }

    
    [DataMember(Name="IsPageFilePresentNull")]
    public bool IsPageFilePresentNull { get; protected set; }

    
    [DataMember(Name="IsPowerManagementSupportedNull")]
    public bool IsPowerManagementSupportedNull { get; protected set; }

    
    [DataMember(Name="IsQuotasEnabledNull")]
    public bool IsQuotasEnabledNull { get; protected set; }

    
    [DataMember(Name="IsQuotasIncompleteNull")]
    public bool IsQuotasIncompleteNull { get; protected set; }

    
    [DataMember(Name="IsQuotasRebuildingNull")]
    public bool IsQuotasRebuildingNull { get; protected set; }

    
    [DataMember(Name="IsSerialNumberNull")]
    public bool IsSerialNumberNull { get; protected set; }

    
    [DataMember(Name="IsStatusInfoNull")]
    public bool IsStatusInfoNull { get; protected set; }

    
    [DataMember(Name="IsSupportsDiskQuotasNull")]
    public bool IsSupportsDiskQuotasNull { get; protected set; }

    
    [DataMember(Name="IsSupportsFileBasedCompressionNull")]
    public bool IsSupportsFileBasedCompressionNull { get; protected set; }

    
    [DataMember(Name="IsSystemVolumeNull")]
    public bool IsSystemVolumeNull { get; protected set; }

    
    [DataMember(Name="Label")]
    public string Label { get; protected set; }

    
    [DataMember(Name="LastErrorCode")]
    public uint LastErrorCode { get; protected set; }

    
    [DataMember(Name="ManagementClassName")]
    public string ManagementClassName { get; protected set; }

    
    [DataMember(Name="MaximumFileNameLength")]
    public uint MaximumFileNameLength { get; protected set; }

    
    [DataMember(Name="Name")]
    public string Name { get; protected set; }

    
    [DataMember(Name="NumberOfBlocks")]
    public ulong NumberOfBlocks { get; protected set; }

    
    [DataMember(Name="OriginatingNamespace")]
    public string OriginatingNamespace { get; protected set; }

    
    [DataMember(Name="PageFilePresent")]
    public bool PageFilePresent { get; protected set; }

    
    [DataMember(Name="PNPDeviceID")]
    public string PNPDeviceID { get; protected set; }

    
    /// <summary>
    /// As an array it has no Is...Null partner: null and an empty array are distinct values on the
    /// wire. A single element outside the declared enum values makes serialization of the whole
    /// object fail.
    /// </summary>
    [DataMember(Name="PowerManagementCapabilities")]
    public Win32_VolumeModel.PowerManagementCapabilitiesValues[] PowerManagementCapabilities { get; protected set; }

    
    [DataMember(Name="PowerManagementSupported")]
    public bool PowerManagementSupported { get; protected set; }

    
    [DataMember(Name="Purpose")]
    public string Purpose { get; protected set; }

    
    [DataMember(Name="QuotasEnabled")]
    public bool QuotasEnabled { get; protected set; }

    
    [DataMember(Name="QuotasIncomplete")]
    public bool QuotasIncomplete { get; protected set; }

    
    [DataMember(Name="QuotasRebuilding")]
    public bool QuotasRebuilding { get; protected set; }

    
    /// <summary>
    /// A uint, so 0 is also what an unset serial number holds; IsSerialNumberNull is its partner.
    /// </summary>
    [DataMember(Name="SerialNumber")]
    public uint SerialNumber { get; protected set; }

    
    [DataMember(Name="Status")]
    public string Status { get; protected set; }

    
    [DataMember(Name="StatusInfo")]
    public Win32_VolumeModel.StatusInfoValues StatusInfo { get; protected set; }

    
    [DataMember(Name="SupportsDiskQuotas")]
    public bool SupportsDiskQuotas { get; protected set; }

    
    [DataMember(Name="SupportsFileBasedCompression")]
    public bool SupportsFileBasedCompression { get; protected set; }

    
    [DataMember(Name="SystemCreationClassName")]
    public string SystemCreationClassName { get; protected set; }

    
    [DataMember(Name="SystemName")]
    public string SystemName { get; protected set; }

    
    [DataMember(Name="SystemVolume")]
    public bool SystemVolume { get; protected set; }
}


/// <summary>
/// WCF requires operation names to be unique within a contract, so the two Get overloads are
/// exposed as GetAllProperties and GetForProperties; without these Name values, building the
/// contract description would fail. The contract namespace is fixed here, so the C# namespace can
/// change without affecting clients of this interface.
/// </summary>
[ServiceContract(Namespace="Torritix.WindowsManagement")]
public interface IComputerSystem 
{
    
    [OperationContract(Name="GetAllProperties")]
    ComputerSystemModel Get();
    
    /// <summary>
    /// Clients reach this overload by the operation name GetForProperties, so renaming the C#
    /// method leaves the wire name unchanged, while changing the Name string breaks existing
    /// callers.
    /// </summary>
    [OperationContract(Name="GetForProperties")]
    ComputerSystemModel Get(string[] selectedProperties);
    
    [OperationContract(Name="GetManufacturer")]
    string GetManufacturer();
}

/// <summary>
/// Follows the same Get pairing as IComputerSystem and adds CreateInstance, which takes a single
/// string and returns a NonComplianceListModel. Operation names can repeat across interfaces
/// without conflict, since each interface is its own contract.
/// </summary>
[ServiceContract(Namespace="Torritix.WindowsManagement")]
public interface INonComplianceList 
{
    
    [OperationContract(Name="GetAllProperties")]
    NonComplianceListModel Get();
    
    [OperationContract(Name="GetForProperties")]
    NonComplianceListModel Get(string[] selectedProperties);
    
    [OperationContract(Name="CreateInstance")]
    NonComplianceListModel CreateInstance(string nonComplianceList);
}

/// <summary>
/// Shaped like INonComplianceList, with the same three operation names, here returning
/// PenetrationRateModel.
/// </summary>
[ServiceContract(Namespace="Torritix.WindowsManagement")]
public interface IPenetrationRate 
{
    
    [OperationContract(Name="GetAllProperties")]
    PenetrationRateModel Get();
    
    [OperationContract(Name="GetForProperties")]
    PenetrationRateModel Get(string[] selectedProperties);
    
    [OperationContract(Name="CreateInstance")]
    PenetrationRateModel CreateInstance(string penetrationRate);
}

/// <summary>
/// Both operations return arrays, so a caller may get zero, one or many SystemRestoreModel entries;
/// this contract offers no creation operation.
/// </summary>
[ServiceContract(Namespace="Torritix.WindowsManagement")]
public interface ISystemRestore 
{
    
    [OperationContract(Name="GetAllProperties")]
    SystemRestoreModel[] Get();
    
    [OperationContract(Name="GetForProperties")]
    SystemRestoreModel[] Get(string[] selectedProperties);
}

/// <summary>
/// Get returns an array of UpdateEventsModel, while CreateInstance returns a single one.
/// </summary>
[ServiceContract(Namespace="Torritix.WindowsManagement")]
public interface IUpdateEvents 
{
    
    [OperationContract(Name="GetAllProperties")]
    UpdateEventsModel[] Get();
    
    [OperationContract(Name="GetForProperties")]
    UpdateEventsModel[] Get(string[] selectedProperties);
    
    /// <summary>
    /// Parameter names become message element names, so renaming updateReleaseId, componentType,
    /// eventType or executionReturnCode changes the message format even though C# callers still
    /// compile.
    /// </summary>
    [OperationContract(Name="CreateInstance")]
    UpdateEventsModel CreateInstance(string updateReleaseId, int componentType, int eventType, int executionReturnCode);
}

/// <summary>
/// A read-only contract with the same GetAllProperties and GetForProperties split, returning one
/// Win32_BIOSModel.
/// </summary>
[ServiceContract(Namespace="Torritix.WindowsManagement")]
public interface IWin32_BIOS 
{
    
    [OperationContract(Name="GetAllProperties")]
    Win32_BIOSModel Get();
    
    [OperationContract(Name="GetForProperties")]
    Win32_BIOSModel Get(string[] selectedProperties);
}

/// <summary>
/// Like ISystemRestore, both operations return arrays, here of Win32_EncryptableVolumeModel, so an
/// empty array is a possible answer that callers must handle.
/// </summary>
[ServiceContract(Namespace="Torritix.WindowsManagement")]
public interface IWin32_EncryptableVolume 
{
    
    [OperationContract(Name="GetAllProperties")]
    Win32_EncryptableVolumeModel[] Get();
    
    [OperationContract(Name="GetForProperties")]
    Win32_EncryptableVolumeModel[] Get(string[] selectedProperties);
}
}
