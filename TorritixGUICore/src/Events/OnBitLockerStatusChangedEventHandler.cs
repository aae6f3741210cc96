/*
 * Parameterless callback type for BitLocker status changes; handlers get no details.
 */
namespace Torritix.GUI.Core.Events
{
    public delegate void OnBitLockerStatusChangedEventHandler();
}
