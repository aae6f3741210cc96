/*
 * Builds the command-line help text. Usage collects every header, command, option and note line
 * into a list in display order. FormatHelpInfo then turns that list into one string: empty entries
 * become blank lines, and longer entries pass through ReWrapText so they fit the console width.
 * ReWrapText collapses whitespace and cuts text into pieces no longer than a given size, breaking
 * at a space where it can. Wrapped entries that began with four spaces get four spaces on their
 * first piece and eight on the rest, giving a hanging indent. Nothing is cached; each call
 * rebuilds the text and rereads the console width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Torritix.Obviria.ServiceShell.Configuration;

namespace Torritix.RALTARIO.CLI
{
    /// <summary>
    /// All members are static, so callers use UsageInformation.Usage() directly without creating an
    /// instance.
    /// </summary>
    public class UsageInformation
    {
        // Notes on certain commands which requires additional clarification
        private const string PROXY_NOTE = "NOTE: Changing this option will cause validation of all custom proxy settings.";
        private const string SILENT_NOTE = "NOTE: This option cannot be used with any other options except -outputLog and -silent.";

        /// <summary>
        /// Returns the whole help text as one string. The order of the Add calls is the order on
        /// screen: a blank line, the version, the syntax line, the commands, the options, then the
        /// reserved-folder notes. Each string.Empty entry becomes one blank line, which separates
        /// one command or option block from the next.
        /// </summary>
        public static string Usage()
        {
            var usageStringList = new List<string>();
            // The leading empty entry puts a blank line before the version banner.
            usageStringList.Add(string.Empty);
            // The version text from Program.GetVersion is wrapped like every other entry if it is
            // wider than the console.
            usageStringList.Add(Program.GetVersion());
            usageStringList.Add("Usage:");
            usageStringList.Add(string.Empty);
            // The syntax line uses the current AppDomain's friendly name, which for the default
            // domain is the executable's file name. The examples further down spell out
            // raltario-cli literally instead.
            usageStringList.Add(AppDomain.CurrentDomain.FriendlyName + " /<command> [-<option1>=<value1>] [-<option2>=<value2>]...");
            usageStringList.Add(string.Empty);

            // Show commands
            usageStringList.Add("Commands: ");
            // Command entries start with four spaces, so when one is too wide FormatHelpInfo
            // indents its continuation lines by eight spaces.
            usageStringList.Add("    /help - Displays usage information.");
            usageStringList.Add("    /? - Displays usage information.");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    /scan - Performs a system scan to determine the updates for the current system configuration.");
            // Each command is followed by a line naming the options it accepts. These lists and
            // the option blocks below are separate literal strings, so adding an option means
            // updating both the command's list and the option section.
            usageStringList.Add("    This command supports the following options: -catalogLocation, -defaultSourceLocation, -updateSeverity, -updateType, -updateDeviceCategory, -report, -silent, -outputLog");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    /applyUpdates - Applies all updates for the current system configuration.");
            usageStringList.Add("    This command supports the following options: -catalogLocation, -defaultSourceLocation, -updateSeverity, -updateType, -updateDeviceCategory, -reboot, -silent, -outputLog, -autoSuspendBitLocker, -encryptionKey, -encryptedPassword, -encryptedPasswordFile, -forceUpdate");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    /driverInstall - Installs all base drivers for the current system configuration on a freshly installed operating system.");
            usageStringList.Add("    This command supports the following options: -driverLibraryLocation, -reboot, -silent, -outputLog");
            usageStringList.Add(string.Empty);
            // The application display name is read from ClientApplicationInfo at run time and
            // concatenated into the string; it is not written into the literal.
            usageStringList.Add("    /configure - Allows configuration of " + ClientApplicationInfo.AppDisplayName + " based on settings provided in the supported options.");
            // This is the longest entry in the help. With the fallback width of 128 the wrap size
            // is 113, so it is split into many pieces, printed with an eight-space hanging indent
            // after the first.
            usageStringList.Add("    This command supports the following options: -importSettings, -exportSettings, -lockSettings, -biosPassword,-secureBiosPassword, -advancedDriverRestore, -driverLibraryLocation, -catalogLocation, -defaultSourceLocation, -allowXML, -updatesNotification, -downloadLocation, -updateSeverity, -updateType, -updateDeviceCategory, -customProxy, -proxyAuthentication, -proxyHost, -proxyPort, -proxyFallbackToDirectConnection, -proxyUsername, -proxyPassword,-secureProxyPassword, -silent, -outputLog, -scheduleAction, -scheduleDaily, -scheduleWeekly, -scheduleMonthly, -scheduleManual, -scheduleAuto, -systemRestartDeferral -deferralRestartInterval -deferralRestartCount, -installationDeferral -deferralInstallInterval -deferralInstallCount,  -restoreDefaults, -autoSuspendBitLocker, -maxRetry, -delayDays, -forcerestart, -ringdeployment");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    /generateEncryptedPassword - Generates an encrypted BIOS password.");
            // Names written with a comma and no space, such as
            // -encryptionKey,-secureEncryptionKey, stay joined after whitespace collapsing.
            // ReWrapText breaks only at spaces, so it treats such a pair as one word and never
            // splits it across lines.
            usageStringList.Add("    This command supports the following options: -encryptionKey,-secureEncryptionKey, -password,-securePassword, -outputPath");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    /customnotification - Allows configuration of custom notifications");
            // The mandatory-option note is part of the same string, so it wraps together with the
            // option list rather than getting a line of its own.
            usageStringList.Add("    This command supports the following options: -heading, -body , -timestamp. NOTE: For customnotification, all the three options -heading, -body, -timestamp are mandatory");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    /version - Displays the version.");
            usageStringList.Add(string.Empty);
            // Two empty entries give two blank lines between the command list and the option list.
            usageStringList.Add(string.Empty);

            // Show options
            usageStringList.Add("The following options are available to use with the commands:");
            usageStringList.Add(string.Empty);

            // Option blocks from here on share one layout: a description, an Expected value(s)
            // line, one or more Ex lines, then an empty entry that prints as a blank line.
            usageStringList.Add("    -help - Displays usage information.");
            usageStringList.Add("    -? - Displays usage information.");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -report - Allows the user to create an XML report of the applicable updates.");
            usageStringList.Add("    Expected value(s): <folder path>");
            // Backslashes are doubled because these are regular C# string literals; the console
            // shows a single backslash in each path.
            usageStringList.Add("    Ex: > raltario-cli /scan -report=C:\\Temp\\");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -silent - Allows the user to hide status and progress information on the console.");
            usageStringList.Add("    Expected value(s): None");
            // Options that take no value show the bare flag in the example, with no equals sign.
            usageStringList.Add("    Ex: > raltario-cli /scan -silent");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -outputLog - Allows the user to log the status and progress information of a command execution in a given log path.");
            usageStringList.Add("    Expected value(s): <file path> with .log extension");
            usageStringList.Add("    Ex: > raltario-cli /scan -outputLog=C:\\Temp\\scanOutput.log");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -reboot - Reboot the system automatically (if required).");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    Ex:> raltario-cli /applyUpdates -reboot=enable");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -forceUpdate - Set the forceUpdate option to override pause");
            usageStringList.Add("    Expected value(s): enable/disable");
            usageStringList.Add("    Ex: > raltario-cli /applyupdates -forceUpdate=enable/disable");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -catalogLocation - Allows the user to set the repository/catalog file location. If used with /applyUpdates, only one path may be specified.");
            usageStringList.Add("    Expected value(s): <file path(s)>");
            // Several catalog paths are given in one value, separated by semicolons with no
            // spaces.
            usageStringList.Add("    Ex: > raltario-cli /configure -catalogLocation=C:\\catalog.xml;C:\\catalog2.cab");
            usageStringList.Add("    Ex: > raltario-cli /applyUpdates -catalogLocation=C:\\catalog.xml;C:\\catalog2.cab");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -driverLibraryLocation - Allows the user to set the system driver catalog location. If this option is not specified, the driver library shall be downloaded from Torritix.com. NOTE: Requires functional networking components.");
            usageStringList.Add("    Expected value(s): <file path>");
            usageStringList.Add("    Ex: > raltario-cli /configure -driverLibraryLocation=C:\\Temp\\DriverLibrary.cab");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -advancedDriverRestore - Allows the user to enable or disable the Advanced Driver Restore feature in the UI.");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    Ex: > raltario-cli /configure -advancedDriverRestore=disable");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -updateSeverity - Allows the user to filter updates based on severity.");
            usageStringList.Add("    Expected value(s): (security,critical,recommended,optional)");
            usageStringList.Add("    Ex: > raltario-cli /configure -updateSeverity=recommended,optional");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -updateType - Allows the user to filter updates based on update type.");
            usageStringList.Add("    Expected value(s): (bios,firmware,driver,application,utility,others)");
            usageStringList.Add("    Ex: > raltario-cli /configure -updateType=bios");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -updateDeviceCategory - Allows the user to filter updates based on device type.");
            usageStringList.Add("    Expected value(s): (audio,video,network,storage,input,chipset,others)");
            usageStringList.Add("    Ex: > raltario-cli /configure -updateDeviceCategory=network,storage");
            usageStringList.Add(string.Empty);
            // The same restriction note appears in the -importSettings, -lockSettings and
            // -exportSettings descriptions as its own literal, so a wording change must be made in
            // each copy.
            usageStringList.Add("    -importSettings - Allows the user to import application settings file. NOTE: This option cannot be used with any other options except -outputLog and -silent.");
            usageStringList.Add("    Expected value(s): <file path>");
            usageStringList.Add("    Ex: > raltario-cli /configure -importSettings=C:\\Temp\\Settings.xml");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -lockSettings - Allows the user to lock all the settings in the UI. NOTE: This option cannot be used with any other options except -outputLog and -silent.");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    Ex: > raltario-cli /configure -lockSettings=enable");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -exportSettings - Allows the user to export application settings to the specified folder path. NOTE: This option cannot be used with any other options except -outputLog and -silent.");
            usageStringList.Add("    Expected value(s): <folder path>");
            usageStringList.Add("    Ex: > raltario-cli /configure -exportSettings=C:\\Temp\\");
            usageStringList.Add(string.Empty);
            // Each escaped quote prints as a plain double quote, so the user sees the clearing
            // value as two quote marks.
            usageStringList.Add("    -biosPassword - Allows the user to provide the unencrypted BIOS password. The password will be cleared if a password is not provided or \"\" is supplied. NOTE: The value needs to be enclosed in double quotes.");
            usageStringList.Add("    Expected value(s): <password|\"\">");
            usageStringList.Add("    Ex: > raltario-cli /configure -biosPassword=\"Test1234\"");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -secureBiosPassword - Allows the user to provide the secured BIOS password which is masked when entered on the input prompt. The password will be cleared if a password is not provided or \"\" is supplied. NOTE: The value needs to be enclosed in double quotes.");
            usageStringList.Add("    Expected value(s): <password|\"\">");
            // Secure variants take no value on the command line. The entry after the example shows
            // the masked prompt the user then answers.
            usageStringList.Add("    Ex: > raltario-cli /configure -secureBiosPassword");
            usageStringList.Add("    Enter the password:\"Test1234\"- Displayed as ********");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -downloadLocation - Allows the user to specify the location to override the default application download path.");
            usageStringList.Add("    Expected value(s): <folder path>");
            usageStringList.Add("    Ex: > raltario-cli /configure -downloadLocation=C:\\Temp\\AppDownload");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -customProxy - Allows the user to enable or disable the use of custom proxy. NOTE: Setting this option to enable will cause validation of all custom proxy settings.");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    Ex: > raltario-cli /configure -customProxy=enable");
            usageStringList.Add(string.Empty);
            // From here through -secureProxyPassword, each proxy description carries the same
            // validation note that PROXY_NOTE holds, written inline in its own string.
            usageStringList.Add("    -proxyHost - Allows the user to specify the proxy host. Giving an empty string as the value to this option clears proxy host. NOTE: Changing this option will cause validation of all custom proxy settings.");
            usageStringList.Add("    Expected value(s): <FQDN|IP address|\"\">");
            usageStringList.Add("    Ex: > raltario-cli /configure -proxyHost=proxy.com");
            usageStringList.Add("    Ex: > raltario-cli /configure -proxyHost=\"\"");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -proxyPort - Allows the user to specify the proxy port. Giving an empty string as the value to this option clears proxy port. NOTE: Changing this option will cause validation of all custom proxy settings.");
            usageStringList.Add("    Expected value(s): <port|\"\">");
            usageStringList.Add("    Ex: > raltario-cli /configure -proxyPort=8080");
            usageStringList.Add("    Ex: > raltario-cli /configure -proxyPort=\"\"");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -proxyFallbackToDirectConnection - Allows the user to enable or disable the use of internet connection if proxy fails. NOTE: Changing this option will cause validation of all custom proxy settings.");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    Ex: > raltario-cli /configure -proxyFallbackToDirectConnection=enable");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -proxyAuthentication - Allows the user to enable or disable the use of proxy authentication. NOTE: Changing this option will cause validation of all custom proxy settings.");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    Ex: > raltario-cli /configure -proxyAuthentication=enable");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -proxyUsername - Allows the user to specify the proxy username. Giving an empty string as the value to this option clears proxy username. NOTE: Changing this option will cause validation of all custom proxy settings.");
            usageStringList.Add("    Expected value(s): <username|\"\">");
            usageStringList.Add("    Ex: > raltario-cli /configure -proxyUsername=\"john doe\"");
            usageStringList.Add("    Ex: > raltario-cli /configure -proxyUsername=\"\"");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -proxyPassword - Allows the user to specify the proxy password. Giving an empty string as the value to this option clears proxy password. NOTE: Changing this option will cause validation of all custom proxy settings. The value needs to be enclosed in double quotes");
            usageStringList.Add("    Expected value(s): <password|\"\">");
            usageStringList.Add("    Ex: > raltario-cli /configure -proxyPassword=\"my password\"");
            usageStringList.Add("    Ex: > raltario-cli /configure -proxyPassword=\"\"");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -secureProxyPassword - Allows the user to specify the proxy password. Giving an empty string as the value to this option clears proxy password. NOTE: Changing this option will cause validation of all custom proxy settings. The value needs to be enclosed in double quotes");
            usageStringList.Add("    Expected value(s): <password|\"\">");
            usageStringList.Add("    Ex: > raltario-cli /configure -secureProxyPassword");
            // Both masked-prompt examples are separate entries starting with four spaces, so they
            // line up under the example above them.
            usageStringList.Add("    Ex: > Enter the password:\"my password\"- Displayed as ********");
            usageStringList.Add("    Ex: > Enter the password:\"\"- Displayed as *");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -scheduleAction - Allows the user to specify the action to perform when updates are found.");
            usageStringList.Add("    Expected value(s): <NotifyAvailableUpdates | DownloadAndNotify | DownloadInstallAndNotify>");
            usageStringList.Add("    Ex: > raltario-cli /configure -scheduleAction=NotifyAvailableUpdates");
            usageStringList.Add(string.Empty);
            // Each timed schedule option lists the other schedule options it cannot be combined
            // with. The time rules stated here (24-hour clock, 15-minute steps) are help text
            // only; nothing in this class checks them.
            usageStringList.Add("    -scheduleDaily - Allows the user to specify the time on which to schedule an update. NOTE: This option cannot be used with -scheduleManual, -scheduleAuto, -scheduleMonthly, -scheduleWeekly.");
            usageStringList.Add("    Expected value(s): Time[00:00(24 hr format, 15 mins increment)]");
            usageStringList.Add("    Ex: > raltario-cli /configure -scheduleDaily=23:45");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -scheduleWeekly - Allows the user to specify the day of the week and time on which to schedule an update. NOTE: This option cannot be used with -scheduleManual, -scheduleAuto, -scheduleMonthly, -scheduleDaily.");
            usageStringList.Add("    Expected value(s): Day [< Sun | Mon | Tue | Wed | Thu | Fri | Sat >],Time[00:00(24 hr format, 15 mins increment)]");
            usageStringList.Add("    Ex: > raltario-cli /configure -scheduleWeekly=Mon,23:45");
            usageStringList.Add(string.Empty);
            // This description is long enough to wrap even on wide consoles. Its two accepted
            // value formats follow as separate Expected value(s) entries so that each starts on
            // its own line.
            usageStringList.Add("    -scheduleMonthly - Allows the user to specify schedule values in two format to schedule an update. First format allows user to specify the day of the month and time. Second format allows user to specify the week, day and time of month. If the scheduled day is greater than the last day of the month, the update will be performed on the last day of that month. NOTE: This option cannot be used with -scheduleManual, -scheduleAuto, -scheduleWeekly, -scheduleDaily");
            usageStringList.Add("    Expected value(s) for first format: Date of month [1 - 31],Time[00:00(24 hr format, 15 mins increment)]");
            usageStringList.Add("    Expected value(s) for second format: Week [< first | second | third | fourth | last >],Day [< Sun | Mon | Tue | Wed | Thu | Fri | Sat >],Time[00:00(24 hr format, 15 mins increment)]");
            usageStringList.Add("    Ex: > raltario-cli /configure -scheduleMonthly=28,00:45");
            usageStringList.Add("    Ex: > raltario-cli /configure -scheduleMonthly=second,Fri,00:45");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -scheduleManual - Allows the user to disable the automatic schedule and enable only manual updates. NOTE: This option cannot be used with -scheduleAuto, -scheduleWeekly, -scheduleMonthly, -scheduleDaily");
            usageStringList.Add("    Expected value(s): None");
            usageStringList.Add("    Ex: > raltario-cli /configure -scheduleManual");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -scheduleAuto - Allows the user to enable the default automatic update schedule. NOTE: Automatic updates execute every 3 days. Also, this option cannot be used with -scheduleManual, -scheduleWeekly, -scheduleMonthly, -scheduleDaily");
            usageStringList.Add("    Expected value(s): None");
            usageStringList.Add("    Ex: > raltario-cli /configure -scheduleAuto");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -restoreDefaults - Allows the user to restore default settings.");
            usageStringList.Add("    Expected value(s): None");
            usageStringList.Add("    Ex: > raltario-cli /configure -restoreDefaults");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -autoSuspendBitLocker - Allows the user to enable or disable the automatic suspension of BitLocker, when applying BIOS updates.");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    Ex: > raltario-cli /configure -autoSuspendBitLocker=enable");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -defaultSourceLocation - Enable or Disable the default source location (torritix.com).");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    Ex: > raltario-cli /configure -defaultSourceLocation=enable");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -allowXML - Allows the user to Enable or Disable XML Catalog file.");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    Ex: > raltario-cli /configure -allowXML=enable");
            usageStringList.Add("    Ex: > raltario-cli /configure -allowXML=enable -catalogLocation=C:\\catalog.xml");
            usageStringList.Add("    Ex: > raltario-cli /configure -catalogLocation=C:\\catalog.xml -allowXML=enable");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -updatesNotification - Enable or Disable toast Notifications");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    Ex: > raltario-cli /configure -updatesNotification=enable");
            usageStringList.Add(string.Empty);
            // The deferral interval and count options have no block of their own. Their
            // description and value entries sit inside the parent deferral block, followed by
            // examples shared with the parent option.
            usageStringList.Add("    -systemRestartDeferral - Allows the user to Enable or Disable system restart deferral options. Note: -deferralRestartInterval and -deferralRestartCount is required to be specified along with Enable option.");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    -deferralRestartInterval -Allows the user to set the deferral restart interval");
            usageStringList.Add("    Expected value(s):  <1-99>");
            usageStringList.Add("    -deferralRestartCount -Allows the user to set the deferral restart count");
            usageStringList.Add("    Expected value(s):  <1-9>");
            usageStringList.Add("    Ex: > raltario-cli /configure -systemRestartDeferral=enable -deferralRestartInterval=1 -deferralRestartCount=2");
            usageStringList.Add("    Ex: > raltario-cli /configure -systemRestartDeferral=disable");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -installationDeferral -  Allows the user to Enable or Disable deferral install options. Note: -deferralInstallInterval and -deferralInstallCount is required to be specified along with Enable option.");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    -deferralInstallInterval -Allows the user to set the deferral install interval");
            usageStringList.Add("    Expected value(s):  <1-99>");
            usageStringList.Add("    -deferralInstallCount -Allows the user to set the deferral install count");
            usageStringList.Add("    Expected value(s):  <1-9>");
            usageStringList.Add("    Ex: > raltario-cli.exe /configure -installationDeferral=enable -deferralInstallInterval=1 -deferralInstallCount=2");
            usageStringList.Add("    Ex: > raltario-cli.exe /configure -installationDeferral=disable");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -maxRetry - Set the maximum retry attempts to install failed updates upon reboot. By default, the value is set to 2.");
            usageStringList.Add("    Expected value(s): <1|2|3>");
            usageStringList.Add("    Ex: > raltario-cli /configure -maxRetry=2");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -delayDays - Allow users to set the delay for updates.. By default, the value is set to 0.");
            usageStringList.Add("    Expected value(s): 0 to 45");
            usageStringList.Add("    Ex: > raltario-cli /configure -delayDays=2 ");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -forceRestart - Allows the user to Enable or Disable Force Restart during scheduled operation.");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    Ex: > raltario-cli /configure -forceRestart=enable");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -ringdeployment - Allows the user to enable or disable the Ring deployment.");
            usageStringList.Add("    Expected value(s): <enable|disable>");
            usageStringList.Add("    Ex: > raltario-cli /configure -ringdeployment=enable");
            usageStringList.Add(string.Empty);
            // The encrypted-password options from here on are shown with /applyUpdates and
            // /generateEncryptedPassword rather than /configure, as their examples show.
            usageStringList.Add("    -encryptedPassword - Allows the user to pass the encrypted password in-line along with the encryption key that was used to generate it. NOTE: -encryptionKey is required to be specified along with this option. Also, this value needs to be enclosed in double quotes.");
            usageStringList.Add("    Expected value(s): <encrypted password>");
            usageStringList.Add("    Ex: > raltario-cli /applyUpdates -encryptedPassword=\"myEncryptedPassword\" -encryptionKey=\"myEncryptionKey\"");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -secureEncryptedPassword - Allows the user to pass the encrypted password on input prompt along with the secure encryption key that was used to generate it. NOTE: -securedEncryptionKey is required to be specified along with this option. Also, this value needs to be enclosed in double quotes.");
            usageStringList.Add("    Expected value(s): <secure encrypted password>");
            usageStringList.Add("    Ex: > raltario-cli /applyUpdates -secureEncryptedPassword -secureEncryptionKey");
            usageStringList.Add("    Ex: > Enter the password:\"myEncryptedPassword\"- Displayed as *******************");
            usageStringList.Add("    Ex: > Enter the encryptionkey:\"myEncryptionKey\"- Displayed as ***************");
            usageStringList.Add(string.Empty);
            // The key rules in this description are text for the user; Usage performs no check on
            // any value.
            usageStringList.Add("    -encryptionKey - Allows the user to specify the encryption key used to encrypt the password. NOTE: The key provided must be at least six nonwhitespace characters and include an uppercase letter, a lowercase letter, and a digit. Also, this value needs to be enclosed in double quotes.");
            usageStringList.Add("    Expected value(s): <encryption key>");
            usageStringList.Add("    Ex: > raltario-cli /applyUpdates -encryptedPassword=\"myEncryptedPassword\" -encryptionKey=\"myEncryptionKey\"");
            usageStringList.Add("    Ex: > raltario-cli /generateEncryptedPassword -encryptionKey=\"myEncryptionKey\" -password=\"myPassword\" -outputPath=C:\\Temp");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -secureEncryptionKey - Allows the user to specify the secured encryption key used to encrypt the secured password. NOTE: The key provided must be at least six nonwhitespace characters and include an uppercase letter, a lowercase letter, and a digit. Also, this value needs to be enclosed in double quotes.");
            usageStringList.Add("    Expected value(s): <secure encryption key>");
            usageStringList.Add("    Ex: > raltario-cli /applyUpdates -secureEncryptedPassword -secureEncryptionKey");
            usageStringList.Add("    Ex: > Enter the password:\"myEncryptedPassword\"- Displayed as *******************");
            usageStringList.Add("    Ex: > Enter the encryptionkey:\"myEncryptionKey\"- Displayed as ***************");
            usageStringList.Add("    Ex: > raltario-cli /generateEncryptedPassword -secureEncryptionKey -securePassword -outputPath=C:\\Temp");
            usageStringList.Add("    Ex: > Enter the encryptionkey:\"myEncryptionKey\"- Displayed as ***************");
            usageStringList.Add("    Ex: > Enter the password:\"myEncryptedPassword\"- Displayed as *******************");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -encryptedPasswordFile - Allows the user to pass the encrypted password via file. NOTE: -encryptionKey is required to be specified along with this option.");
            usageStringList.Add("    Expected value(s): <file path>");
            usageStringList.Add("    Ex: > raltario-cli /applyUpdates -encryptedPasswordFile=C:\\Temp\\encryptedPassword.txt -encryptionKey=\"myEncryptionKey\"");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -password - Allows the user to specify the password to be encrypted. NOTE: -encryptionKey is required to be specified along with this option. Also, this value needs to be enclosed in double quotes.");
            usageStringList.Add("    Expected value(s): <password>");
            usageStringList.Add("    Ex: > raltario-cli /generateEncryptedPassword -encryptionKey=\"myEncryptionKey\" -password=\"myPassword\"");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -securePassword - Allows the user to input the secured password to be encrypted. NOTE: -secureEncryptionKey is required to be specified along with this option. Also, this value needs to be enclosed in double quotes.");
            usageStringList.Add("    Expected value(s): <securePassword>");
            usageStringList.Add("    Ex: > raltario-cli /generateEncryptedPassword -secureEncryptionKey -securePassword");
            usageStringList.Add("    Ex: > Enter the encryptionkey:\"myEncryptionKey\"- Displayed as ***************");
            usageStringList.Add("    Ex: > Enter the password:\"myEncryptedPassword\"- Displayed as *******************");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -outputPath - Allows the user to specify the folder path to which encrypted password file is saved.");
            usageStringList.Add("    Expected value(s): <folder path>");
            usageStringList.Add("    Ex: > raltario-cli /generateEncryptedPassword -encryptionKey=\"myEncryptionKey\" -password=\"myPassword\" -outputPath=C:\\Temp");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    -heading -Allows the user to set the heading for the notification.");
            usageStringList.Add("    Expected value(s): text for heading of the notification.The maximum length of the heading is 80 characters.");
            usageStringList.Add("    -body -Allows the user to set the content/body for the notification.");
            usageStringList.Add("    Expected value(s): text for content of the notification.The maximum length of the body is 750 characters.");
            usageStringList.Add("    -timestamp -Allows the user to set the timestamp for the notification.");
            usageStringList.Add("    Expected value(s): future date and time to schedule the notification.");
            // The timestamp example joins the date and time with a comma and no space, so the
            // whole value stays one token.
            usageStringList.Add("    Ex: > raltario-cli.exe /customnotification -heading=\"I am heading\" -body=\"I am body\" -timestamp=9/19/2022,00:46");
            usageStringList.Add(string.Empty);

            // The closing notes list reserved folders. The folder entries are short, indented
            // entries that normally print unwrapped.
            usageStringList.Add("Note: The folders listed below are reserved for system use and are restricted for user level access:");
            usageStringList.Add("    C:\\Windows");
            usageStringList.Add("    C:\\Program Files");
            usageStringList.Add("    C:\\Program Files (x86)");
            usageStringList.Add("    C:\\Users\\Public");
            usageStringList.Add("    C:\\ProgramData");
            usageStringList.Add("    C:\\ProgramData\\UpdateService\\Clients");
            usageStringList.Add(string.Empty);
            // This note has no leading spaces, so if it wraps its pieces are printed flush left
            // rather than with a hanging indent.
            usageStringList.Add("Note: C:\\ProgramData and all it's subfolders are restricted for user level access except for Torritix subfolder - C:\\ProgramData\\Torritix");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    The sub-folders, \"Microsoft\" and \"Windows\", under the following System folders are restricted for user level access:");
            // The <UserName> placeholder is literal text; nothing here replaces it with the
            // current user's name.
            usageStringList.Add("    C:\\Users\\<UserName>\\AppData\\Roaming");
            usageStringList.Add("    C:\\Users\\<UserName>\\AppData\\Local");
            usageStringList.Add("    C:\\Users\\<UserName>");
            usageStringList.Add(string.Empty);
            usageStringList.Add("    Application logs (files with extension \".log\") can be stored under C:\\ProgramData\\Torritix.");
            usageStringList.Add(string.Empty);

            // FormatHelpInfo builds the text with AppendLine throughout, so the returned string's
            // lines end with Environment.NewLine.
            return FormatHelpInfo(usageStringList).ToString();
        }

        /// <summary>
        /// Renders the list line by line into a StringBuilder. Empty entries become bare line
        /// breaks. Any other entry is wrapped to the console width minus 15. If wrapping yields a
        /// single piece, the entry is written unchanged with its original spacing; otherwise the
        /// wrapped pieces are written with their indentation rebuilt.
        /// </summary>
        private static StringBuilder FormatHelpInfo(List<string> list)
        {
            StringBuilder formattedString = new StringBuilder();
            // The foreach keeps list order, so the output order matches the order of the Add calls
            // in Usage.
            foreach (string line in list)
            {
                // Empty entries skip the width lookup and wrapping entirely and become a single
                // line break.
                if (string.IsNullOrEmpty(line))
                {
                    formattedString.AppendLine();
                    continue;
                }
                // 128 is the fallback width. Console.BufferWidth replaces it when it can be read,
                // and any exception it throws is swallowed so the fallback stays. The width is
                // read again for every non-empty entry, not once per call.
                int bufferSize = 128;
                try { bufferSize = Console.BufferWidth; } catch { }
                // Mono reports a width of 0 there instead of throwing, which gets the same 128.
                if (bufferSize == 0) bufferSize = 128;
                // The wrap size is 15 less than the width, so with the 128 fallback each piece
                // holds at most 113 characters. Even with the eight-space indent added below, a
                // continuation line then stays within 121 columns.
                List<string> lines = ReWrapText(line, bufferSize - 15);
                // A count of one means the entry fits. The else branch then writes the original
                // string, keeping its leading spaces and any internal whitespace runs that
                // ReWrapText would have collapsed.
                if (lines.Count > 1)
                {
                    // ReWrapText collapses the four leading spaces into one and trims it away, so
                    // the indent must be restored here. The first piece gets four spaces to match
                    // unwrapped entries, and the rest get eight so continuation text hangs under
                    // it. Entries with any other leading whitespace go to the else branch and lose
                    // it.
                    if (line.StartsWith("    "))
                    {
                        formattedString.AppendLine("    " + lines[0]);
                        for (int j = 1; j < lines.Count; j++)
                        {
                            formattedString.AppendLine("        " + lines[j]);
                        }
                    }
                    else
                    {
                        // Unindented entries, such as headings and top-level notes, are written
                        // piece by piece with no indent.
                        lines.ForEach(delegate(string l)
                        {
                            formattedString.AppendLine(l);
                        });
                    }
                }
                else
                {
                    formattedString.AppendLine(line);
                }
            }
            // Every branch uses AppendLine, so each entry ends with a line break, the last one
            // included.
            return formattedString;
        }

        /// <summary>
        /// Splits text into pieces of at most size characters, after turning every whitespace run
        /// (tabs and newlines included) into one space. Breaks fall at a space where possible. Each
        /// piece is trimmed, so the space at a break is dropped. An empty string yields an empty
        /// list, and a null textblock makes Regex.Replace throw ArgumentNullException.
        /// </summary>
        public static List<string> ReWrapText(string textblock, int size)
        {
            List<string> list = new List<string>();

            // first convert all sequences of whitespaces into single space characters
            string text = Regex.Replace(textblock, @"\s+", " ");

            // offset marks the start of the text not yet emitted. The loop runs only while more
            // than size characters remain, leaving the final piece to the tail check after the
            // loop.
            int offset = 0;
            while (text.Length > offset + size)
            {
                string temp = string.Empty;

                // if the end of the substring is a whitespace
                if (text[offset + size] == ' ')
                {
                    // The character just past the window is a space, so the window ends on a word
                    // boundary and is taken whole. That space becomes the first character of the
                    // next piece and is trimmed off there.
                    temp = text.Substring(offset, size);
                    offset += size;
                }
                else
                {
                    // if not go back to the first whitespace character from the end of the substring 
                    int indexOfWS = size - 1; // -1 since we do not want to include whitespace characters
                    // Scans left from the last character in the window for a space. The loop stops
                    // at index 0 without testing it, so a space at offset itself is never used as
                    // a break. For example, with text "aaa bbb ccc" and size 5: text[5] is 'b',
                    // and scanning from 4 finds the space at 3, giving "aaa" and offset 3. The
                    // next window finds the space at 7, giving "bbb", and the remaining " ccc" is
                    // added as "ccc".
                    while (text[indexOfWS + offset] != ' ' && indexOfWS > 0)
                    {
                        --indexOfWS;
                    }

                    // if there are no white spaces in the block, then cut it there
                    if (indexOfWS == 0)
                    {
                        // No space was found in the window, so the word is cut at exactly size
                        // characters. For example, "abcdefgh" with size 3 yields "abc", then
                        // "def", then "gh" from the tail check.
                        temp = text.Substring(offset, size);
                        offset += size;
                    }
                    else
                    {
                        // A length of indexOfWS stops just before the found space, so this piece
                        // ends on a word and the next begins with the space. Pieces that start
                        // with such a space hold at most size - 1 characters after trimming.
                        temp = text.Substring(offset, indexOfWS);
                        offset += indexOfWS;
                    }
                }

                // add it
                list.Add(temp.Trim());
            }

            // if there is still text left in the end of original block, then just add it as well
            if (offset < text.Length)
                list.Add(text.Substring(offset).Trim());

            // For non-empty text and a positive size the list has at least one piece. Each break
            // leaves offset below the text length, so the tail check always adds whatever follows
            // the last break.
            return list;
        }
    }
}
