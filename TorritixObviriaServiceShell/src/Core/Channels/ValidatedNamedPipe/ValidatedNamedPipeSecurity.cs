using System;
using System.Security.Cryptography;

namespace Torritix.Obviria.ServiceShell.Core.Channels.ValidatedNamedPipe
{
    /// <summary>
    /// The client's side of the channel security: the initial sequence that the client hands to
    /// each service contract's InitSecurity before it makes any other call.
    /// </summary>
    public static class ValidatedNamedPipeSecurity
    {
        /// <summary>
        /// True once the client has handed the initial sequence to the services.
        /// </summary>
        public static bool Initialized { get; set; }

        /// <summary>
        /// Returns a new random initial sequence.
        /// </summary>
        public static long InitSecurity()
        {
            var bytes = new byte[sizeof(long)];
            using (var random = new RNGCryptoServiceProvider())
            {
                random.GetBytes(bytes);
            }

            return BitConverter.ToInt64(bytes, 0);
        }
    }
}
