/*
 * Declares an internal enum whose three values are Beginning, Ending and Empty.
 */
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.FrameworkCore.IO;
namespace Torritix.Obviria.Configuration.Transform
{
    internal enum ScopeOccurence
    {
        Beginning,
        Ending,
        Empty
    }
}
