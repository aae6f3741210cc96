/*
 * Yes or No log field value; Yes is 0, the default.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum LogDataYesNo
    {
        Yes,
        No,
    }
}
