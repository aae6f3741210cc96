/*
 * Stand-in for the ComputerSystem contract of the Torritix client management service: the
 * manufacturer from the machine file. Members no job of this program reaches throw
 * NotSupportedException.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using System;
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
        /// Not served by the stand-in.
        /// </summary>
        public ComputerSystemModel Get() => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public ComputerSystemModel Get(string[] selectedProperties) => throw new NotSupportedException();

        /// <summary>
        /// The system manufacturer.
        /// </summary>
        public string GetManufacturer()
        {
            return _Service.Machine.Manufacturer;
        }

        #endregion
    }
}
