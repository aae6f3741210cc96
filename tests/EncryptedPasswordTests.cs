/*
 * Runs the program's /generateEncryptedPassword command through CliRunner with the key and
 * password given as options, then checks the result by opening the printed or written blob with
 * BlobHelper.ConvertBlob. Each test gets its own CliRunner, whose folder receives any output file
 * and also serves as the parent of a path that does not exist. Rejections are checked by exit code
 * and by message text found anywhere in the output.
 */
using System.IO;
using System.Linq;
using Torritix.Obviria.FrameworkCore.Utility;
using Xunit;

namespace Torritix.Tests
{
    /// <summary>
    /// /generateEncryptedPassword through the exe, with the key and password on the command line.
    /// The prompted form (-secureEncryptionKey -securePassword) needs a terminal and is not run here.
    /// </summary>
    public class EncryptedPasswordTests
    {
        /// <summary>
        /// Every run in this class starts with this command, and AssertRejected puts it ahead of
        /// the options.
        /// </summary>
        private const string COMMAND = "/generateEncryptedPassword";

        [Fact]
        public void PrintedBlobOpensWithItsKeyOnly()
        {
            using (var cli = new CliRunner())
            {
                var (output, exitCode) = cli.Run(COMMAND, "-encryptionKey=Key12345", "-password=Bios123");
                Assert.Equal(0, exitCode);
                // The blob is printed on the line after its header: SkipWhile stops at the header
                // line, so ElementAt(1) is the next line. If the header is missing, ElementAt
                // throws and the test fails.
                string blob = output.Split('\n').SkipWhile(x => !x.StartsWith("Encrypted password:")).ElementAt(1);
                Assert.Equal("Bios123", BlobHelper.ConvertBlob(blob, "Key12345"));
                // Opening the blob with a different key of the same length must throw
                // DataMisMatchException rather than return some other text.
                Assert.Throws<DataMisMatchException>(() => BlobHelper.ConvertBlob(blob, "Other123"));
            }
        }

        [Fact]
        public void OutputPathWritesTheBlobToItsFile()
        {
            using (var cli = new CliRunner())
            {
                // -outputPath names a folder, and the blob goes to encryptedPassword.txt inside
                // it, in the same text form that ConvertBlob opens.
                Assert.Equal(0, cli.Run(COMMAND, "-encryptionKey=Key12345", "-password=Bios123", "-outputPath=" + cli.Folder).ExitCode);
                Assert.Equal("Bios123", BlobHelper.ConvertBlob(File.ReadAllText(Path.Combine(cli.Folder, "encryptedPassword.txt")), "Key12345"));
            }
        }

        [Fact]
        public void BadInputExitsWithItsCode()
        {
            using (var cli = new CliRunner())
            {
                // Invalid values exit with 107, each with its own message: a short key, a
                // 65-character password, and a folder that was never created.
                AssertRejected(cli, 107, "The encryption key provided is invalid.", "-encryptionKey=weak", "-password=Bios123");
                AssertRejected(cli, 107, "Password provided is invalid.", "-encryptionKey=Key12345", "-password=" + new string('p', 65));
                AssertRejected(cli, 107, "Output path provided is invalid.", "-encryptionKey=Key12345", "-password=Bios123", "-outputPath=" + Path.Combine(cli.Folder, "missing"));
                // Leaving out -password is a different case, an incomplete option, and exits with
                // 108 instead.
                AssertRejected(cli, 108, "Incomplete option provided.", "-encryptionKey=Key12345");
            }
        }

        private static void AssertRejected(CliRunner cli, int code, string message, params string[] options)
        {
            // The command has to come first, so it is prepended to the options; Contains lets the
            // message sit among other output.
            var (output, exitCode) = cli.Run(new[] { COMMAND }.Concat(options).ToArray());
            Assert.Equal(code, exitCode);
            Assert.Contains(message, output);
        }
    }
}
