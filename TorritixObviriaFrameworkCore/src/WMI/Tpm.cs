using System.Linq;
using System.Management;

namespace Torritix.Obviria.FrameworkCore.WMI
{
    /// <summary>
    /// The machine's Win32_Tpm instance (root\CIMV2\Security\MicrosoftTpm). Its methods return 0
    /// (S_OK) or an error code.
    /// </summary>
    public class Tpm
    {
        #region Locals
        private const string CreatedWmiNamespace = "root\\CIMV2\\Security\\MicrosoftTpm";
        private const string CreatedClassName = "Win32_Tpm";
        private readonly ManagementObject _PrivateLateBoundObject;
        #endregion

        /// <summary>
        /// Binds to the single TPM instance; throws when the machine has none.
        /// </summary>
        public Tpm()
        {
            using (ManagementClass clsObject = new ManagementClass(CreatedWmiNamespace, CreatedClassName, null))
            {
                _PrivateLateBoundObject = clsObject.GetInstances().Cast<ManagementObject>().First();
            }
        }

        public uint IsActivated(out bool isActivated)
        {
            return InvokeBool("IsActivated", out isActivated);
        }

        public uint IsEnabled(out bool isEnabled)
        {
            return InvokeBool("IsEnabled", out isEnabled);
        }

        public uint IsOwned(out bool isOwned)
        {
            return InvokeBool("IsOwned", out isOwned);
        }

        /// <summary>
        /// Calls a method whose one out parameter is a boolean of the method's name.
        /// </summary>
        private uint InvokeBool(string methodName, out bool value)
        {
            ManagementBaseObject outParams = _PrivateLateBoundObject.InvokeMethod(methodName, null, null);
            value = (bool)outParams[methodName];
            return (uint)outParams["ReturnValue"];
        }
    }
}
