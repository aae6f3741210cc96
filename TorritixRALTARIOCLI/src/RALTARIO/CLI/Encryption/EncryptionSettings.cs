/*
 * Validates the encryption options of one command, encrypts the password with the given key
 * through BlobHelper, and either prints the result or writes it to a read-only file. Options
 * arrive as a dictionary keyed by prefixed names. For the plain pair, the key and password are
 * read from that dictionary. For the secure pair, the dictionary only signals that the options
 * exist, and the values are read from Program's SecureString properties. Every outcome, including
 * success, ends in a Program.Exit call with a ReturnCodes value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.FrameworkCore.Utility;
using Torritix.RALTARIO.CLI;
using Torritix.RALTARIO.CLI.Log;

namespace RALTARIO.CLI.Encryption
{
    /// <summary>
    /// Holds no state besides its constants: EncryptCliSettings is the only entry point and both
    /// helpers are static.
    /// </summary>
    public class EncryptionSettings
    {
        /// <summary>
        /// This constant value is used when user does not provide required options.
        /// </summary>
        public const string INCOMPLETE_OPTION_PROVIDED = "Incomplete option provided.";

        /// <summary>
        /// As a result of the Encryption key command line command, if there are no exceptions the an encrypted password is saved to a file with this name.
        /// </summary>
        public const string ENCRYPTED_PASSWORD_FILE = "encryptedPassword.txt";

        /// <summary>
        /// A regular expression pattern used to remove leading and trailing quote characters from a value.
        /// </summary>
        public const string REGEX_QUOTES = "^\"|\"$";

        /// <summary>
        /// Uses the encryption key provided to encrypt the password provided.
        /// </summary>
        /// <param name="commandOption">A list of options from the command line arguments.</param>
        public void EncryptCliSettings(Dictionary<string, string> commandOption)
        {
            // Exceptions from option handling, key validation, blob creation or file writing are
            // caught below and mapped to exit codes.
            try
            {
                // Stays null unless an outputpath option validates, and a null or empty value
                // selects console output over file output.
                string outputPath = null;
                var securePassword = new System.Security.SecureString();

                // A null dictionary gets ParseNoInputArgumentsError, while an empty one falls
                // through to the incomplete-option error.
                if (commandOption != null)
                {
                    // Remove the keys for silent and outputlog.
                    commandOption = commandOption.Where(x => (x.Key.Substring(1).ToLower() != "silent".ToLower() && x.Key.Substring(1).ToLower() != "outputlog".ToLower())).ToDictionary(y => y.Key, y => y.Value);

                    // Substring(1) drops one leading prefix character from each key and ToLower
                    // makes matching case-insensitive, so '-EncryptionKey' matches. Every key must
                    // be at least one character long. When both encryptionkey and
                    // secureencryptionkey are given, encryptionkey wins.
                    if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("encryptionkey")))
                    {
                        // Without a password option this branch does nothing, and control reaches
                        // the incomplete-option error at the end.
                        if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("password")))
                        {
                            // Checks if password entered is empty, or greater than char length 64
                            securePassword = ToSecureString(commandOption.First(item => item.Key.Substring(1).ToLower().Equals("password")).Value);
                            // ToSecureString returns null for whitespace-only input too, so '   '
                            // is rejected just like a 65-character password.
                            if (securePassword == null || securePassword.Length > 64)
                            {
                                CliLog.LogInfo("Password provided is invalid.", true, true);
                                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                            }

                            // password is now read-only
                            securePassword.MakeReadOnly();

                            // The outputpath option is optional, and when it is absent the blob is
                            // printed instead of saved.
                            if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("outputpath")))
                            {
                                // Validate the output path specified
                                if (FilePathUtility.ValidateDirectoryPath(commandOption.First(item => item.Key.Substring(1).ToLower().Equals("outputpath")).Value,
                                    out outputPath,
                                    true,
                                    delegate (Exception exc)
                                    {
                                        // Receives any exception FilePathUtility reports while
                                        // validating the folder and only logs its message.
                                        CliLog.LogInfo(exc.Message, false, true);
                                    }
                                    ) != FilePathUtility.PathValidationResult.Success)
                                {
                                    // Any result other than Success counts as invalid, not only a
                                    // missing folder.
                                    CliLog.LogInfo("Output path provided is invalid.", true, true);
                                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                                }
                            }

                            // Check for an invalid blob key, report error
                            string encryptionKey = commandOption.First(item => item.Key.Substring(1).ToLower().Equals("encryptionkey")).Value;

                            string errorMessage;
                            // The key is checked before CreateBlob is reached, and errorMessage
                            // carries the reason from BlobHelper to the log.
                            if (!BlobHelper.ValidateKey(encryptionKey, out errorMessage))
                            {
                                CliLog.LogInfo(errorMessage, true, true);
                                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                            }

                            // Generate encrypted blob output
                            string encryptedPassword = BlobHelper.CreateBlob(SecureStringToString(securePassword), encryptionKey);

                            // Without a validated folder the blob goes to the log, on its own line
                            // after the label.
                            if (string.IsNullOrEmpty(outputPath))
                            {
                                CliLog.LogInfo("Encrypted password: " + Environment.NewLine + encryptedPassword, false, true);
                            }
                            else
                            {
                                string encryptedFilePath = System.IO.Path.Combine(outputPath, ENCRYPTED_PASSWORD_FILE);
                                if (System.IO.File.Exists(encryptedFilePath))
                                {
                                    // A file left by an earlier run is read-only, and clearing its
                                    // attributes first lets WriteAllText overwrite it.
                                    System.IO.File.SetAttributes(encryptedFilePath, System.IO.FileAttributes.Normal);
                                }

                                // Any earlier content is replaced, so only the latest blob is
                                // kept.
                                System.IO.File.WriteAllText(encryptedFilePath, encryptedPassword);

                                // Set the date and time to an arbitrary point in time
                                DateTime arbitraryDate = DateTime.FromBinary(662652114710000000L);
                                // All three timestamps get the same fixed value, so the file's
                                // times do not show when it was written.
                                System.IO.File.SetCreationTime(encryptedFilePath, arbitraryDate);
                                System.IO.File.SetLastAccessTime(encryptedFilePath, arbitraryDate);
                                System.IO.File.SetLastWriteTime(encryptedFilePath, arbitraryDate);
                                // Leaves the file read-only and out of content indexing, which is
                                // why a later run must reset the attributes first.
                                System.IO.File.SetAttributes(encryptedFilePath, System.IO.FileAttributes.ReadOnly | System.IO.FileAttributes.NotContentIndexed);

                                CliLog.LogInfo("An encrypted password was saved to the file '" + encryptedFilePath + "'.", false, true);
                            }
                            // Reached on success in both output modes, and reports
                            // ReturnCodes.Normal.
                            Program.Exit(ReturnCodes.Normal);
                        }
                    }
                    else if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("secureencryptionkey")))
                    {
                        // Only the presence of securepassword is checked; its dictionary value is
                        // never read, and the password comes from Program.SecurePasswordValue.
                        if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("securepassword")))
                        {
                            // Checks if password entered is empty, or greater than char length 64
                            securePassword = Program.SecurePasswordValue;
                            // An empty entry at the prompt is no password, so it is rejected
                            // as well.
                            if (securePassword == null || securePassword.Length == 0 || securePassword.Length > 64)
                            {
                                CliLog.LogInfo("Password provided is invalid.", true, true);
                                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                            }

                            // password is now read-only
                            securePassword.MakeReadOnly();

                            if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("outputpath")))
                            {
                                // Validate the output path specified
                                if (FilePathUtility.ValidateDirectoryPath(commandOption.First(item => item.Key.Substring(1).ToLower().Equals("outputpath")).Value,
                                    out outputPath,
                                    true,
                                    delegate (Exception exc)
                                    {
                                        CliLog.LogInfo(exc.Message, false, true);
                                    }
                                    ) != FilePathUtility.PathValidationResult.Success)
                                {
                                    CliLog.LogInfo("Output path provided is invalid.", true, true);
                                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                                }
                            }

                            // Check for an invalid blob key, report error
                            string encryptionKey = SecureStringToString(Program.SecureEncryptionKeyValue);

                            string errorMessage;
                            if (!BlobHelper.ValidateKey(encryptionKey, out errorMessage))
                            {
                                Console.WriteLine();
                                CliLog.LogInfo(errorMessage, true, true);
                                Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                            }

                            // Generate encrypted blob output
                            string encryptedPassword = BlobHelper.CreateBlob(SecureStringToString(securePassword), encryptionKey);

                            // Without a validated folder the blob is printed, as in the plain
                            // branch.
                            if (string.IsNullOrEmpty(outputPath))
                            {
                                Console.WriteLine();
                                CliLog.LogInfo("Encrypted password: " + Environment.NewLine + encryptedPassword, false, true);
                            }
                            else
                            {
                                string encryptedFilePath = System.IO.Path.Combine(outputPath, ENCRYPTED_PASSWORD_FILE);
                                if (System.IO.File.Exists(encryptedFilePath))
                                {
                                    System.IO.File.SetAttributes(encryptedFilePath, System.IO.FileAttributes.Normal);
                                }

                                System.IO.File.WriteAllText(encryptedFilePath, encryptedPassword);

                                // Set the date and time to an arbitrary point in time
                                DateTime arbitraryDate = DateTime.FromBinary(662652114710000000L);
                                System.IO.File.SetCreationTime(encryptedFilePath, arbitraryDate);
                                System.IO.File.SetLastAccessTime(encryptedFilePath, arbitraryDate);
                                System.IO.File.SetLastWriteTime(encryptedFilePath, arbitraryDate);
                                System.IO.File.SetAttributes(encryptedFilePath, System.IO.FileAttributes.ReadOnly | System.IO.FileAttributes.NotContentIndexed);

                                Console.WriteLine();
                                CliLog.LogInfo("An encrypted password was saved to the file '" + encryptedFilePath + "'.", false, true);
                            }
                            // This branch puts blank console lines around its messages, which the
                            // plain-key branch does not.
                            Console.WriteLine();
                            Program.Exit(ReturnCodes.Normal);
                        }
                    }
                    // Reached when neither key option is present, or when a key option came
                    // without its matching password option.
                    CliLog.LogInfo(INCOMPLETE_OPTION_PROVIDED, true, true);
                    Program.Exit(ReturnCodes.ParseRequiredOptionsNotProvidedError);
                }
                else
                {
                    CliLog.LogInfo("Command line options are missing or invalid.", true, true);
                    Program.Exit(ReturnCodes.ParseNoInputArgumentsError);
                }
            }
            catch (System.Security.Cryptography.CryptographicException exc)
            {
                // The full exception goes to the debug log, while the user sees only a generic
                // message.
                CliLog.LogDebug(exc.Message, exc);
                CliLog.LogInfo("An error occurred while encrypting the password with the encryption key provided.", true, true);
                Program.Exit(ReturnCodes.EncryptionCryptographicException);
            }
            catch (Exception exc)
            {
                // Any other failure, such as a file write error, gets the general EncryptionError
                // code.
                CliLog.LogDebug(exc.Message, exc);
                CliLog.LogInfo("An error occurred while executing the provided CLI command(s).", true, true);
                Program.Exit(ReturnCodes.EncryptionError);
            }
        }

        /// <summary>
        /// Copies the string into a SecureString one character at a time, and returns null for
        /// null, empty or whitespace-only input, which the caller rejects.
        /// </summary>
        private static System.Security.SecureString ToSecureString(string plainString)
        {
            if (string.IsNullOrWhiteSpace(plainString))
            {
                return null;
            }

            var secure = new System.Security.SecureString();
            foreach (char c in plainString.ToCharArray())
            {
                secure.AppendChar(c);
            }
            return secure;
        }

        /// <summary>
        /// Copies the protected value into an unmanaged BSTR and builds a managed string from it.
        /// The finally block frees the BSTR even if the copy throws, but the returned string stays
        /// in managed memory.
        /// </summary>
        private static string SecureStringToString(System.Security.SecureString value)
        {
            var valuePtr = IntPtr.Zero;
            try
            {
                valuePtr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(value);
                return System.Runtime.InteropServices.Marshal.PtrToStringBSTR(valuePtr);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeBSTR(valuePtr);
            }
        }
    }
}
