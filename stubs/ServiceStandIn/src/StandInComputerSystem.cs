/*
 * Stand-in for the ComputerSystem contract of the Torritix client management service: manufacturer,
 * model and system id from the machine file.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using Torritix.Obviria.WindowsManagement;

    /// <summary>
    /// IComputerSystem on the machine file.
    /// </summary>
    internal sealed class StandInComputerSystem : IComputerSystem
    {
        #region Fields

        private readonly StandInService _Service;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the contract of the given service.
        /// </summary>
        public StandInComputerSystem(StandInService service)
        {
            _Service = service;
        }

        #endregion

        #region IComputerSystem

        /// <summary>
        /// The computer system model.
        /// </summary>
        public ComputerSystemModel Get()
        {
            return new FileModel(_Service.Machine);
        }

        /// <summary>
        /// The computer system model (all properties are filled).
        /// </summary>
        public ComputerSystemModel Get(string[] selectedProperties)
        {
            return Get();
        }

        /// <summary>
        /// The system manufacturer.
        /// </summary>
        public string GetManufacturer()
        {
            return _Service.Machine.Manufacturer;
        }

        #endregion

        #region Model

        private sealed class FileModel : ComputerSystemModel
        {
            public FileModel(MachineFile machine)
            {
                Manufacturer = machine.Manufacturer;
                Model = machine.Model;
                Name = machine.ServiceTag;
                SystemSKUNumber = machine.SystemId;
            }
        }

        #endregion
    }
}
