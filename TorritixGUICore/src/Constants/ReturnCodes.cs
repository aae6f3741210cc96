/*
 * Process return codes; 0 is normal and 1 asks for a reboot.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum ReturnCodes
    {
        Normal = 0,
        RebootRequired = 1,
        FatalError = 2,
        Error = 3,
        InvalidSystem = 4
    }
}
