/*
 * Internal update kinds; Unknown is 0 and InventoryCollector follows as 1.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum InternalUpdateTypes
    {
        Unknown = 0,

        /// <summary>
        /// InventoryCollector update type
        /// </summary>
        InventoryCollector,
    }
}
