/*
 * Exposes file checks built on the other classes. VerifyHash picks a hash algorithm and delegates
 * to HashProvider, while the signature checks run Authenticode.GetSigningInfo. For subject checks,
 * Exist parses each signer certificate's subject into a map from keys to value lists and stops at
 * the first map a predicate accepts. WinVerifyTrust failures, thrown as ExternalException, become
 * false; any other exception, such as one for a missing file, is traced and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Obviria.Verification
{
    public enum HashType
    {
        MD5,
        SHA1,
        SHA256,
        SHA384,
        SHA512,
    }

    public static class VerificationProvider
    {
        /// <summary>
        /// A certificate matches when any single pair matches. Values are compared ignoring case
        /// but must equal a whole CN value, so a CN with extra words after one of these names does
        /// not match.
        /// </summary>
        private static List<KeyValuePair<string, string>> attributesTorritixSigned = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("CN", "Torritix"),
            new KeyValuePair<string, string>("CN", "Torritix Inc"),
            new KeyValuePair<string, string>("CN", "Torritix Inc."),
            new KeyValuePair<string, string>("CN", "Torritix, Inc."),
            new KeyValuePair<string, string>("CN", "Torritix Technologies Inc.")
        };

        /// <summary>
        /// Example: the subject CN="A, B", O=C splits into CN="A, B" and " O=C", which gives {CN:
        /// [A, B], O: [C]} after trimming and unquoting. Keys are case-sensitive here, so CN and cn
        /// go into separate lists.
        /// </summary>
        private static IReadOnlyDictionary<string, List<string>> ParseCertificate(X509Certificate2 certificate)
        {
            var parsedAttributes = new Dictionary<string, List<string>>();

            foreach (var item in SplitDistinguishedName(certificate.Subject))
            {
                var separator = item.IndexOf('=');
                // Skips pieces that have no '=' or have an empty key, such as the single empty
                // piece produced by an empty subject.
                if (separator <= 0)
                {
                    continue;
                }

                var key = item.Substring(0, separator).Trim();
                var value = item.Substring(separator + 1).Trim();

                if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
                {
                    // Removes the outer quotes and collapses doubled quotes, so "a ""b""" becomes
                    // a "b".
                    value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
                }

                // Repeated keys, such as two OU entries, collect their values in subject order.
                if (parsedAttributes.ContainsKey(key))
                {
                    parsedAttributes[key].Add(value);
                }
                else
                {
                    parsedAttributes.Add(key, new List<string>{value});
                }
            }

            return parsedAttributes;
        }

        /// <summary>
        /// Splits on commas outside quotes only, so a quoted CN like "Torritix, Inc." stays one
        /// piece. Always yields at least one item, even for an empty name.
        /// </summary>
        private static IEnumerable<string> SplitDistinguishedName(string name)
        {
            var start = 0;
            var inQuotes = false;

            for (int i = 0; i < name.Length; i++)
            {
                if (name[i] == '"')
                {
                    // A doubled quote inside a quoted value toggles the state twice, which leaves
                    // it unchanged.
                    inQuotes = !inQuotes;
                }
                else if (name[i] == ',' && !inQuotes)
                {
                    yield return name.Substring(start, i - start);
                    start = i + 1;
                }
            }

            yield return name.Substring(start);
        }

        /// <summary>
        /// Returns true at the first signer whose parsed subject is non-empty and satisfies the
        /// predicate, checking signers in the order GetSigningInfo returns them.
        /// </summary>
        private static bool Exist(string path, Predicate<IReadOnlyDictionary<string, List<string>>> predicate)
        {
            if (predicate == null)
            {
                // This check comes before any file access, so a null predicate throws even when
                // the path is also invalid.
                throw new ArgumentNullException("Invalid predicate");
            }
            
            try
            {
                var check = new Authenticode(path);

                foreach (var info in check.GetSigningInfo())
                {
                    var parsedAttributes = ParseCertificate(info.Certificate);

                    if (parsedAttributes.Count() > 0 && predicate(parsedAttributes))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

                // Signature failures map to false, while the ArgumentException from Authenticode's
                // constructor for a missing file is rethrown.
                if (ex is ExternalException)
                {
                    return false;
                }

                throw;
            }
        }

        /// <summary>
        /// Whitespace-only arguments throw ArgumentNullException, and hashValue is compared as hex
        /// with case ignored.
        /// </summary>
        public static bool VerifyHash(string path, string hashValue, HashType hashType)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            if (string.IsNullOrWhiteSpace(hashValue))
            {
                throw new ArgumentNullException(nameof(hashValue));
            }

            if (!File.Exists(path))
            {
                throw new ArgumentException("File '" + path + "' does not exists");
            }

            switch (hashType)
            {
                case HashType.MD5:
                    return HashProvider<MD5CryptoServiceProvider>.Verify(hashValue, path);
                case HashType.SHA1:
                    return HashProvider<SHA1CryptoServiceProvider>.Verify(hashValue, path);
                case HashType.SHA256:
                    return HashProvider<SHA256CryptoServiceProvider>.Verify(hashValue, path);
                case HashType.SHA384:
                    return HashProvider<SHA384CryptoServiceProvider>.Verify(hashValue, path);
                case HashType.SHA512:
                    return HashProvider<SHA512CryptoServiceProvider>.Verify(hashValue, path);
                default:
                    // Reached only for a HashType value cast from an integer that is not defined
                    // in the enum.
                    throw new NotImplementedException("Invalid hashType");
            }
        }

        public static bool IsSigned(string path)
        {
            try
            {
                var check = new Authenticode(path);
                // True when at least one signer certificate was collected; a failed verification
                // yields false through the catch.
                return check.GetSigningInfo().Count() > 0;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

                if (ex is ExternalException)
                {
                    return false;
                }

                throw;
            }
        }

        public static bool IsTorritixSigned(string path)
        {
            return Exist(path, parsedAttrs =>
            {
                foreach (var expected in attributesTorritixSigned)
                {
                    // Keys are matched case-insensitively by uppercasing both sides, and values by
                    // exact equality under the ordinal ignore-case comparer.
                    if (parsedAttrs.Any(attr => attr.Key.ToUpperInvariant().Equals(expected.Key.ToUpperInvariant()) && attr.Value.Contains(expected.Value, StringComparer.OrdinalIgnoreCase)))
                        return true;
                }

                return false;
            });
        }

        public static bool IsSignedByValidCA(string path)
        {
            return Exist(path, parsedAttrs =>
            {
                // Exist calls this only for non-empty maps, so it always returns true, and the
                // result shows whether any signature verified with a subject that has at least one
                // attribute.
                if (parsedAttrs.Any())
                    return true;

                return false;
            });
        }
    }
}
