/*
 * Every state the update window's workflow can be in, across checking for updates, downloading,
 * installing, blocking on other operations and restoring drivers.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// Numbers are explicit and not grouped by phase: Maintenance_Check_Scanning is 30 while other
    /// check states are 2, 7 and 8, so a numeric range cannot test for one phase.
    /// </summary>
    public enum GUIUpdateProcessState
    {
        /// <summary>
        /// Empty is 0, the default of an unset field.
        /// </summary>
        Empty = 0,
        Welcome = 1,
        Maintenance_Check_AvailableUpdates = 2,
        Maintenance_Update_Installing = 3,
        Maintenance_Update_DownloadsReady = 4,
        Maintenance_Update_Downloading = 5,
        Maintenance_Update_Downloads_TotalFail = 6,
        Maintenance_Check_NoAvailableUpdates = 7,
        Maintenance_Check_AllUpdatesHidden = 8,
        Last_Update_Requires_Restart = 9,
        Maintenance_Update_CompleteWithRestart = 10,
        Blocking_On_Another_Operation_In_Progress = 11,
        Blocking_On_ADR_Operation_In_Progress = 12,
        Blocking_Finished = 13,
        Maintenance_Check_Error = 14,
        Maintenance_Check_ModelNotSupported = 15,
        Maintenance_Update_Downloads_PartialFail = 16,
        Maintenance_Update_Complete = 17,
        Maintenance_Update_Error = 18,
        Restore_Downloading = 19,
        Restore_DetermineCabFile = 20,
        Restore_Downloading_Fail = 21,
        Restore_Verify = 22,
        Restore_Extracting = 23,
        Restore_Installing = 24,
        Restore_CompleteWithRestart = 25,
        Restore_Complete = 26,
        Restore_Error = 27,
        Maintenance_Check_AvailableUpdates_Toast = 28,
        Maintenance_Check_InvColUpdate = 29,
        Maintenance_Check_Scanning = 30,
        Maintenance_Check_DeterminingUpdates = 31,
        Restore_Scanning = 32,
        Restore_Check_InvColUpdate = 33,
    }
}
