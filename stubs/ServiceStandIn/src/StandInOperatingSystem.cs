/*
 * Stand-in for the Win32_OperatingSystem contract of the Torritix client management service: the
 * operating system model from the machine file; Reboot only records the request in the state file.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using Torritix.Obviria.WindowsManagement;

    /// <summary>
    /// IWin32_OperatingSystem on the machine file.
    /// </summary>
    internal sealed class StandInOperatingSystem : IWin32_OperatingSystem
    {
        #region Fields

        private readonly StandInService _Service;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the contract of the given service.
        /// </summary>
        public StandInOperatingSystem(StandInService service)
        {
            _Service = service;
        }

        #endregion

        #region IWin32_OperatingSystem

        /// <summary>
        /// Nothing to set up in process.
        /// </summary>
        public void InitSecurity(string mainModuleName, long initialSequence)
        {
        }

        /// <summary>
        /// The operating system model.
        /// </summary>
        public Win32_OperatingSystemModel Get()
        {
            return new FileModel(_Service.Machine);
        }

        /// <summary>
        /// The operating system model (all properties are filled).
        /// </summary>
        public Win32_OperatingSystemModel Get(string[] selectedProperties)
        {
            return Get();
        }

        /// <summary>
        /// Records the reboot request; the machine is not rebooted.
        /// </summary>
        public void Reboot()
        {
            _Service.Machine.RecordReboot();
        }

        #endregion

        #region Model

        private sealed class FileModel : Win32_OperatingSystemModel
        {
            public FileModel(MachineFile machine)
            {
                LastBootUpTime = machine.LastBootUpTime;
                IsLastBootUpTimeNull = false;
                OSProductSuite = OSProductSuiteValues.NULL_ENUM_VALUE;
                IsOSProductSuiteNull = true;
            }
        }

        #endregion
    }
}
