using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Torritix.Tests
{
    public class CliTests
    {
        [Fact]
        public void HelpPrintsTheUsageAndExitsNormally()
        {
            using (var cli = new CliRunner())
            {
                var (output, exitCode) = cli.Run("/help");
                Assert.Equal(0, exitCode);
                Assert.Contains("raltario-cli.exe /<command> [-<option1>=<value1>]", output);
                Assert.Contains("    /applyUpdates - Applies all updates for the current system configuration.", output);
                Assert.Contains("The program exited with return code: 0", output);
            }
        }

        [Fact]
        public void VersionPrintsTheVersion()
        {
            using (var cli = new CliRunner())
            {
                var (output, exitCode) = cli.Run("/version");
                Assert.Equal(0, exitCode);
                Assert.Contains("Version information displayed: Torritix Command | Update v1.0.0", output);
            }
        }

        [Theory]
        [InlineData(100)]
        [InlineData(102, "/bogus")]
        public void BadInputExitsWithItsCode(int expected, params string[] args)
        {
            using (var cli = new CliRunner())
            {
                Assert.Equal(expected, cli.Run(args).ExitCode);
            }
        }

        [Fact]
        public void SecondInstanceExitsWithAnotherInstanceRunning()
        {
            using (var cli = new CliRunner())
            {
                // A first run leaves its single-instance lock file in the temporary folder; this
                // test holds it as a running instance would.
                Assert.Equal(0, cli.Run("/version").ExitCode);
                using (var lockFile = new FileStream(Directory.GetFiles(cli.Folder, "*.lock").Single(), FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    lockFile.Lock(0, 1);
                    Assert.Equal(6, cli.Run("/version").ExitCode);
                }
            }
        }

        [Fact]
        public void NonRootUserExitsWithNoAdministratorRights()
        {
            using (var cli = new CliRunner { User = "nobody" })
            {
                Process.Start("chmod", "777 " + cli.Folder).WaitForExit();
                var (output, exitCode) = cli.Run("/version");
                Assert.Equal(4, exitCode);
                Assert.Contains("This application requires Administrative privileges.", output);
            }
        }

        [Fact]
        public void OutputLogWritesTheLogFile()
        {
            using (var cli = new CliRunner())
            {
                string log = Path.Combine(cli.Folder, "cli.log");
                Assert.Equal(0, cli.Run("/version", "-outputLog=" + log).ExitCode);
                string text = File.ReadAllText(log);
                Assert.Contains("] : Version information displayed: Torritix Command | Update v1.0.0", text);
                Assert.Contains("] : The program exited with return code: 0", text);
            }
        }
    }
}
