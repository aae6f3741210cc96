/*
 * Two severities for application errors: ordinary errors and fatal ones.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// An enumeration of the types of application errors.
    /// </summary>
    public enum ApplicationErrorType
    {
        Error,
        FatalError,
    }
}
