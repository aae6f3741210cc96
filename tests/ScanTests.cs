/*
 * Runs the program's /scan and /configure commands through CliRunner and checks what the scan
 * lists, reading release ids from lines of the form "TX...: ". The sample catalog is found by
 * climbing four folders from the test output folder. WriteCatalog saves filtered copies of it in
 * the runner's folder for cases where the catalog must hold only some packages. Exit codes below
 * 256 are checked through ExitCode, and larger ones, which covers every 500 here, through the
 * printed return-code line. One test stores catalog locations with /configure and relies on later
 * plain /scan runs in the same runner picking them up.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace Torritix.Tests
{
    /// <summary>
    /// /scan through the exe, on the sample machine against the sample catalog (or a copy of it).
    /// </summary>
    public class ScanTests
    {
        /// <summary>
        /// Exit codes above 255 reach the parent only modulo 256 here, so those are read from the
        /// program's last line.
        /// </summary>
        private const string EXITED = "The program exited with return code: ";

        /// <summary>
        /// Resolved once from the test assembly's base directory; GetFullPath collapses the four
        /// '..' steps, so the result is an absolute path.
        /// </summary>
        private static readonly string _SampleCatalog = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "ServiceStandIn", "catalog.xml"));

        [Fact]
        public void ScanListsTheNewerUpdatesForThisModelAndReportWritesThem()
        {
            using (var cli = new CliRunner())
            {
                // A full scan with no filter finds four updates, and -report names the folder in
                // which the XML report file is written.
                var (output, exitCode) = cli.Run("/scan", "-report=" + cli.Folder);
                Assert.Equal(0, exitCode);
                Assert.Contains("Number of applicable updates for the current system configuration: 4", output);
                Assert.Contains("TX6F1M3: Sample High Definition Audio Driver - Driver -- Recommended -- Audio", output);
                // This order is the reference for the filter test, whose narrowed lists keep the
                // same relative order.
                Assert.Equal(new[] { "TX5R2K0", "TX6F1M3", "TX8N4W7", "TX7A9C4" }, Listed(output));

                var report = XDocument.Load(Path.Combine(cli.Folder, "RALTARIOApplicableUpdates.xml")).Root;
                // The report keeps the listing order, with one update element per release.
                Assert.Equal(new[] { "TX5R2K0", "TX6F1M3", "TX8N4W7", "TX7A9C4" }, report.Elements("update").Select(update => (string)update.Element("release")));
                // Joins four child element values of the first update, TX5R2K0, so that all four
                // are compared in one assertion.
                Assert.Equal("Urgent BIOS Other 55", string.Join(" ", new[] { "urgency", "type", "category", "bytes" }.Select(name => (string)report.Element("update").Element(name))));

                // A report folder that does not exist is rejected with exit code 107.
                Assert.Equal(107, cli.Run("/scan", "-report=" + Path.Combine(cli.Folder, "missing")).ExitCode);
            }
        }

        [Fact]
        public void EachFilterOptionNarrowsTheList()
        {
            using (var cli = new CliRunner())
            {
                // Several comma-separated values are accepted in one option, and here each of the
                // two lists keeps two of the four updates.
                Assert.Equal(new[] { "TX6F1M3", "TX7A9C4" }, Listed(cli.Run("/scan", "-updateSeverity=recommended,security").Output));
                Assert.Equal(new[] { "TX5R2K0", "TX8N4W7" }, Listed(cli.Run("/scan", "-updateType=bios,application").Output));
                // A single category leaves only the audio driver seen in the full listing.
                Assert.Equal(new[] { "TX6F1M3" }, Listed(cli.Run("/scan", "-updateDeviceCategory=audio").Output));

                // A filter that matches none of the four updates ends with a message and return
                // code 500, read from the printed line.
                string output = cli.Run("/scan", "-updateDeviceCategory=video").Output;
                Assert.Contains("No updates are available for the selected filters.", output);
                Assert.Contains(EXITED + "500", output);
            }
        }

        [Fact]
        public void CatalogWithoutThisModelOrNoCatalogEndsWith500AndTheReason()
        {
            using (var cli = new CliRunner())
            {
                // The copy keeps only the packages listed for 0C11, so the catalog loads but holds
                // nothing for this machine.
                string output = cli.Run("/scan", "-catalogLocation=" + WriteCatalog(cli, "0C11")).Output;
                Assert.Contains("This system is not supported by the available update catalog.", output);
                Assert.Contains(EXITED + "500", output);

                // Disabling the default source while giving no catalog leaves the scan without any
                // catalog.
                output = cli.Run("/scan", "-defaultSourceLocation=disable").Output;
                Assert.Contains("No update catalog is available for this system.", output);
                Assert.Contains(EXITED + "500", output);

                // A catalog path that does not exist is a usage error with code 112, which is
                // below 256 and so is read from ExitCode, unlike the 500 outcomes above.
                var missing = cli.Run("/scan", "-catalogLocation=" + Path.Combine(cli.Folder, "missing.xml"));
                Assert.Equal(112, missing.ExitCode);
                Assert.Contains("Invalid catalog path provided", missing.Output);
            }
        }

        [Fact]
        public void CatalogsStoredWithConfigureAreAllUsedByALaterScan()
        {
            using (var cli = new CliRunner())
            {
                // The two copies split the sample catalog into the packages listed for 0B7B and
                // the rest, so together they hold all of its packages.
                string catalog = WriteCatalog(cli, "0B7B");
                // Both paths are stored in one -catalogLocation value, separated by ';', with
                // -allowXml enabled.
                Assert.Equal(0, cli.Run("/configure", "-allowXml=enable", "-catalogLocation=" + catalog + ";" + WriteCatalog(cli, "0B7B", false)).ExitCode);
                // A plain scan then finds the same four releases, in an order that differs from
                // the single-catalog listing.
                Assert.Equal(new[] { "TX5R2K0", "TX8N4W7", "TX6F1M3", "TX7A9C4" }, Listed(cli.Run("/scan").Output));
                // Passing $TORRITIX$ as the location leads to the same four updates as passing no
                // location.
                Assert.Equal(4, Listed(cli.Run("/scan", "-catalogLocation=$TORRITIX$").Output).Length);

                // With one stored file gone, the scan ends with 500 and the download message, even
                // though the other stored catalog still exists.
                File.Delete(catalog);
                string output = cli.Run("/scan").Output;
                Assert.Contains("The update catalog could not be downloaded.", output);
                Assert.Contains(EXITED + "500", output);
            }
        }

        /// <summary>
        /// The release ids of the updates the scan listed, in order.
        /// </summary>
        private static string[] Listed(string output)
        {
            // Multiline makes ^ match at the start of each line, so every line that opens with a
            // TX id followed by ': ' counts, in output order.
            return Regex.Matches(output, @"^(TX\w+): ", RegexOptions.Multiline).Cast<Match>().Select(match => match.Groups[1].Value).ToArray();
        }

        /// <summary>
        /// Writes a copy of the sample catalog in the runner's folder, keeping the packages for
        /// the given model (else those not for it), and returns its path.
        /// </summary>
        private static string WriteCatalog(CliRunner cli, string systemId, bool isForModel = true)
        {
            var catalog = XDocument.Load(_SampleCatalog);
            // A package is removed when whether its space-separated systemIds list holds systemId
            // differs from isForModel. With isForModel true, the copy keeps only packages that
            // list the id; with false, only those that don't. Every package must carry the
            // systemIds attribute, or the null from the cast makes Split throw.
            catalog.Root.Elements("package").Where(package => ((string)package.Attribute("systemIds")).Split(' ').Contains(systemId) != isForModel).Remove();
            // The name differs between the two variants, so both copies for one id can exist side
            // by side, as the configure test needs.
            string path = Path.Combine(cli.Folder, "catalog-" + (isForModel ? "" : "not-") + systemId + ".xml");
            catalog.Save(path);
            return path;
        }
    }
}
