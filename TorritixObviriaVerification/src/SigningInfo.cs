/*
 * Immutable record of one verified signer: its certificate, its verify-as-of time (MinValue when
 * there is none) and its digest algorithm name, which may be null.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Obviria.Verification
{
    internal class SigningInfo
    {
        public X509Certificate2 Certificate { get; }

        public DateTime Timestamp { get; }

        public string HashAlgorithm { get; }

        public SigningInfo(X509Certificate2 certificate, DateTime timestamp, string hashAlgorithm)
        {
            Certificate = certificate;
            Timestamp = timestamp;
            HashAlgorithm = hashAlgorithm;
        }
    }
}
