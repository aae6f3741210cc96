/*
 * Native service-manager calls for changing a Windows service's configuration: open the manager,
 * open the service with change rights, change its settings, then close both handles.
 */
using System;
using System.Runtime.InteropServices;

namespace Torritix.GUI.Core.Interop
{
    internal static class ServiceInteropHandler
    {
        // for ChangeServiceConfig()
        internal const UInt32 SERVICE_NO_CHANGE = 0xFFFFFFFF;

        /// <summary>
        /// Access rights passed to OpenService; changing settings needs SERVICE_CHANGE_CONFIG.
        /// </summary>
        internal const uint SERVICE_QUERY_CONFIG = 0x00000001;
        internal const uint SERVICE_CHANGE_CONFIG = 0x00000002;

        // For Open SCManager()
        internal const UInt32 SERVICECONTROL_MANAGER_ALL_ACCESS = (0x000f003f);

        /// <summary>
        /// Pass SERVICE_NO_CHANGE for a numeric field or null for a string to keep that setting; on
        /// a false return, Marshal.GetLastWin32Error gives the cause.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern bool ChangeServiceConfig(
        IntPtr hService, UInt32 nServiceType, UInt32 nStartType, UInt32 nErrorControl, string lpBinaryPathName, string lpLoadOrderGroup, IntPtr lpdwTagId,
        [In] char[] lpDependencies, string lpServiceStartName, string lpPassword, string lpDisplayName);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern IntPtr OpenService(IntPtr hSCManager, String lpServiceName, uint dwDesiredAccess);

        [DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr OpenSCManager(
        String machineName,
        String databaseName,
        uint dwAccess);

        /// <summary>
        /// Returns nonzero on success; each handle from OpenService and OpenSCManager must be
        /// closed once.
        /// </summary>
        [DllImport("advapi32.dll")]
        internal static extern int CloseServiceHandle(IntPtr hSCObject);

    }
}
