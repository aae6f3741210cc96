/*
 * Tabs of the settings screen; General is 0, the default.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum SettingsTab
    {
        General,
        Schedule,
        Filter,
        ImportExport,
        AdvancedDriverRestore,
        BIOS,
        ThirdPartyLicenses,
    }
}
