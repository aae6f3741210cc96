/*
 * Reads options from a parsed command line and turns them into the values that operations run
 * with: catalog and driver package locations, on/off switches, a report folder, BIOS password
 * credentials and an update filter expression. Every lookup strips the first character of each
 * option key and compares the rest without regard to case. Depending on the method, a missing
 * option yields null, false, an empty string or a persisted setting. Invalid input is logged
 * through CliLog and followed by Program.Exit with a return code for that failure. The filter
 * helpers join the values of one option with Or and join separate options with And, falling back
 * to persisted filters when the command line adds none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.FrameworkCore.ObjectExtension;
using Torritix.Obviria.FrameworkCore.Utility;
using Torritix.Obviria.UpdateClient;
using Torritix.RALTARIO.CLI.Log;
using Torritix.Obviria.UserSettings.Configuration;
using Torritix.Obviria.Update;

namespace Torritix.RALTARIO.CLI.Operations
{
	public class OperationData
	{
		/// <summary>
		/// Returns null when no catalog option is given; otherwise the value must pass source-path
		/// validation and parse as a Uri, or Program.Exit is called with ParseInvalidCatalogError.
		/// </summary>
		public static Uri GetCatalogLocationValue(CommandInfo cmd)
        {
            Uri catalogLocation = null;
            if (cmd.CommandOption != null)
            {
				// FirstOrDefault yields a default pair when no key matches, so a missing option
				// shows up here as a null Value.
				var searchValue = cmd.CommandOption.FirstOrDefault(x => (x.Key.Substring(1).ToLower() == Arguments.CatalogLocation.ToLower())).Value;
				if (searchValue != null)
                {
                    string outPath = null;
                    // VerifySourcePath hands back the resolved path in outPath, and only that
                    // resolved form, not the raw argument, feeds the Uri below.
                    if (UpdateConfigureSettings.VerifySourcePath(searchValue, out outPath) != FilePathUtility.PathValidationResult.Success)
                    {
						CliLog.LogInfo(string.Format("Invalid catalog path provided: '{0}'.", searchValue), true, true);
						Program.Exit(ReturnCodes.ParseInvalidCatalogError);
					}

					try
					{
						// RelativeOrAbsolute lets a relative resolved path through, unlike the
						// driver library location, which uses the single-argument constructor.
						catalogLocation = new Uri(outPath, UriKind.RelativeOrAbsolute);
					}
					catch (Exception ex)
					{
						CliLog.LogDebug(string.Format("Invalid path found '{0}'.", searchValue), ex);
						CliLog.LogInfo(string.Format("Invalid catalog path provided: '{0}'.", searchValue), true, true);
						Program.Exit(ReturnCodes.ParseInvalidCatalogError);
					}
                }
            }
            return catalogLocation;
        }

		#region PRIVATE HELPERS
		/// <summary>
		/// Follows the catalog lookup, but it detects absence by comparing with the default pair,
		/// and the value must name exactly one .cab or .exe file.
		/// </summary>
		public static Uri GetDriverLibraryLocationValue(CommandInfo cmd)
        {
            Uri driverCabLocation = null;
            if (cmd.CommandOption != null)
            {
                KeyValuePair<string,string> searchValue = cmd.CommandOption.FirstOrDefault(x => x.Key.Substring(1).Equals("driverlibrarylocation", StringComparison.CurrentCultureIgnoreCase));
                if (!searchValue.Equals(default(KeyValuePair<string,string>)))
                {
                    string driverPath = searchValue.Value;
					string outPath = null;
					//Driver cab path contains semi colon in its text
					if (driverPath.Split(';').Count() > 1)
					{
						// A value such as 'a.cab;b.cab' splits into two parts, so it is rejected
						// before path validation runs.
						CliLog.LogInfo(string.Format("Multiple system CAB paths provided: '{0}'.", driverPath), true, true);
						Program.Exit(ReturnCodes.DriverInstallMultipleCatalogPathError);
					}

					// Only .cab and .exe packages pass validation. The Uri is built from the full
					// path that validation returns in outPath.
					FilePathUtility.PathValidationResult pathValidationResult = FilePathUtility.ValidateFilePath(driverPath, out outPath, true, new string[] { ".cab", ".exe" }, false, true);
					if (pathValidationResult != FilePathUtility.PathValidationResult.Success)
					{
						CliLog.LogDebug(string.Format("Invalid system driverCab path provided: '{0}'.", driverPath));
						// The message shown to the user comes from FilePathUtility for this
						// specific validation result, and the raw path goes only to the debug log.
						CliLog.LogInfo(FilePathUtility.GetDetailedErrorMessageForOption(pathValidationResult, "driverlibrarylocation"), false, true);
						Program.Exit(ReturnCodes.DriverInstallDriverCabPathValidationError);
					}
					else
					{
						try
						{
							// The single-argument Uri constructor accepts only an absolute path,
							// so a failure here maps to the same path-validation return code as a
							// rejected path.
							driverCabLocation = new Uri(outPath);
						}
						catch (Exception ex)
						{
							CliLog.LogDebug(string.Format("An error has occurred applying the driver cabinet file '{0}'.", driverPath), ex);
							CliLog.LogInfo(string.Format("Invalid system CAB path provided: '{0}'.", driverPath), true, true);
							Program.Exit(ReturnCodes.DriverInstallDriverCabPathValidationError);
						}
					}
                }
            }
            return driverCabLocation;
        }
        
        /// <summary>
        /// True only when the reboot option is present and its value matches 'enable'; an absent
        /// option or any other value gives false.
        /// </summary>
        public static bool GetRebootConsentValue(CommandInfo cmd)
		{

			if (cmd.CommandOption != null)
            {
				var searchValue = cmd.CommandOption.FirstOrDefault(x => x.Key.Substring(1).ToLower() == Arguments.Reboot.ToLower()).Value;
				if (searchValue != null && Arguments.IsValidMatch(searchValue, "enable"))
                {
                    return true;
                }
            }
			return false;
        }

		/// <summary>
		/// Returns the report option's value as given, with no path checks, or an empty string when
		/// there are no options or the report option is absent.
		/// </summary>
		public static string GetReportPathValue(CommandInfo cmd)
		{
			if (cmd.CommandOption != null)
			{
				bool isFound = cmd.CommandOption.Any(x => x.Key.Substring(1).Equals(Arguments.Report, StringComparison.InvariantCultureIgnoreCase));

				if(isFound)
					return cmd.CommandOption.FirstOrDefault(x => x.Key.Substring(1).Equals(Arguments.Report, StringComparison.InvariantCultureIgnoreCase)).Value;
			}
			return string.Empty;
		}

		/// <summary>
		/// Unlike the reboot switch, an absent option falls back to the persisted SuspendBitLocker
		/// setting, while a present option that does not match 'enable' returns false whatever that
		/// setting holds.
		/// </summary>
		public static bool GetAutoSuspendBitLockerValue(CommandInfo cmd)
		{
			if (cmd.CommandOption != null)
			{
				var searchValue = cmd.CommandOption.FirstOrDefault(x => (x.Key.Substring(1).ToLower() == Arguments.AutoSuspendBitLocker.ToLower())).Value;
				if (searchValue != null)
				{
					return Arguments.IsValidMatch(searchValue, "enable");
                }
			}
			return Settings.General.SuspendBitLocker;
		}

		/// <summary>
		/// Tri-state result: null means the option was not given, which lets the caller tell 'not
		/// specified' apart from an explicit value that does not match 'enable', which returns
		/// false.
		/// </summary>
		public static bool? GetIsDefaultSourceLocationValue(CommandInfo cmd)
		{
			if (cmd.CommandOption != null)
			{
				var searchValue = cmd.CommandOption.FirstOrDefault(x => x.Key.Substring(1).Equals("defaultsourcelocation", StringComparison.InvariantCultureIgnoreCase)).Value;                
				if (searchValue != null)
				{
					return Arguments.IsValidMatch(searchValue, "enable");
				}
			}
			return null;
		}

        /// <summary>
        /// Sets both outputs to empty strings when no credential option is present. Otherwise it
        /// needs a key, exactly one blob source, and a blob that decodes with that key, and each
        /// failure calls Program.Exit with its own return code.
        /// </summary>
        public static void GetBIOSPasswordInfo(CommandInfo cmd, out string biosPasswordBlob, out string encryptionKey)
        {
            biosPasswordBlob = string.Empty;
            encryptionKey = string.Empty;

			if (cmd.CommandOption != null)
            {
                biosPasswordBlob = string.Empty;
                encryptionKey = string.Empty;
                // Each flag folds the plain and secure forms of an option together; the secure
                // forms take their values from Program's secure strings, not from the option
                // value.
                bool encryptedPasswordProvided = cmd.CommandOption.Any(item => item.Key.Substring(1).ToLower().Equals(Arguments.EncryptionKey.ToLower())) ||
                                                 cmd.CommandOption.Any(item => item.Key.Substring(1).ToLower().Equals(Arguments.SecureEncryptionKey.ToLower()));
                bool encryptedPassword = cmd.CommandOption.Any(item => item.Key.Substring(1).ToLower().Equals(Arguments.EncryptedPassword.ToLower())) ||
                                         cmd.CommandOption.Any(item => item.Key.Substring(1).ToLower().Equals(Arguments.SecureEncryptedPassword.ToLower()));
                bool encryptedFileProvided = cmd.CommandOption.Any(item => item.Key.Substring(1).ToLower().Equals(Arguments.EncryptedPasswordFile.ToLower()));

                //at least one type of credential should be provided to this operation so 
                //if encryptedFile password is not provided then password blob and key
                //CAN'T be optional.
                if (!encryptedFileProvided &&
                    !encryptedPassword &&
                    !encryptedPasswordProvided)
                {
                    // Giving no credential option is not an error: the method returns with both
                    // outputs still empty.
                    return;
                }//else goes on to evaluate the provided arguments
                else if (
                    //key is provided and blob is provided
                    (encryptedPasswordProvided && encryptedPassword) ||
                    //or password file is used, blob is given by user or taken from command line already
                    ((encryptedFileProvided || encryptedPassword) && encryptedPasswordProvided))
                {
                    // The branch condition above reduces to "a key is given and a password or a
                    // file is given". A password and a file together are rejected here, and a
                    // password or file with no key falls to the final else.
                    if (encryptedPassword && encryptedFileProvided)
                    {
                        CliLog.LogInfo("Please provide: -encryptedPassword or -encryptedPasswordFile.", true, true);
                        Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                    }

                    // A plain key option takes precedence; otherwise the key comes from the secure
                    // value, because the outer condition guarantees that one of the two key forms
                    // was given.
                    if (cmd.CommandOption.Any(item => item.Key.Substring(1).ToLower().Equals(Arguments.EncryptionKey.ToLower())))
                    {
                        encryptionKey = cmd.CommandOption.FirstOrDefault(x => x.Key.Substring(1).ToLower().Equals(Arguments.EncryptionKey.ToLower())).Value;
                        string encryptionKeyError;
                        // The key is checked before any blob is read, so a bad key calls
                        // Program.Exit with ParseInvalidOptionDataError even when the blob is also
                        // bad.
                        if (!BlobHelper.ValidateKey(encryptionKey, out encryptionKeyError))
                        {
                            CliLog.LogInfo(encryptionKeyError, true, true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                        }
                    }
                    else
                    {
                        encryptionKey = SecureStringUtil.ConvertSecureStringToString(Program.SecureEncryptionKeyValue);
                        string encryptionKeyError;
                        if (!BlobHelper.ValidateKey(encryptionKey, out encryptionKeyError))
                        {
                            Console.WriteLine();
                            CliLog.LogInfo(encryptionKeyError, true, true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                        }
                    }

                    if (encryptedPassword)
                    {
                        // The blob source works like the key: the plain option value first,
                        // otherwise the secure password value.
                        if (cmd.CommandOption.Any(item => item.Key.Substring(1).ToLower().Equals(Arguments.EncryptedPassword.ToLower())))
                        {
                            biosPasswordBlob = cmd.CommandOption.FirstOrDefault(x => x.Key.Substring(1).ToLower() == Arguments.EncryptedPassword.ToLower()).Value;
                        }
                        else
                        {
                            biosPasswordBlob = SecureStringUtil.ConvertSecureStringToString(Program.SecurePasswordValue);
                        }
                    }
                    // Reached with a file only, because a file together with a password was
                    // already sent to Program.Exit above.
                    if (encryptedFileProvided)
                    {
                        //once the file is opened and blob retrieved let us continue to decode to validate
                        biosPasswordBlob = GetBlobFromFile(cmd.CommandOption.FirstOrDefault(x => x.Key.Substring(1).ToLower() == Arguments.EncryptedPasswordFile.ToLower()).Value);
                    }

                    // Each decode failure type gets its own return code: mismatched data, expired
                    // data and cryptographic errors; any other exception propagates unchanged.
                    try
                    {
                        // When the secure key option is present, the key is read again from the
                        // secure value. If both plain and secure key options are given, the secure
                        // key is used for decoding, not the plain key that was validated above.
                        if (cmd.CommandOption.Any(item => item.Key.Substring(1).ToLower().Equals(Arguments.SecureEncryptionKey.ToLower())))
                        {
                            encryptionKey = SecureStringUtil.ConvertSecureStringToString(Program.SecureEncryptionKeyValue);
                        }
                        // A trial decode confirms that the blob and key belong together; the
                        // decoded text is discarded, and only the encrypted blob and the key are
                        // returned.
                        if (string.IsNullOrEmpty(BlobHelper.ConvertBlob(biosPasswordBlob, encryptionKey)))
                        {
                            CliLog.LogInfo("The encrypted password provided cannot be decoded.", true, true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                        }
                    }
                    catch (DataMisMatchException dmex)
                    {
                        CliLog.LogInfo(dmex.Message, true, true);
                        Program.Exit(ReturnCodes.EncryptionDataMisMatchError);
                    }
                    catch (DataExpiredException expireEx)
                    {
                        CliLog.LogInfo(expireEx.Message, true, true);
                        Program.Exit(ReturnCodes.EncryptionDateExpiredError);
                    }
                    catch (System.Security.Cryptography.CryptographicException cex)
                    {
                        CliLog.LogInfo(cex.Message, true, true);
                        Program.Exit(ReturnCodes.EncryptionCryptographicException);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                else
                {
                    // Reached when a credential option is given but no key, for example a password
                    // or a password file without any encryption key option.
                    CliLog.LogInfo("Invalid option provided.", true, true);
                    Program.Exit(ReturnCodes.ParseRequiredOptionsNotProvidedError);
                }
            }
        }

        /// <summary>
        /// retrieves the blob from the given file path
        /// </summary>
        /// <param name="passwordFile">pwd file can be of path type C:\\password\* or \\UNC_path\* </param>
        /// <returns>file contents</returns>
        private static string GetBlobFromFile(string passwordFile)
        {
            string finalPath = null;
            // The path must pass validation for a .txt file. The whole file is then read as UTF-8
            // and returned without trimming, so a trailing newline becomes part of the blob.
            FilePathUtility.PathValidationResult validPath = FilePathUtility.ValidateFilePath(passwordFile, out finalPath, true, ".txt", false, true);
            if (validPath == FilePathUtility.PathValidationResult.Success)
            {
                var lines = System.IO.File.ReadAllText(finalPath, System.Text.Encoding.UTF8);
                if (!string.IsNullOrEmpty(lines))
                {
                    return lines;
                }
                else
                {
                    // An empty file counts as bad option data and gets the same return code as a
                    // key that fails validation.
                    CliLog.LogInfo(string.Format("Empty file provided: '{0}'.", passwordFile), true, true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }
            }
            else
            {
                //Invalid password file path
                CliLog.LogDebug(string.Format("Invalid file provided: '{0}'.", passwordFile));
                CliLog.LogInfo(FilePathUtility.GetDetailedErrorMessageForOption(validPath, "encryptedpasswordfile"), false, true);
                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
            }
            // Reached only on the failure paths after Program.Exit; a successful read returns
            // above.
            return string.Empty;
        }
        #endregion Private Helpers

        #region Return Values

        /// <summary>
        /// Builds the update filter. For each recognised filter option that has a value,
        /// GetFilterExpressionCliOptions joins its comma-separated values with Or, and the
        /// per-option results are joined with And. For example, severity 'critical,security' plus
        /// type 'bios' gives (Critical Or Security) And Bios.
        /// </summary>
        public static System.Linq.Expressions.Expression<Predicate<SoftwareComponentFilter>> GetFilterCriteria(CommandInfo cmd)
        {
            System.Linq.Expressions.Expression<Predicate<SoftwareComponentFilter>> filterExpression = null;
            var options = cmd.CommandOption;

            try
            {
                if (options != null)
                {
                    foreach (string cliOption in options.Keys)
                    {
                        string optionValue = options[cliOption];

                        // currently supported  filters
                        string eachOption = cliOption.Substring(1).ToLowerInvariant();
                        // An option given without a value adds no filter.
                        if (optionValue != null && (Arguments.UpdateSeverity.Equals(eachOption, StringComparison.InvariantCultureIgnoreCase) ||
                            Arguments.UpdateType.Equals(eachOption, StringComparison.InvariantCultureIgnoreCase) ||
                            Arguments.UpdateDeviceCategory.Equals(eachOption, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            // Values are split on commas without trimming, so 'critical, security'
                            // yields ' security', which matches no filter and is dropped.
                            filterExpression = filterExpression == null ? GetFilterExpressionCliOptions(eachOption, optionValue.Split(',')) : filterExpression.And(GetFilterExpressionCliOptions(eachOption, optionValue.Split(',')));
                        }
                    }

                    //If no valid filter is found, the apply from persistence                
                    if (filterExpression == null)
                    {
                        // Persisted filters apply only when the command line built none; filters
                        // from the command line replace them instead of combining with them.
                        filterExpression = Torritix.App.Core.UpdateFilters.UpdateFilters.GetFilterExpression();
                    }
                }
                else
                {
                    filterExpression = Torritix.App.Core.UpdateFilters.UpdateFilters.GetFilterExpression();
                }

                //When Settings value is reset and command line is not provided
                if (filterExpression == null)
                {
                    // With both sources empty, the operation does not run unfiltered: Program.Exit
                    // is called with NoFiltersAppliedError.
                    CliLog.LogInfo("At least one update filter must be specified before running this operation.", true, true);
                    Program.Exit(ReturnCodes.NoFiltersAppliedError);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged at debug level and rethrown with throw;, so the caller
                // sees the original exception and stack trace.
                CliLog.LogDebug("Unable to process input filters provided", ex);
                throw;
            }

            return filterExpression;
        }

        /// <summary>
        /// Joins the filters for each recognised value with Or. Each value is tested against
        /// severity names, then update type names, then device category names, comparing enum names
        /// without regard to case. The first match wins and unknown values are skipped. Only
        /// 'Others' depends on which option the value came with, so a severity name given under the
        /// type option still adds a severity filter. Returns null when no value is recognised or
        /// values is null.
        /// </summary>
        private static System.Linq.Expressions.Expression<Predicate<SoftwareComponentFilter>> GetFilterExpressionCliOptions(string option, string[] values)
        {
            System.Linq.Expressions.Expression<Predicate<SoftwareComponentFilter>> subExpression = null;
            if (values != null)
            {
                foreach (string value in values)
                {
                    if (value.Equals(UpdateConfigureSettings.Severity.Critical.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.CriticalCriticality : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.CriticalCriticality);
                    }
                    else if (value.Equals(UpdateConfigureSettings.Severity.Optional.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.OptionalCriticality : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.OptionalCriticality);
                    }
                    else if (value.Equals(UpdateConfigureSettings.Severity.Recommended.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.RecommendedCriticality : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.RecommendedCriticality);
                    }
                    else if (value.Equals(UpdateConfigureSettings.Severity.Security.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.SecurityCriticality : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.SecurityCriticality);
                    }
                    else if (value.Equals(UpdateConfigureSettings.UpdateTypes.Application.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.AppComponentType : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.AppComponentType);
                    }
                    else if (value.Equals(UpdateConfigureSettings.UpdateTypes.Bios.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.BiosComponentType : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.BiosComponentType);
                    }
                    else if (value.Equals(UpdateConfigureSettings.UpdateTypes.Driver.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.DriverComponentType : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.DriverComponentType);
                    }
                    else if (value.Equals(UpdateConfigureSettings.UpdateTypes.Firmware.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.FirmwareComponentType : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.FirmwareComponentType);
                    }
                    else if (value.Equals(UpdateConfigureSettings.UpdateTypes.Others.ToString(), StringComparison.InvariantCultureIgnoreCase)
                            && Arguments.UpdateType.Equals(option, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // 'Others' is a name in both UpdateTypes and DeviceCategory, so the option
                        // decides. Under the type option it maps to OtherComponentTypes; under the
                        // category option this test fails and the DeviceCategory branch below maps
                        // it to OtherCategories; under the severity option it matches neither and
                        // is skipped.
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.OtherComponentTypes : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.OtherComponentTypes);
                    }
                    else if (value.Equals(UpdateConfigureSettings.UpdateTypes.Utility.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.UtilityComponentType : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.UtilityComponentType);
                    }
                    else if (value.Equals(UpdateConfigureSettings.DeviceCategory.Audio.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.AudioCategory : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.AudioCategory);
                    }
                    else if (value.Equals(UpdateConfigureSettings.DeviceCategory.Chipset.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.ChipSetCategory : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.ChipSetCategory);
                    }
                    else if (value.Equals(UpdateConfigureSettings.DeviceCategory.Input.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.InputCategory : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.InputCategory);
                    }
                    else if (value.Equals(UpdateConfigureSettings.DeviceCategory.Network.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.NetworkCategory : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.NetworkCategory);
                    }
                    else if (value.Equals(UpdateConfigureSettings.DeviceCategory.Storage.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.StorageCategory : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.StorageCategory);
                    }
                    else if (value.Equals(UpdateConfigureSettings.DeviceCategory.Others.ToString(), StringComparison.InvariantCultureIgnoreCase)
                        && Arguments.UpdateDeviceCategory.Equals(option, StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.OtherCategories : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.OtherCategories);
                    }
                    else if (value.Equals(UpdateConfigureSettings.DeviceCategory.Video.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        subExpression = subExpression == null ? Torritix.Obviria.UpdateClient.Filters.VideoCategory : subExpression.Or(Torritix.Obviria.UpdateClient.Filters.VideoCategory);
                    }
                }
            }
            return subExpression;
        }

        /// <summary>
        /// Uses the same rule as the reboot switch: true only for a present option matching
        /// 'enable', otherwise false, with no fallback setting.
        /// </summary>
        public static bool GetForceUpdateValue(CommandInfo cmd)
        {
            if (cmd.CommandOption != null)
            {
                var searchValue = cmd.CommandOption.FirstOrDefault(x => (x.Key.Substring(1).ToLower() == Arguments.ForceUpdate.ToLower())).Value;
                if (searchValue != null)
                {
                    return Arguments.IsValidMatch(searchValue, "enable");
                }
            }
            return false;
        }
        #endregion
    }
}
