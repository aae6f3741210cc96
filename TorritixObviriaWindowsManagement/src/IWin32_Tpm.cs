/*
 * WCF contract returning a single Win32_TpmModel, filled with all properties or only the selected
 * ones.
 */
using System.ServiceModel;

namespace Torritix.Obviria.WindowsManagement
{
   [ServiceContract(Namespace = "Torritix.WindowsManagement")]
   public interface IWin32_Tpm
   {
      #region Services

      [OperationContract(Name = "GetAllProperties")]
      Win32_TpmModel Get();
      [OperationContract(Name = "GetForProperties")]
      Win32_TpmModel Get(string[] selectedProperties);
      #endregion
   }
}
