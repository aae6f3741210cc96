using Torritix.Obviria.Configuration;

namespace Torritix.App.Core.Configuration
{
    public static class CommonCfg
    {
        public const string GLOBAL_CFG_FILENAME = @"Global.cfg";

        /// <summary>
        /// TorritixSupportInfoUrl - 
        /// 1st {0} = DriveId ,
        /// 2nd {1} = OS_CODE ,
        /// 3rd {2} = country
        /// Example but does not include line breaks:
        /// string.Format(fn, "", "Win10", "us")
        /// DriversDetails?driverId=={0}
        ///  support/home/us/en/19/Drivers/DriversDetails?driverId={0}
        /// </summary>
        public static ConfigValue<string> TorritixSupportInfoUrl { get => @"https://www.vendor.example/support/home/{2}/{1}/19/Drivers/DriversDetails?driverId={0}"; }

        public static ConfigValue<string> TorritixPrivacyStatementUrl => @"https://www.vendor.example/privacy";
    }
}
