/*
 * A system device with the ISV updates that apply to it, as the ISV scans return it.
 */
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    [DataContract(Name = "IsvDevice")]
    public class IsvDevice
    {
        public IsvDevice() { }
    }
}
