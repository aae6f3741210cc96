/*
 * An ISV component locked on the system, as GetISVLocks returns it.
 */
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    [DataContract(Name = "ISVComponent")]
    public class ISVComponent
    {
        public ISVComponent() { }
    }
}
