using System.Management;

namespace Torritix.Obviria.FrameworkCore.WMI
{
    /// <summary>
    /// The SystemRestore class (root\default) that creates restore points.
    /// </summary>
    public static class SystemRestore
    {
        #region Locals
        private const string CreatedWmiNamespace = "root\\default";
        private const string CreatedClassName = "SystemRestore";
        #endregion

        #region Enums
        /// <summary>
        /// EventType of CreateRestorePoint.
        /// </summary>
        public enum SystemRestoreEventType : uint
        {
            BEGIN_SYSTEM_CHANGE = 100,
            END_SYSTEM_CHANGE = 101,
        }

        /// <summary>
        /// RestorePointType of CreateRestorePoint.
        /// </summary>
        public enum SystemRestorePointType : uint
        {
            DEVICE_DRIVER_INSTALL = 10,
        }
        #endregion

        /// <summary>
        /// Begins or ends a restore point named description; true when the method returns 0.
        /// </summary>
        public static bool CreateRestorePoint(string description, SystemRestoreEventType eventType, SystemRestorePointType restorePointType)
        {
            using (ManagementClass clsObject = new ManagementClass(CreatedWmiNamespace, CreatedClassName, null))
            {
                ManagementBaseObject inParams = clsObject.GetMethodParameters("CreateRestorePoint");
                inParams["Description"] = description;
                inParams["EventType"] = (uint)eventType;
                inParams["RestorePointType"] = (uint)restorePointType;
                ManagementBaseObject outParams = clsObject.InvokeMethod("CreateRestorePoint", inParams, null);
                return (uint)outParams["ReturnValue"] == 0;
            }
        }
    }
}
