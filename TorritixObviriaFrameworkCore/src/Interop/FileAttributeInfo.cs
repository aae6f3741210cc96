using System.IO;

namespace Torritix.Obviria.Interop
{
    /// <summary>
    /// Checks on the attributes of files.
    /// </summary>
    public static class FileAttributeInfo
    {
        /// <summary>
        /// True when the file is a reparse point, as symbolic links and junctions are.
        /// </summary>
        public static bool CheckSymLink(FileInfo file)
        {
            return (file.Attributes & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint;
        }
    }
}
