/*
 * Urgency levels of a component update; Optional is first, so it is the default.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// Enumeration that represents the various component urgency types.
    /// </summary>
    public enum ComponentUrgencyType
    {
        Optional,
        Urgent,
        Recommended,
        Security,
    }
}
