using System.Collections.Generic;
using System.Management;

namespace Torritix.Obviria.FrameworkCore.WMI
{
    /// <summary>
    /// A BIOS setting with a list of possible values, from the platform's BIOS WMI provider
    /// (root\torritix\sysman\biosattributes).
    /// </summary>
    public class EnumerationAttribute
    {
        #region Locals
        private const string CreatedWmiNamespace = "root\\torritix\\sysman\\biosattributes";
        private const string CreatedClassName = "EnumerationAttribute";
        private readonly ManagementBaseObject _PrivateLateBoundObject;
        #endregion

        public EnumerationAttribute(ManagementBaseObject theObject)
        {
            _PrivateLateBoundObject = theObject;
        }

        /// <summary>
        /// The setting's name.
        /// </summary>
        public string AttributeName
        {
            get { return (string)_PrivateLateBoundObject["AttributeName"]; }
        }

        /// <summary>
        /// The value the setting has now.
        /// </summary>
        public string CurrentValue
        {
            get { return (string)_PrivateLateBoundObject["CurrentValue"]; }
        }

        /// <summary>
        /// The setting's name as the BIOS setup shows it.
        /// </summary>
        public string DisplayName
        {
            get { return (string)_PrivateLateBoundObject["DisplayName"]; }
        }

        /// <summary>
        /// Every instance of the class on the local machine.
        /// </summary>
        public static IEnumerable<EnumerationAttribute> GetInstances()
        {
            using (ManagementClass clsObject = new ManagementClass(CreatedWmiNamespace, CreatedClassName, null))
            {
                foreach (ManagementBaseObject instance in clsObject.GetInstances())
                {
                    yield return new EnumerationAttribute(instance);
                }
            }
        }
    }
}
