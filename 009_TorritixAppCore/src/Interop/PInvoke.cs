using System.Runtime.InteropServices;

using Torritix.Obviria.Logger;

namespace Torritix.App.Core.Interop
{
    public class PInvoke
    {
        private static readonly ILog _Logger = LogManager.GetLogger(typeof(PInvoke));

        [StructLayout(LayoutKind.Sequential)]
        private struct SystemPowerStatus
        {
            public ACLineStatus LineStatus;
            public BatteryFlag flgBattery;
            public byte BatteryLifePercent;
            public byte Reserved1;
            public int BatteryLifeTime;
            public int BatteryFullLifeTime;
        }

        enum ACLineStatus : byte
        {
            Offline = 0x00,
            Online = 0x01,
            Unknown = 0xFF
        }

        enum BatteryFlag : byte
        {
            High = 0x01
            , Low = 0x02
            , Critical = 0x04
            , Charging = 0x08
            , NoSystemBattery = 0x80
            , Unknown = 0xFF
        }

        [DllImport("kernel32.dll", EntryPoint = "GetSystemPowerStatus", SetLastError = true)]
        private static extern bool GetSystemPowerStatus(out SystemPowerStatus sps);

        /// <summary>
        /// Only Online counts as plugged in, so an Unknown line status is reported as on battery.
        /// </summary>
        public static bool IsSystemPluggedIn()
        {
            SystemPowerStatus Status = new SystemPowerStatus();

            // The return value is ignored. On failure the zeroed struct reads as Offline.
            GetSystemPowerStatus(out Status);
            var pluggedIn = (Status.LineStatus == ACLineStatus.Online);
            _Logger.Info($"Power adapter Status [{Status.LineStatus}]");
            
            return pluggedIn;
        }
    }
}
