using System;
using System.ServiceModel;

namespace Torritix.Obviria.ServiceShell.ServiceModel
{
    /// <summary>
    /// Names the transfer mode that the bindings of a service contract use.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class BindingBehaviorAttribute : Attribute
    {
        /// <summary>
        /// Marks the contract with the given transfer mode.
        /// </summary>
        public BindingBehaviorAttribute(TransferMode transferMode)
        {
            TransferMode = transferMode;
        }

        /// <summary>
        /// The transfer mode of the contract's bindings.
        /// </summary>
        public TransferMode TransferMode { get; private set; }
    }
}
