/*
 * Writes one scan result to a log and checks whether MD5 hashing can be used on this system.
 * LogExtendedScanResults reports the return code and, only for a valid result, whether it came
 * from the cache; it then logs the flags, failed catalogs and service messages. The two static
 * methods share only the class logger, which is used when no logger is passed in.
 */
using System.Collections.Generic;
using System.IO;
using Torritix.Obviria.Logger;
using Torritix.Obviria.Update;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;

namespace Torritix.App.Core.Utilities
{
    public static class ScanUtil
    {
        // Static Variable
        static readonly ILog _Logger = LogManager.GetLogger(typeof(ExtendedApplicableUpdatesData));

        #region static methods

        public static void LogExtendedScanResults(ExtendedApplicableUpdatesData results, ILog logger = null)
        {
            // A null logger falls back to the class logger, so callers can leave the argument out.
            if(null == logger)
            {
                logger = _Logger;
            }

            // A null result writes a single error and returns before anything else is logged.
            if (null == results)
            {
                logger.Error("No scan results were returned");
                return;
            }

            var code = results.GetReturnCode();
            // Only VALID_RESULT is logged at Info and checked for the cache flag. Any other code
            // writes the same message at Error and skips the cache check.
            if(ExtendedApplicableUpdatesData.ScanReturnCodes.VALID_RESULT == code)
            {
                logger.Info(string.Format("The scan result is {0}", code));
                if(results.TestAnyAuxiliaryFlags(ExtendedApplicableUpdatesData.AuxiliaryScanCodes.RESULTS_FROM_CACHE))
                {
                    logger.Info("The results were returned from the cache");
                }
            }
            else
            {
                logger.Error(string.Format("The scan result is {0}", code));
            }

            //Log all axiliary flags on logger
            IReadOnlyList<ExtendedApplicableUpdatesData.AuxiliaryScanCodes> auxiliaryList = results.GetAllAuxiliaryFlags();
            // Auxiliary and extended flags are logged at Debug, while failed catalogs and service
            // messages below are logged at Warn.
            foreach (ExtendedApplicableUpdatesData.AuxiliaryScanCodes item in auxiliaryList)
            {
                logger.Debug(string.Format("{0} is flagged in the scan results", item));
            }

            IReadOnlyList<ExtendedApplicableUpdatesData.ExtendedAuxiliaryScanCodes> extendedAuxiliaryList = results.GetExtendedAuxiliaryScanCodes();
            foreach (ExtendedApplicableUpdatesData.ExtendedAuxiliaryScanCodes item in extendedAuxiliaryList)
            {
                logger.Debug(string.Format("{0} is flagged in the scan results", item));
            }

            IReadOnlyList<string> catalogList = results.GetFailedCatalogList();
            foreach (string item in catalogList)
            {
                logger.Warn("The catalog " + item + " failed to provide any result");
            }

            IReadOnlyList<string> messageList = results.GetDiagnosticMessageList();
            foreach (string item in messageList)
            {
                logger.Warn("The service provided this message '" + item + "'");
            }
        }

        public static bool IsMD5Supported()
        {
            // Any exception from creating the MD5 instance returns false. On success, the instance
            // is disposed as soon as it has been created.
            try
            {
                //This method throws exception when FIPS mode is enabled
                using (MD5.Create())
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        #endregion static methods
    }

}
