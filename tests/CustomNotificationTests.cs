/*
 * Runs the program's /customnotification command and reads back the heading, body and timestamp a
 * run leaves in machine.state.xml, or checks the exit codes for bad input.
 */
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace Torritix.Tests
{
    /// <summary>
    /// /customnotification through the exe; the stand-in service keeps the notification in the
    /// state file beside the runner's machine file.
    /// </summary>
    public class CustomNotificationTests
    {
        private const string COMMAND = "/customnotification";
        /// <summary>
        /// The timestamp has its date and time separated by a comma and is expected back in the
        /// state file in exactly that form.
        /// </summary>
        private const string TIMESTAMP = "-timestamp=9/19/2099,00:46";

        [Fact]
        public void NotificationIsStoredByTheService()
        {
            using (var cli = new CliRunner())
            {
                Assert.Equal(0, cli.Run(COMMAND, "-heading=I am heading", "-body=I am body", TIMESTAMP).ExitCode);
                XElement stored = XDocument.Load(Path.Combine(cli.Folder, "machine.state.xml")).Root.Element("customNotification");
                Assert.Equal("I am heading", (string)stored.Attribute("heading"));
                Assert.Equal("I am body", (string)stored.Attribute("body"));
                Assert.Equal("9/19/2099,00:46", (string)stored.Attribute("timestamp"));
            }
        }

        [Fact]
        public void MissingOptionAndTooLongHeadingExitWithTheirCodes()
        {
            using (var cli = new CliRunner())
            {
                // Leaving out the timestamp exits 105.
                Assert.Equal(105, cli.Run(COMMAND, "-heading=I am heading", "-body=I am body").ExitCode);
                // A heading of 81 characters exits 113.
                Assert.Equal(113, cli.Run(COMMAND, "-heading=" + new string('h', 81), "-body=I am body", TIMESTAMP).ExitCode);
                // No state file after both failed runs, so neither refused run stored a
                // notification.
                Assert.False(File.Exists(Path.Combine(cli.Folder, "machine.state.xml")));
            }
        }
    }
}
