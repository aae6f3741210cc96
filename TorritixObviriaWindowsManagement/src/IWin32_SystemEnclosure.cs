using System.ServiceModel;

namespace Torritix.Obviria.WindowsManagement
{
   /// <summary>
   /// This namespace must match the service's contract namespace exactly, or calls fail. Every
   /// contract of this library shares it.
   /// </summary>
   [ServiceContract(Namespace = "Torritix.WindowsManagement")]
   public interface IWin32_SystemEnclosure
   {
      #region Services
      
      [OperationContract(Name = "GetAllProperties")]
      Win32_SystemEnclosureModel[] Get();
      [OperationContract(Name = "GetForProperties")]
      Win32_SystemEnclosureModel[] Get(string[] selectedProperties);
      #endregion
   }
}
