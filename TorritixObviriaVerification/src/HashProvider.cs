/*
 * Hashes a file with algorithm T and compares the digest, as uppercase hex without dashes, to an
 * expected string while ignoring case.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Torritix.Obviria.Verification
{
    internal static class HashProvider<T>  where T : HashAlgorithm, new()
    {
        private static string GetHashString(string path)
        {
            using (var stream = new StreamReader(path))
            {
                using (T crypto = new T())
                    return BitConverter.ToString(crypto.ComputeHash(stream.BaseStream)).Replace("-", "");
            }
        }

        internal static bool Verify(string expected, string path)
        {
            var actual = GetHashString(path);

            return string.Equals(expected, actual, StringComparison.OrdinalIgnoreCase);
        }
    }
}
