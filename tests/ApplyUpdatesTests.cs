/*
 * Each test runs the command-line program through a CliRunner, which gives it its own folder
 * holding a machine.xml and is disposed when the test ends. Prepare edits that machine file,
 * copies in the sample catalog and its packages, and returns the catalog's path for
 * -catalogLocation. The tests then run /applyUpdates, sometimes after /configure or before /scan,
 * and check the exit code, the printed text and the files the run leaves in the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torritix.Obviria.FrameworkCore.Utility;
using Xunit;

namespace Torritix.Tests
{
    /// <summary>
    /// /applyUpdates through the exe, on a copy of the sample machine and catalog (with its
    /// packages) in the runner's folder.
    /// </summary>
    public class ApplyUpdatesTests
    {
        /// <summary>
        /// Exit codes above 255 reach the parent only modulo 256 here, so those are read from the
        /// program's last line.
        /// </summary>
        private const string EXITED = "The program exited with return code: ";
        /// <summary>
        /// Passed on both the apply and the scan, so the second scan looks at the same update types
        /// that the apply installed.
        /// </summary>
        private const string ALL_TYPES = "-updateType=bios,driver,application,utility";

        /// <summary>
        /// Goes up four folders from the runner's base directory and into stubs/ServiceStandIn,
        /// where catalog.xml and the packages folder are read from.
        /// </summary>
        private static readonly string _StandIn = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "ServiceStandIn"));

        [Fact]
        public void ApplyInstallsTheInventoriedUpdatesAndASecondScanFindsNone()
        {
            using (var cli = new CliRunner())
            {
                // The machine gains an installed utility at version 2.1.0 before anything runs;
                // the run is then expected to select four updates.
                string catalog = Prepare(cli, machine => machine.Add(new XElement("device", new XAttribute("id", "TorritixSupportUtility"), new XAttribute("name", "Torritix Support Utility"), new XAttribute("type", "Utility"), new XAttribute("category", "Other"), new XAttribute("version", "2.1.0"))));

                var (output, exitCode) = cli.Run("/applyUpdates", "-catalogLocation=" + catalog, ALL_TYPES);
                // Exit code 1 comes with the reboot notice here; the driver-only run in
                // UpdatesComeFromTheCatalogTheScanUsed installs its update and exits 0.
                Assert.Equal(1, exitCode);
                Assert.Contains("4 updates were selected. Download Size: ", output);
                Assert.Contains("4 of 4 update(s) successfully installed.", output);
                Assert.Contains("The system has been updated and requires a reboot to complete the process.", output);
                // The downloaded package is written under the runner's folder, in downloads.
                Assert.True(File.Exists(Path.Combine(cli.Folder, "downloads", "TX5R2K0.bin")));

                (output, exitCode) = cli.Run("/scan", "-catalogLocation=" + catalog, ALL_TYPES);
                // 500 is above 255, so it is checked on the program's last line and not on
                // exitCode.
                Assert.Contains(EXITED + "500", output);
                Assert.Contains("No updates available.", output);
            }
        }

        [Fact]
        public void BiosUpdateNeedsTheBiosPasswordThatTheBlobAndKeyOpenTo()
        {
            using (var cli = new CliRunner())
            {
                // A BIOS password on the machine makes the BIOS update require one.
                string catalog = Prepare(cli, machine => machine.SetAttributeValue("biosPassword", "Bios123"));
                string[] bios = { "/applyUpdates", "-catalogLocation=" + catalog, "-updateType=bios" };

                // With no password given, the update fails but the program still exits 0.
                var (output, exitCode) = cli.Run(bios);
                Assert.Equal(0, exitCode);
                Assert.Contains("BIOS Update failed as password is not configured.", output);

                // The blob was made with Key12345 but opened with Other123, so the password cannot
                // be read; 2502 is checked on the last line.
                output = cli.Run(bios.Concat(new[] { "-encryptionKey=Other123", "-encryptedPassword=" + BlobHelper.CreateBlob("Bios123", "Key12345") }).ToArray()).Output;
                Assert.Contains(EXITED + "2502", output);

                (output, exitCode) = cli.Run(bios.Concat(new[] { "-encryptionKey=Key12345", "-encryptedPassword=" + BlobHelper.CreateBlob("Wrong123", "Key12345") }).ToArray());
                // The key now matches, but the blob opens to a password that differs from the
                // machine's.
                Assert.Equal(0, exitCode);
                Assert.Contains("BIOS Update failed due to incorrect BIOS Password.", output);

                (output, exitCode) = cli.Run(bios.Concat(new[] { "-encryptionKey=Key12345", "-encryptedPassword=" + BlobHelper.CreateBlob("Bios123", "Key12345") }).ToArray());
                // The right key and password: the update installs and the exit code becomes 1.
                Assert.Equal(1, exitCode);
                Assert.Contains("1 of 1 update(s) successfully installed.", output);
            }
        }

        [Fact]
        public void StoredBiosPasswordOpensTheBiosUpdate()
        {
            using (var cli = new CliRunner())
            {
                string catalog = Prepare(cli, machine => machine.SetAttributeValue("biosPassword", "Bios123"));
                // The password stored by /configure lets the next apply run without -encryptionKey
                // or -encryptedPassword.
                Assert.Equal(0, cli.Run("/configure", "-biosPassword=Bios123").ExitCode);

                var (output, exitCode) = cli.Run("/applyUpdates", "-catalogLocation=" + catalog, "-updateType=bios");
                Assert.Equal(1, exitCode);
                Assert.Contains("1 of 1 update(s) successfully installed.", output);
            }
        }

        [Fact]
        public void UpdatesComeFromTheCatalogTheScanUsed()
        {
            using (var cli = new CliRunner())
            {
                // Prepare is not called here; the default source is switched off in the settings
                // and back on for the single apply run, which has no -catalogLocation.
                Assert.Equal(0, cli.Run("/configure", "-defaultSourceLocation=disable").ExitCode);

                var (output, exitCode) = cli.Run("/applyUpdates", "-defaultSourceLocation=enable", "-updateType=driver");
                Assert.Equal(0, exitCode);
                Assert.Contains("1 of 1 update(s) successfully installed.", output);
            }
        }

        [Fact]
        public void BitLockerOnSkipsTheBiosUpdateUnlessSuspensionIsAllowed()
        {
            using (var cli = new CliRunner())
            {
                // A protectionStatus of 1 on the machine's first volume marks BitLocker as on.
                string catalog = Prepare(cli, machine => machine.Elements("volume").First().SetAttributeValue("protectionStatus", "1"));

                var (output, exitCode) = cli.Run("/applyUpdates", "-catalogLocation=" + catalog, ALL_TYPES, "-autoSuspendBitLocker=disable");
                Assert.Equal(0, exitCode);
                Assert.Contains("Warning: The BIOS update will be skipped, because BitLocker is enabled.", output);
                // Searching from the skip heading makes sure the BIOS package is listed as not
                // installed; if the heading were missing, Substring would throw.
                Assert.Contains("[1] TX5R2K0, System BIOS, 1.5.0", output.Substring(output.IndexOf("The following packages will not be installed:")));
                Assert.Contains("2 of 2 update(s) successfully installed.", output);

                exitCode = cli.Run("/applyUpdates", "-catalogLocation=" + catalog, ALL_TYPES, "-autoSuspendBitLocker=enable").ExitCode;
                Assert.Equal(1, exitCode);
                // With suspension allowed, the run records exactly one bitLockerSuspended element
                // in the state file.
                Assert.Single(XDocument.Load(Path.Combine(cli.Folder, "machine.state.xml")).Root.Elements("bitLockerSuspended"));
            }
        }

        [Fact]
        public void MissingOrAlteredPackageFileFailsAsADownloadFailure()
        {
            using (var cli = new CliRunner())
            {
                string catalog = Prepare(cli);
                // One package file is deleted and another has text appended to it, so both updates
                // fail.
                File.Delete(Path.Combine(cli.Folder, "packages", "TX6F1M3.bin"));
                File.AppendAllText(Path.Combine(cli.Folder, "packages", "TX8N4W7.bin"), "altered");

                string output = cli.Run("/applyUpdates", "-catalogLocation=" + catalog, "-updateType=driver,application").Output;
                // 1002 is above 255, so it is read from the program's last line.
                Assert.Contains(EXITED + "1002", output);
                Assert.Contains("2 update(s) failed to install.", output);
            }
        }

        /// <summary>
        /// Copies the sample catalog and its packages into the runner's folder, changes the
        /// runner's machine file as asked, and returns the catalog's path.
        /// </summary>
        private static string Prepare(CliRunner cli, Action<XElement> changeMachine = null)
        {
            string machinePath = Path.Combine(cli.Folder, "machine.xml");
            // The file is loaded and saved again even when changeMachine is null.
            var machine = XDocument.Load(machinePath);
            changeMachine?.Invoke(machine.Root);
            machine.Save(machinePath);

            Directory.CreateDirectory(Path.Combine(cli.Folder, "packages"));
            // File.Copy throws if the target already exists, so Prepare can run only once per
            // runner.
            foreach (string package in Directory.GetFiles(Path.Combine(_StandIn, "packages")))
            {
                File.Copy(package, Path.Combine(cli.Folder, "packages", Path.GetFileName(package)));
            }

            string catalog = Path.Combine(cli.Folder, "catalog.xml");
            File.Copy(Path.Combine(_StandIn, "catalog.xml"), catalog);
            return catalog;
        }
    }
}
