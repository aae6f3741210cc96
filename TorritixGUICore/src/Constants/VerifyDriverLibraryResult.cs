/*
 * Results of checking a driver library against this system's model and OS.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum VerifyDriverLibraryResult
    {
        ValidForSystem,
        ModelMismatch,
        OsMismatch,
        NoDriverDataFound
    }
}
