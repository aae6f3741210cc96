/*
 * WCF contract returning an array of Win32_VolumeModel, filled with all properties or only the
 * selected ones.
 */
using System.ServiceModel;

namespace Torritix.Obviria.WindowsManagement
{
   [ServiceContract(Namespace = "Torritix.WindowsManagement")]
   public interface IWin32_Volume
   {
      #region Services
      
      [OperationContract(Name = "GetAllProperties")]
      Win32_VolumeModel[] Get();
      [OperationContract(Name = "GetForProperties")]
      Win32_VolumeModel[] Get(string[] selectedProperties);
      #endregion
   }
}
