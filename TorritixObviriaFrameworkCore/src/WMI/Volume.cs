using System.Collections.Generic;
using System.Management;

namespace Torritix.Obviria.FrameworkCore.WMI
{
    /// <summary>
    /// A Win32_Volume instance (root\CIMV2).
    /// </summary>
    public class Volume
    {
        #region Locals
        private const string CreatedWmiNamespace = "root\\CIMV2";
        private const string CreatedClassName = "Win32_Volume";
        private readonly ManagementBaseObject _PrivateLateBoundObject;
        #endregion

        public Volume(ManagementBaseObject theObject)
        {
            _PrivateLateBoundObject = theObject;
        }

        /// <summary>
        /// Volume identifier, e.g. \\?\Volume{guid}\, the same as Win32_EncryptableVolume's.
        /// </summary>
        public string DeviceID
        {
            get { return (string)_PrivateLateBoundObject["DeviceID"]; }
        }

        /// <summary>
        /// True when the volume holds the running operating system; a missing value reads false.
        /// </summary>
        public bool BootVolume
        {
            get { return (bool)(_PrivateLateBoundObject["BootVolume"] ?? false); }
        }

        /// <summary>
        /// Every instance of the class on the local machine.
        /// </summary>
        public static IEnumerable<Volume> GetInstances()
        {
            using (ManagementClass clsObject = new ManagementClass(CreatedWmiNamespace, CreatedClassName, null))
            {
                foreach (ManagementBaseObject instance in clsObject.GetInstances())
                {
                    yield return new Volume(instance);
                }
            }
        }
    }
}
