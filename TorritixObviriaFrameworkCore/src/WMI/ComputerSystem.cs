using System.Collections.Generic;
using System.Management;

namespace Torritix.Obviria.FrameworkCore.WMI
{
    /// <summary>
    /// The local Win32_ComputerSystem instance (root\CIMV2).
    /// </summary>
    public class ComputerSystem
    {
        #region Locals
        private const string CreatedWmiNamespace = "root\\CIMV2";
        private const string CreatedClassName = "Win32_ComputerSystem";
        private readonly ManagementBaseObject _PrivateLateBoundObject;
        #endregion

        public ComputerSystem(ManagementBaseObject theObject)
        {
            _PrivateLateBoundObject = theObject;
        }

        /// <summary>
        /// Product name the manufacturer gives the computer.
        /// </summary>
        public string Model
        {
            get { return (string)_PrivateLateBoundObject["Model"]; }
        }

        /// <summary>
        /// The chassis or enclosure SKU number.
        /// </summary>
        public string ChassisSKUNumber
        {
            get { return (string)_PrivateLateBoundObject["ChassisSKUNumber"]; }
        }

        /// <summary>
        /// Every instance of the class on the local machine.
        /// </summary>
        public static IEnumerable<ComputerSystem> GetInstances()
        {
            using (ManagementClass clsObject = new ManagementClass(CreatedWmiNamespace, CreatedClassName, null))
            {
                foreach (ManagementBaseObject instance in clsObject.GetInstances())
                {
                    yield return new ComputerSystem(instance);
                }
            }
        }
    }
}
