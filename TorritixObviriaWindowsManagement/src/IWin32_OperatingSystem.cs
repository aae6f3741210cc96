/*
 * WCF contract for reading operating-system properties, either all of them or only the selected
 * names, plus security initialization and reboot.
 */
using System.ServiceModel;

namespace Torritix.Obviria.WindowsManagement
{
   [ServiceContract(Namespace = "Torritix.WindowsManagement")]
   public interface IWin32_OperatingSystem
   {
      #region Services

      [OperationContract(Name = "InitSecurity")]
      void InitSecurity(string mainModuleName, long initialSequence);

      [OperationContract(Name = "GetAllProperties")]
      Win32_OperatingSystemModel Get();
      /// <summary>
      /// The two Get overloads need distinct operation names because WCF rejects two operations
      /// with the same name in one contract.
      /// </summary>
      [OperationContract(Name = "GetForProperties")]
      Win32_OperatingSystemModel Get(string[] selectedProperties);

      [OperationContract(Name = "Reboot")]
      void Reboot();
      #endregion
   }
}
