using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using Torritix.Obviria.Logger;

namespace Torritix.App.Core.Interop
{
    public class PInvoke
    {
        private static readonly ILog _Logger = LogManager.GetLogger(typeof(PInvoke));
        private const string POWER_SUPPLY_PATH = "/sys/class/power_supply";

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
            SystemPowerStatus status = new SystemPowerStatus();

            // The return value is ignored. On failure the zeroed struct reads as Offline.
            // kernel32 exists only on Windows; elsewhere the kernel's power supplies answer.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                GetSystemPowerStatus(out status);
            else
                status.LineStatus = GetPowerSupplyLineStatus();
            var pluggedIn = (status.LineStatus == ACLineStatus.Online);
            _Logger.Info($"Power adapter Status [{status.LineStatus}]");
            
            return pluggedIn;
        }

        /// <summary>
        /// Online when an adapter (any supply but a battery) is online, or, with no adapter
        /// listed, unless a battery is discharging; a machine with no supplies reads as Online,
        /// as Windows reports a desktop.
        /// </summary>
        private static ACLineStatus GetPowerSupplyLineStatus()
        {
            var supplies = Directory.Exists(POWER_SUPPLY_PATH) ? Directory.GetDirectories(POWER_SUPPLY_PATH) : new string[0];
            var adapters = supplies.Where(supply => ReadPowerSupplyValue(supply, "type") != "Battery").ToList();
            if (adapters.Count > 0)
                return adapters.Any(adapter => ReadPowerSupplyValue(adapter, "online") == "1") ? ACLineStatus.Online : ACLineStatus.Offline;
            return supplies.Any(battery => ReadPowerSupplyValue(battery, "status") == "Discharging") ? ACLineStatus.Offline : ACLineStatus.Online;
        }

        private static string ReadPowerSupplyValue(string supply, string name)
        {
            var file = Path.Combine(supply, name);
            return File.Exists(file) ? File.ReadAllText(file).Trim() : null;
        }
    }
}
