/*
 * The period over which GetActivityLog collects the log.
 */
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    [DataContract(Name = "TimeRange")]
    public class TimeRange
    {
        public TimeRange() { }
    }
}
