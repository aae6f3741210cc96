/*
 * Turns a password into a one-line Base64 blob that only its key opens, and back. The key is
 * stretched with PBKDF2 over a random salt into an AES key and an HMAC key; the blob holds a
 * format byte, its creation time (UTC ticks), the salt, the IV, the AES-CBC cipher text and an
 * HMAC-SHA256 over all of these. No lifetime is set: a blob expires only when its creation time
 * is not a valid time or lies after the current time.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Torritix.Obviria.FrameworkCore.Utility
{
    /// <summary>
    /// Creates and opens encrypted password blobs.
    /// </summary>
    public static class BlobHelper
    {
        #region Locals
        private const byte BLOB_FORMAT = 1;
        private const int MIN_KEY_LENGTH = 6;
        private const int SALT_SIZE = 16;
        private const int IV_SIZE = 16;
        private const int MAC_SIZE = 32;
        private const int TIME_SIZE = 8;
        private const int ITERATIONS = 10000;
        private const int HEADER_SIZE = 1 + TIME_SIZE + SALT_SIZE + IV_SIZE;
        private const string INVALID_KEY = "The encryption key provided is invalid. The key must be at least six nonwhitespace characters and include an uppercase letter, a lowercase letter, and a digit.";
        #endregion

        /// <summary>
        /// Checks the key against the rule of the help: at least six nonwhitespace characters with
        /// an uppercase letter, a lowercase letter and a digit.
        /// </summary>
        public static bool ValidateKey(string key, out string error)
        {
            error = null;
            if (key == null ||
                key.Count(c => !char.IsWhiteSpace(c)) < MIN_KEY_LENGTH ||
                !key.Any(char.IsUpper) ||
                !key.Any(char.IsLower) ||
                !key.Any(char.IsDigit))
            {
                error = INVALID_KEY;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Encrypts the password with the key and returns the blob as one line of Base64 text.
        /// </summary>
        public static string CreateBlob(string password, string key)
        {
            byte[] header = new byte[HEADER_SIZE];
            header[0] = BLOB_FORMAT;
            Buffer.BlockCopy(BitConverter.GetBytes(DateTime.UtcNow.Ticks), 0, header, 1, TIME_SIZE);
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(header, 1 + TIME_SIZE, SALT_SIZE + IV_SIZE);
            }

            byte[] encryptionKey, macKey;
            DeriveKeys(key, header, out encryptionKey, out macKey);
            byte[] cipherText;
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(encryptionKey, header.Skip(1 + TIME_SIZE + SALT_SIZE).Take(IV_SIZE).ToArray()))
            {
                byte[] plainText = Encoding.UTF8.GetBytes(password ?? string.Empty);
                cipherText = encryptor.TransformFinalBlock(plainText, 0, plainText.Length);
            }

            byte[] body = header.Concat(cipherText).ToArray();
            using (var hmac = new HMACSHA256(macKey))
            {
                return Convert.ToBase64String(body.Concat(hmac.ComputeHash(body)).ToArray());
            }
        }

        /// <summary>
        /// Opens a blob made by CreateBlob and returns the password. Throws DataMisMatchException
        /// when the key does not open it, DataExpiredException when its time is not valid, and
        /// CryptographicException when the text is not a blob.
        /// </summary>
        public static string ConvertBlob(string blob, string key)
        {
            byte[] data;
            try
            {
                data = Convert.FromBase64String((blob ?? string.Empty).Trim());
            }
            catch (FormatException exc)
            {
                throw new CryptographicException("The encrypted password is not in a valid format.", exc);
            }
            if (data.Length < HEADER_SIZE + IV_SIZE + MAC_SIZE || data[0] != BLOB_FORMAT)
            {
                throw new CryptographicException("The encrypted password is not in a valid format.");
            }

            byte[] encryptionKey, macKey;
            DeriveKeys(key, data, out encryptionKey, out macKey);
            byte[] mac;
            using (var hmac = new HMACSHA256(macKey))
            {
                mac = hmac.ComputeHash(data, 0, data.Length - MAC_SIZE);
            }
            int difference = 0;
            for (int i = 0; i < MAC_SIZE; i++)
            {
                difference |= mac[i] ^ data[data.Length - MAC_SIZE + i];
            }
            if (difference != 0)
            {
                throw new DataMisMatchException("The encryption key provided does not match the encrypted password.");
            }

            long ticks = BitConverter.ToInt64(data, 1);
            if (ticks < DateTime.MinValue.Ticks || ticks > DateTime.UtcNow.Ticks)
            {
                throw new DataExpiredException("The encrypted password has expired.");
            }

            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(encryptionKey, data.Skip(1 + TIME_SIZE + SALT_SIZE).Take(IV_SIZE).ToArray()))
            {
                byte[] plainText = decryptor.TransformFinalBlock(data, HEADER_SIZE, data.Length - HEADER_SIZE - MAC_SIZE);
                return Encoding.UTF8.GetString(plainText);
            }
        }

        /// <summary>
        /// Stretches the key over the salt of the header into the AES key and the HMAC key.
        /// </summary>
        private static void DeriveKeys(string key, byte[] header, out byte[] encryptionKey, out byte[] macKey)
        {
            byte[] salt = header.Skip(1 + TIME_SIZE).Take(SALT_SIZE).ToArray();
            using (var derive = new Rfc2898DeriveBytes(key ?? string.Empty, salt, ITERATIONS, HashAlgorithmName.SHA256))
            {
                encryptionKey = derive.GetBytes(32);
                macKey = derive.GetBytes(32);
            }
        }
    }
}
