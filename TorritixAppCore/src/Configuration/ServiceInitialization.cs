using System.Diagnostics;

using Torritix.Obviria.ServiceShell.Core;
using Torritix.Obviria.ServiceShell.Core.Channels.ValidatedNamedPipe;

namespace Torritix.App.Core.Configuration
{
    public static class ServiceInitialization
    {
        /// <summary>
        /// This method should be called once and only once before a client makes any calls.
        /// It must be called very early after the client application has started so that all security is
        /// established before doing anything.
        /// </summary>
        public static void InitService()
        {
            // Initialize the service security.  This must be done after the application is
            // started, and must be done only once.
            var auth = ValidatedNamedPipeSecurity.InitSecurity();
            var clientName = Process.GetCurrentProcess().MainModule.ModuleName;

            // In some cases, the client has dependent service interactions we must
            // configure security for that are not managed in the Torritix.Obviria.UpdateClient
            // library itself. If the client application does not interact with these
            // services, there is no need to do these steps.
            Torritix.Obviria.Configuration.RemoteStorage.RemoteRegistryStorage.InitSecurity(clientName, auth);

            using (ServiceFactoryPool.Get("Update.Principal").Create(out Torritix.Obviria.Update.IUpdate update))
            {
                update.InitSecurity(clientName, auth);
            }
            using (ServiceFactoryPool.Get("WindowsManagement.Principal").Create(out Torritix.Obviria.WindowsManagement.IWin32_OperatingSystem winmgmt))
            {
                winmgmt.InitSecurity(clientName, auth);
            }
            

            // Mark the library initialized
            ValidatedNamedPipeSecurity.Initialized = true;

            // Indicate that we have done required initialization. Do not touch or set the auth value
            // after it has been used.
            auth = 0;

        }
    }
}
