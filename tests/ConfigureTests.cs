/*
 * Drives the program's /configure command through CliRunner, one folder per test, and checks
 * either the exit code or what a later export holds. Export runs /configure -exportSettings into
 * the runner's folder and loads the fixed-name file it writes. Stored picks one property from that
 * file by name and joins its values with ';'. Tests chain several runs on the same runner, so what
 * one run stores is still there for the next, even after a run that was refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Torritix.Tests
{
    /// <summary>
    /// /configure through the exe. What a run stores is read back by a later run's -exportSettings.
    /// </summary>
    public class ConfigureTests
    {
        [Fact]
        public void MonthlyScheduleIsStored()
        {
            using (var cli = new CliRunner())
            {
                // "last" and "Fri" are given in short, lower-case forms and come back below as
                // Last and Friday.
                Assert.Equal(0, cli.Run("/configure", "-scheduleAction=DownloadInstallAndNotify", "-scheduleMonthly=last,Fri,23:45").ExitCode);
                // This run exits 107, and the export below still holds the first run's schedule,
                // so a refused run changes nothing that was stored.
                Assert.Equal(107, cli.Run("/configure", "-scheduleMonthly=0,10:00").ExitCode);
                XDocument xml = Export(cli);
                Assert.Equal("Monthly", Stored(xml, "ScheduleMode"));
                // The action DownloadInstallAndNotify is stored under another item name and value,
                // InstallUpdates.
                Assert.Equal("InstallUpdates", Stored(xml, "AutomationMode"));
                Assert.Equal("DayOfWeek", Stored(xml, "MonthlyScheduleMode"));
                Assert.Equal("Last", Stored(xml, "WeekOfMonth"));
                Assert.Equal("Friday", Stored(xml, "DayOfWeek"));
                // Only the end of Time is checked: the option gives a time of day, and the date
                // part before the T is not fixed by it.
                Assert.EndsWith("T23:45:00", Stored(xml, "Time"));
            }
        }

        [Fact]
        public void FiltersKeepOnlyTheNamedChoices()
        {
            using (var cli = new CliRunner())
            {
                // Each option takes a comma-separated list; named choices read true and the
                // unnamed ones checked here read false.
                Assert.Equal(0, cli.Run("/configure", "-updateType=bios,driver", "-updateSeverity=security", "-updateDeviceCategory=audio").ExitCode);
                XDocument xml = Export(cli);
                Assert.Equal("true", Stored(xml, "IsBiosSelected"));
                Assert.Equal("true", Stored(xml, "IsDriverSelected"));
                Assert.Equal("false", Stored(xml, "IsFirmwareSelected"));
                Assert.Equal("true", Stored(xml, "IsSecurityUpdatesSelected"));
                Assert.Equal("false", Stored(xml, "IsCriticalUpdatesSelected"));
                Assert.Equal("true", Stored(xml, "IsAudioSelected"));
                Assert.Equal("false", Stored(xml, "IsVideoSelected"));
            }
        }

        [Fact]
        public void ProxyIsStoredWithItsPasswordProtected()
        {
            using (var cli = new CliRunner())
            {
                Assert.Equal(0, cli.Run("/configure", "-customProxy=enable", "-proxyAuthentication=enable", "-proxyHost=proxy.example.com", "-proxyPort=8080", "-proxyFallbackToDirectConnection=enable", "-proxyUsername=bob", "-proxyPassword=secret").ExitCode);
                XDocument xml = Export(cli);
                Assert.Equal("false", Stored(xml, "UseDefaultProxy"));
                Assert.Equal("true", Stored(xml, "UseAuthentication"));
                Assert.Equal("proxy.example.com", Stored(xml, "Server"));
                Assert.Equal("8080", Stored(xml, "Port"));
                Assert.Equal("true", Stored(xml, "EnableProxyFallbackToDirectConnection"));
                Assert.Equal("bob", Stored(xml, "UserName"));
                // The credential is stored, but in a form that does not contain the password as
                // typed.
                Assert.NotEqual("", Stored(xml, "Credential"));
                Assert.DoesNotContain("secret", Stored(xml, "Credential"));
            }
        }

        [Fact]
        public void DeferralsNeedTheInstallActionAndTheirCompanions()
        {
            using (var cli = new CliRunner())
            {
                // Installation deferral with its interval and count still exits 109 while no
                // schedule action has been stored.
                Assert.Equal(109, cli.Run("/configure", "-installationDeferral=enable", "-deferralInstallInterval=4", "-deferralInstallCount=6").ExitCode);
                // Naming restart deferral without its interval, count and force-restart options
                // exits 107.
                Assert.Equal(107, cli.Run("/configure", "-scheduleAction=DownloadInstallAndNotify", "-systemRestartDeferral=Enable").ExitCode);
                Assert.Equal(0, cli.Run("/configure", "-scheduleAction=DownloadInstallAndNotify", "-systemRestartDeferral=enable", "-deferralRestartInterval=3", "-deferralRestartCount=5", "-forceRestart=enable").ExitCode);
                // The options that failed first now succeed, after the run before stored the
                // install action.
                Assert.Equal(0, cli.Run("/configure", "-installationDeferral=enable", "-deferralInstallInterval=4", "-deferralInstallCount=6").ExitCode);
                XDocument xml = Export(cli);
                // The export holds items from two separate successful runs, so a run leaves alone
                // the settings it does not name.
                Assert.Equal("true", Stored(xml, "SystemRestartDeferral"));
                Assert.Equal("3", Stored(xml, "DeferRestartInterval"));
                Assert.Equal("5", Stored(xml, "DeferRestartCount"));
                Assert.Equal("true", Stored(xml, "EnableForceRestart"));
                Assert.Equal("true", Stored(xml, "InstallationDeferral"));
                Assert.Equal("4", Stored(xml, "DeferralInstallInterval"));
                Assert.Equal("6", Stored(xml, "DeferralInstallCount"));
            }
        }

        [Fact]
        public void LocationsAreStoredAndXmlCatalogsNeedAllowXml()
        {
            using (var cli = new CliRunner())
            {
                string catalog = Path.Combine(cli.Folder, "catalog.xml");
                string upperCatalog = Path.Combine(cli.Folder, "CATALOG.XML");
                string cabinet = Path.Combine(cli.Folder, "catalog.cab");
                string library = Path.Combine(cli.Folder, "drivers.cab");
                foreach (string file in new[] { catalog, upperCatalog, cabinet, library })
                {
                    File.WriteAllText(file, "x");
                }
                // The upper-case .XML catalog is refused with 107 when -allowXML is not given in
                // the same run.
                Assert.Equal(107, cli.Run("/configure", "-catalogLocation=" + upperCatalog).ExitCode);
                Assert.Equal(0, cli.Run("/configure", "-allowXML=enable", "-catalogLocation=" + catalog + ";" + cabinet, "-defaultSourceLocation=disable", "-downloadLocation=" + cli.Folder, "-advancedDriverRestore=enable", "-driverLibraryLocation=" + library).ExitCode);
                XDocument xml = Export(cli);
                // Stored joins several Value elements with ';', so this passes whether the two
                // paths were stored as one text or as two items.
                Assert.Equal(catalog + ";" + cabinet, Stored(xml, "CustomCatalogPaths"));
                Assert.Equal("true", Stored(xml, "EnableCatalogXML"));
                Assert.Equal("false", Stored(xml, "EnableDefaultTorritixCatalog"));
                Assert.Equal(cli.Folder, Stored(xml, "DownloadPath"));
                Assert.Equal("true", Stored(xml, "IsAdvancedDriverRestoreEnabled"));
                // Giving a library location stores it as the cabinet path and turns the default
                // cabinet source off.
                Assert.Equal(library, Stored(xml, "CabPath"));
                Assert.Equal("false", Stored(xml, "IsCabSourceTorritix"));
            }
        }

        [Fact]
        public void RestoreDefaultsClearsWhatImportBringsBack()
        {
            using (var cli = new CliRunner())
            {
                Assert.Equal(0, cli.Run("/configure", "-autoSuspendBitLocker=enable", "-maxRetry=3", "-delayDays=10", "-ringdeployment=enable", "-updatesNotification=disable", "-biosPassword=Bios123").ExitCode);
                // Export always writes this file name and the next export overwrites it, so it is
                // copied to saved.xml before defaults are restored.
                string exported = Path.Combine(cli.Folder, "TorritixCommandUpdateSettings.xml");
                string saved = Path.Combine(cli.Folder, "saved.xml");
                Export(cli);
                File.Copy(exported, saved);
                Assert.Equal(0, cli.Run("/configure", "-restoreDefaults").ExitCode);
                XDocument xml = Export(cli);
                // Stored is empty for a default, so joining the three into one string checks that
                // all are back to default; any leftover shows in the failure message.
                Assert.Equal("", Stored(xml, "MaxRetryAttempts") + Stored(xml, "BIOSCredential") + Stored(xml, "DisableNotification"));
                Assert.Equal(0, cli.Run("/configure", "-importSettings=" + saved).ExitCode);
                xml = Export(cli);
                Assert.Equal("true", Stored(xml, "SuspendBitLocker"));
                Assert.Equal("3", Stored(xml, "MaxRetryAttempts"));
                Assert.Equal("10", Stored(xml, "ExcludeUpdatesFromLastNDays"));
                Assert.Equal("true", Stored(xml, "EnableRingDeployment"));
                // Disabling notifications is stored as DisableNotification true, the inverse of
                // the option's word.
                Assert.Equal("true", Stored(xml, "DisableNotification"));
                Assert.NotEqual("", Stored(xml, "BIOSCredential"));
            }
        }

        [Fact]
        public void PolicyKeyLeavesOnlyTheNonConfigurableOptions()
        {
            using (var cli = new CliRunner())
            {
                // Creating this folder under the runner's registry folder makes the policy key
                // present for the program.
                string policy = Path.Combine(cli.Folder, "registry", "LocalMachine", "software", "policies", "torritix", "updateservice", "clients", "commandupdate");
                Directory.CreateDirectory(policy);
                // With the policy key present, a schedule option exits 9, with or without -silent.
                Assert.Equal(9, cli.Run("/configure", "-scheduleManual").ExitCode);
                Assert.Equal(9, cli.Run("/configure", "-silent", "-scheduleManual").ExitCode);
                // -lockSettings is still accepted and is written into the policy key's values
                // file.
                Assert.Equal(0, cli.Run("/configure", "-lockSettings=enable").ExitCode);
                Assert.Contains("LockSettings", File.ReadAllText(Path.Combine(policy, "preferences", "cfg", "values.xml")));
            }
        }

        /// <summary>
        /// Each row gives the expected code first and the options after it; the first row passes no
        /// options at all.
        /// </summary>
        [Theory]
        [InlineData(108)]
        [InlineData(106, "-report=x")]
        [InlineData(107, "-maxRetry=4")]
        [InlineData(109, "-scheduleDaily=10:00", "-scheduleManual")]
        [InlineData(107, "-importSettings=missing.xml")]
        [InlineData(1506, "-importSettings=machine.xml")]
        [InlineData(1505, "-exportSettings=/proc")]
        public void BadInputExitsWithItsCode(int expected, params string[] options)
        {
            using (var cli = new CliRunner())
            {
                // The output line is checked instead of ExitCode because 1505 and 1506 do not fit
                // in a process's low exit byte; 1506 would come back as 226.
                Assert.Contains("The program exited with return code: " + expected, cli.Run(new[] { "/configure" }.Concat(options).ToArray()).Output);
            }
        }

        /// <summary>
        /// Exports the stored settings into the runner's folder and returns the file.
        /// </summary>
        private static XDocument Export(CliRunner cli)
        {
            // Each call overwrites the file the previous call wrote, and the zero exit code is
            // asserted so a failed export stops the test here.
            Assert.Equal(0, cli.Run("/configure", "-exportSettings=" + cli.Folder).ExitCode);
            return XDocument.Load(Path.Combine(cli.Folder, "TorritixCommandUpdateSettings.xml"));
        }

        /// <summary>
        /// The exported value of a setting, items joined by ';'; empty when it is the default.
        /// </summary>
        private static string Stored(XDocument xml, string name)
        {
            // Single throws when the name is missing or appears more than once, so an unknown
            // property fails the test instead of reading as empty. A property with items "a" and
            // "b" gives "a;b".
            return string.Join(";", xml.Descendants("Property").Single(x => (string)x.Attribute("Name") == name).Descendants("Value").Select(x => x.Value));
        }
    }
}
