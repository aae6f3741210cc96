/*
 * Runs the program's /driverInstall command against a driver library cabinet that PackSample
 * builds from sample files with gcab. The feature is first enabled through /configure. The tests
 * then check the install summary, the exit code and the state file, and that a later run after a
 * successful install meets the feature switched off again.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Torritix.Tests
{
    /// <summary>
    /// /driverInstall through the exe, with the stand-in's sample driver library packed by gcab.
    /// Codes above 255 are read from the exit-code line: the process exit status keeps the low byte.
    /// </summary>
    public class DriverInstallTests
    {
        /// <summary>
        /// The sample folder is found four levels up from the test binaries' folder, so the output
        /// folder must stay at that depth in the source tree.
        /// </summary>
        private static readonly string _SampleLibrary = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "ServiceStandIn", "drivers"));

        [Fact]
        public void DisabledFeatureExits2006()
        {
            using (var cli = new CliRunner())
            {
                // Without /configure -advancedDriverRestore=enable beforehand, the run ends with
                // 2006.
                Assert.Contains("The program exited with return code: 2006", cli.Run("/driverInstall", "-driverLibraryLocation=drivers.cab").Output);
            }
        }

        [Fact]
        public void LibraryInstallsItsDriversAndSwitchesTheFeatureOff()
        {
            using (var cli = new CliRunner())
            {
                string library = PackSample(cli);
                Assert.Equal(0, cli.Run("/configure", "-advancedDriverRestore=enable").ExitCode);
                // A path relative to the current folder, as a user types it.
                var (output, exitCode) = cli.Run("/driverInstall", "-driverLibraryLocation=" + Path.GetFileName(library));
                // Exit code 1 comes together with the install summary and the reboot message.
                Assert.Equal(1, exitCode);
                Assert.Contains("3 of 3 successfully installed. 0 updates failed to install.", output);
                Assert.Contains("Install Success: Reboot required.", output);
                // The state file records the installed driver's version.
                Assert.Contains("version=\"31.0.101.2111\"", File.ReadAllText(Path.Combine(cli.Folder, "machine.state.xml")));
                // The same library now gives 2006, showing that the successful install turned the
                // feature off.
                Assert.Contains("The program exited with return code: 2006", cli.Run("/driverInstall", "-driverLibraryLocation=" + library).Output);
            }
        }

        [Fact]
        public void StoredLibraryIsUsedWithoutTheOption()
        {
            using (var cli = new CliRunner())
            {
                // Enabling the feature and storing the library location in one run lets
                // /driverInstall run with no option at all.
                Assert.Equal(0, cli.Run("/configure", "-advancedDriverRestore=enable", "-driverLibraryLocation=" + PackSample(cli)).ExitCode);
                var (output, exitCode) = cli.Run("/driverInstall");
                Assert.Equal(1, exitCode);
                Assert.Contains("3 of 3 successfully installed. 0 updates failed to install.", output);
            }
        }

        [Fact]
        public void InvalidLibraryExits2003()
        {
            using (var cli = new CliRunner())
            {
                string library = Path.Combine(cli.Folder, "notalibrary.cab");
                File.WriteAllText(library, "not a cabinet");
                Assert.Equal(0, cli.Run("/configure", "-advancedDriverRestore=enable").ExitCode);
                // A file with a .cab name but plain text content is rejected with the
                // invalid-cabinet message and 2003.
                string output = cli.Run("/driverInstall", "-driverLibraryLocation=" + library).Output;
                Assert.Contains("The specified CAB file is invalid.", output);
                Assert.Contains("The program exited with return code: 2003", output);
            }
        }

        [Fact]
        public void PathWithSemicolonExits2002()
        {
            using (var cli = new CliRunner())
            {
                Assert.Equal(0, cli.Run("/configure", "-advancedDriverRestore=enable").ExitCode);
                // Two paths joined by ';' give 2002.
                Assert.Contains("The program exited with return code: 2002", cli.Run("/driverInstall", "-driverLibraryLocation=a.cab;b.cab").Output);
            }
        }

        /// <summary>
        /// Packs the sample driver library into a cabinet in the runner's folder.
        /// </summary>
        private static string PackSample(CliRunner cli)
        {
            string cab = Path.Combine(cli.Folder, "drivers.cab");
            // gcab runs in the sample folder so the four files can be listed by bare name.
            var info = new ProcessStartInfo("gcab", "-c -n \"" + cab + "\" drivers.xml audio.inf video.inf wireless.inf") { UseShellExecute = false, WorkingDirectory = _SampleLibrary };
            using (Process gcab = Process.Start(info))
            {
                gcab.WaitForExit();
                // The exit code is asserted so a missing or failing gcab stops the test before the
                // program runs.
                Assert.Equal(0, gcab.ExitCode);
            }

            return cab;
        }
    }
}
