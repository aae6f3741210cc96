/*
 * Checks the file and folder paths given on the command line: rooted Windows paths (drive or UNC)
 * and POSIX paths are both taken, relative paths are made full against the current folder. A
 * Windows path on a system that cannot resolve it is kept as given, so its existence checks fail.
 * Every check reports a PathValidationResult instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Torritix.Obviria.FrameworkCore.Utility
{
    /// <summary>
    /// Validates file, output and folder paths and describes why one was refused.
    /// </summary>
    public static class FilePathUtility
    {
        /// <summary>
        /// The outcome of a path check.
        /// </summary>
        public enum PathValidationResult
        {
            Success,
            NULL,
            InvalidPath,
            InvalidExtension,
            FileNotFound,
            DirectoryNotFound,
            ReservedPath
        }

        #region Locals
        private static readonly Regex _WindowsRootedPath = new Regex(@"^([A-Za-z]:[\\/]|\\\\)");

        /// <summary>
        /// The folders the help reserves for system use: C:\ProgramData but its Torritix subfolder,
        /// and the Microsoft and Windows subfolders of a user's profile and AppData folders.
        /// </summary>
        private static readonly Regex[] _ReservedPaths =
        {
            new Regex(@"^C:\\(Windows|Program Files|Program Files \(x86\)|Users\\Public)(\\|$)", RegexOptions.IgnoreCase),
            new Regex(@"^C:\\ProgramData(\\(?!Torritix(\\|$))|$)", RegexOptions.IgnoreCase),
            new Regex(@"^C:\\Users\\[^\\]+(\\AppData\\(Roaming|Local))?\\(Microsoft|Windows)(\\|$)", RegexOptions.IgnoreCase)
        };
        #endregion

        /// <summary>
        /// Validates a file path with one allowed extension; see the overload with several.
        /// </summary>
        public static PathValidationResult ValidateFilePath(string filePath, out string validatedPath, bool checkIfFileExists, string extension, bool checkForReservedPath, bool checkIfDirectoryExists)
        {
            return ValidateFilePath(filePath, out validatedPath, checkIfFileExists, new string[] { extension }, checkForReservedPath, checkIfDirectoryExists);
        }

        /// <summary>
        /// Validates a file path: its extension must be one of the allowed ones (ignoring case),
        /// the file must exist when checkIfFileExists is set, its folder when
        /// checkIfDirectoryExists is set, and it must not lie in a reserved folder when
        /// checkForReservedPath is set. validatedPath receives the full path.
        /// </summary>
        public static PathValidationResult ValidateFilePath(string filePath, out string validatedPath, bool checkIfFileExists, string[] allowedExtensions, bool checkForReservedPath, bool checkIfDirectoryExists)
        {
            return Validate(filePath, out validatedPath, out bool isUriHosted, out bool isSourceCatalog, false, checkIfFileExists, allowedExtensions, null, checkForReservedPath, false, checkIfDirectoryExists);
        }

        /// <summary>
        /// Validates a file path that may also be a hosted http or https URI. For a URI only the
        /// extension is checked, ignoring case when allowCaseInsensitivePathForURIHosted is set;
        /// isUriHosted tells it apart, and isSourceCatalog is set when the path names a file with an
        /// allowed extension. Exceptions met while reading the path go to onException.
        /// </summary>
        public static PathValidationResult ValidateFilePath(string filePath, out string validatedPath, out bool isUriHosted, out bool isSourceCatalog, bool checkIfFileExists, string[] allowedExtensions, Action<Exception> onException, bool checkForReservedPath, bool allowCaseInsensitivePathForURIHosted)
        {
            return Validate(filePath, out validatedPath, out isUriHosted, out isSourceCatalog, true, checkIfFileExists, allowedExtensions, onException, checkForReservedPath, allowCaseInsensitivePathForURIHosted, true);
        }

        /// <summary>
        /// Carries out the checks of the ValidateFilePath overloads; hosted URIs are taken only
        /// when allowUriHosted is set.
        /// </summary>
        private static PathValidationResult Validate(string filePath, out string validatedPath, out bool isUriHosted, out bool isSourceCatalog, bool allowUriHosted, bool checkIfFileExists, string[] allowedExtensions, Action<Exception> onException, bool checkForReservedPath, bool allowCaseInsensitivePathForURIHosted, bool checkIfDirectoryExists)
        {
            validatedPath = null;
            isUriHosted = false;
            isSourceCatalog = false;
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return PathValidationResult.NULL;
            }

            Uri uri;
            if (allowUriHosted && Uri.TryCreate(filePath.Trim(), UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                isUriHosted = true;
                validatedPath = uri.AbsoluteUri;
                string uriExtension = Path.GetExtension(uri.AbsolutePath);
                isSourceCatalog = allowedExtensions.Any(e => string.Equals(e, uriExtension, allowCaseInsensitivePathForURIHosted ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
                return isSourceCatalog ? PathValidationResult.Success : PathValidationResult.InvalidExtension;
            }

            string fullPath;
            PathValidationResult result = GetFullPath(filePath, out fullPath, onException);
            if (result != PathValidationResult.Success)
            {
                return result;
            }

            isSourceCatalog = allowedExtensions.Any(e => string.Equals(e, Path.GetExtension(fullPath), StringComparison.OrdinalIgnoreCase));
            if (!isSourceCatalog)
            {
                return PathValidationResult.InvalidExtension;
            }
            if (checkForReservedPath && IsReservedPath(fullPath))
            {
                return PathValidationResult.ReservedPath;
            }
            if (checkIfDirectoryExists && !Directory.Exists(GetParentDirectory(fullPath)))
            {
                return PathValidationResult.DirectoryNotFound;
            }
            if (checkIfFileExists && !File.Exists(fullPath))
            {
                return PathValidationResult.FileNotFound;
            }

            validatedPath = fullPath;
            return PathValidationResult.Success;
        }

        /// <summary>
        /// Validates the path of a file to be written: the same checks as ValidateFilePath without
        /// requiring the file to exist.
        /// </summary>
        public static PathValidationResult ValidateOutputPath(string filePath, out string validatedPath, string extension, bool checkForReservedPath, bool checkIfDirectoryExists)
        {
            return ValidateFilePath(filePath, out validatedPath, false, extension, checkForReservedPath, checkIfDirectoryExists);
        }

        /// <summary>
        /// Validates a folder path; the folder must exist when checkIfDirectoryExists is set.
        /// Exceptions met while reading the path go to onException. validatedPath receives the
        /// full path.
        /// </summary>
        public static PathValidationResult ValidateDirectoryPath(string directoryPath, out string validatedPath, bool checkIfDirectoryExists, Action<Exception> onException)
        {
            validatedPath = null;
            if (string.IsNullOrWhiteSpace(directoryPath))
            {
                return PathValidationResult.NULL;
            }

            string fullPath;
            PathValidationResult result = GetFullPath(directoryPath, out fullPath, onException);
            if (result != PathValidationResult.Success)
            {
                return result;
            }
            if (checkIfDirectoryExists && !Directory.Exists(fullPath))
            {
                return PathValidationResult.DirectoryNotFound;
            }

            validatedPath = fullPath;
            return PathValidationResult.Success;
        }

        /// <summary>
        /// Returns the message telling the user why the path given for the option was refused.
        /// </summary>
        public static string GetDetailedErrorMessageForOption(PathValidationResult result, string option)
        {
            switch (result)
            {
                case PathValidationResult.Success:
                    return string.Format("The path provided for option '{0}' is valid.", option);
                case PathValidationResult.NULL:
                    return string.Format("No path provided for option '{0}'.", option);
                case PathValidationResult.InvalidExtension:
                    return string.Format("The path provided for option '{0}' specifies an incorrect file type.", option);
                case PathValidationResult.FileNotFound:
                    return string.Format("The file provided for option '{0}' does not exist.", option);
                case PathValidationResult.DirectoryNotFound:
                    return string.Format("The folder of the path provided for option '{0}' does not exist.", option);
                case PathValidationResult.ReservedPath:
                    return string.Format("The path provided for option '{0}' is in a folder reserved for system use.", option);
                default:
                    return string.Format("The path provided for option '{0}' is invalid.", option);
            }
        }

        /// <summary>
        /// Makes the path full; a rooted Windows path that this system does not root is kept.
        /// </summary>
        private static PathValidationResult GetFullPath(string path, out string fullPath, Action<Exception> onException)
        {
            fullPath = null;
            try
            {
                path = path.Trim();
                fullPath = _WindowsRootedPath.IsMatch(path) && !Path.IsPathRooted(path) ? path : Path.GetFullPath(path);
                return PathValidationResult.Success;
            }
            catch (Exception exc) when (exc is ArgumentException || exc is NotSupportedException || exc is PathTooLongException || exc is System.Security.SecurityException)
            {
                onException?.Invoke(exc);
                return PathValidationResult.InvalidPath;
            }
        }

        /// <summary>
        /// Returns the folder part of a full path, with either separator.
        /// </summary>
        private static string GetParentDirectory(string fullPath)
        {
            int index = fullPath.TrimEnd('\\', '/').LastIndexOfAny(new[] { '\\', '/' });
            return index <= 0 ? fullPath.Substring(0, 1) : fullPath.Substring(0, index);
        }

        /// <summary>
        /// Tells whether the path lies in a folder the help reserves for system use.
        /// </summary>
        private static bool IsReservedPath(string fullPath)
        {
            string windowsPath = fullPath.Replace('/', '\\');
            return _ReservedPaths.Any(r => r.IsMatch(windowsPath));
        }
    }
}
