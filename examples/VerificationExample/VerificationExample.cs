using System;
using System.Security.Cryptography;
using Torritix.Obviria.Verification;

namespace Torritix.Examples
{
    /// <summary>
    /// Checks a file against its SHA256 and MD5 hashes with VerificationProvider.VerifyHash: each
    /// once with the file's own hash (a match) and once with the hash of empty input (a mismatch).
    /// </summary>
    public static class VerificationExample
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: VerificationExample.exe <file>");
                return 1;
            }

            Verify(args[0], HashType.SHA256, SHA256.Create());
            Verify(args[0], HashType.MD5, MD5.Create());
            return 0;
        }

        private static void Verify(string path, HashType hashType, HashAlgorithm algorithm)
        {
            string fileHash = BitConverter.ToString(algorithm.ComputeHash(System.IO.File.ReadAllBytes(path))).Replace("-", "").ToLowerInvariant();
            string otherHash = BitConverter.ToString(algorithm.ComputeHash(new byte[0])).Replace("-", "");

            Console.WriteLine($"{hashType,-6} of the file      {fileHash}: {VerificationProvider.VerifyHash(path, fileHash, hashType)}");
            Console.WriteLine($"{hashType,-6} of empty input   {otherHash}: {VerificationProvider.VerifyHash(path, otherHash, hashType)}");
        }
    }
}
