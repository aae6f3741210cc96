/*
 * Visual states of the update window, fewer than the process states.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// Numbers differ from GUIUpdateProcessState (Maintenance_Update_Downloading is 7 here and 5
    /// there), so a plain cast between the two maps to the wrong state.
    /// </summary>
    public enum GUIVisualState
    {
        Unknown = 0,
        Welcome = 1,
        Maintenance_Check_AvailableUpdates = 2,
        Maintenance_Check_AvailableUpdates_Toast = 3,
        Maintenance_Check_InvColUpdate = 4,
        Maintenance_Check_Scanning = 5,
        Maintenance_Check_DeterminingUpdates = 6,
        Maintenance_Update_Downloading = 7,
        Maintenance_Update_Installing = 8,
        Maintenance_Update_Complete = 9,
        Maintenance_Update_CompleteWithRestart = 10,
        Maintenance_Check_Error = 11,
        Maintenance_Update_Error = 12,
    }
}
