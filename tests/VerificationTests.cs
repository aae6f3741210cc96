/*
 * Writes a three-character file to the temp folder and checks VerificationProvider.VerifyHash
 * against hex digests for SHA-256, MD5 and SHA-1, deleting the file afterwards.
 */
using System;
using System.IO;
using Torritix.Obviria.Verification;
using Xunit;

namespace Torritix.Tests
{
    public class VerificationTests
    {
        [Fact]
        public void VerifyHashComparesAgainstTheChosenAlgorithmIgnoringCase()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
            // WriteAllText uses UTF-8 without a byte order mark, so the file holds exactly the
            // three bytes the digests cover.
            File.WriteAllText(path, "abc");
            try
            {
                Assert.True(VerificationProvider.VerifyHash(path, "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", HashType.SHA256));
                // The MD5 digest is given in upper case and must still match.
                Assert.True(VerificationProvider.VerifyHash(path, "900150983CD24FB0D6963F7D28E17F72", HashType.MD5));
                // The same MD5 digest checked as SHA-1 must fail, so the chosen algorithm is what
                // decides the result.
                Assert.False(VerificationProvider.VerifyHash(path, "900150983CD24FB0D6963F7D28E17F72", HashType.SHA1));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
