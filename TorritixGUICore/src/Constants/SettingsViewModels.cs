/*
 * IDs of tracked settings view models; Unknown is 0, so an unset ID never matches a real view
 * model.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// An enumeration of tracked View-Model IDs.
    /// </summary>
    public enum SettingsViewModels
    {
        Unknown,
        ScheduleTabViewModel,
        UserConsentViewModel,
        BIOSSettingsViewModel,
        ProxySettingsViewModel,
        UpdateFilterTabViewModel,
        SourceLocationSettingsViewModel,
        DownloadLocationSettingsViewModel,
        AdvancedDriverRestoreSettingsViewModel,
    }
}
