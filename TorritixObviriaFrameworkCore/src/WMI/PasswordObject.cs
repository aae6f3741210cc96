using System.Collections.Generic;
using System.Management;

namespace Torritix.Obviria.FrameworkCore.WMI
{
    /// <summary>
    /// A BIOS password of the platform's BIOS WMI provider (root\torritix\sysman\wmisecurity).
    /// </summary>
    public class PasswordObject
    {
        #region Locals
        private const string CreatedWmiNamespace = "root\\torritix\\sysman\\wmisecurity";
        private const string CreatedClassName = "PasswordObject";
        private readonly ManagementBaseObject _PrivateLateBoundObject;
        #endregion

        public PasswordObject(ManagementBaseObject theObject)
        {
            _PrivateLateBoundObject = theObject;
        }

        /// <summary>
        /// The password's name, which callers match against the password type they ask for.
        /// </summary>
        public string NameId
        {
            get { return (string)_PrivateLateBoundObject["NameId"]; }
        }

        /// <summary>
        /// 1 when the password is set, 0 when not.
        /// </summary>
        public uint IsPasswordSet
        {
            get { return (uint)_PrivateLateBoundObject["IsPasswordSet"]; }
        }

        /// <summary>
        /// Every instance of the class on the local machine.
        /// </summary>
        public static IEnumerable<PasswordObject> GetInstances()
        {
            using (ManagementClass clsObject = new ManagementClass(CreatedWmiNamespace, CreatedClassName, null))
            {
                foreach (ManagementBaseObject instance in clsObject.GetInstances())
                {
                    yield return new PasswordObject(instance);
                }
            }
        }
    }
}
