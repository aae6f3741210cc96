/*
 * Which installer process a log entry refers to: DUP or Dpinst.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum LogDataProcess
    {
        DUP,
        Dpinst,
    }
}
