using System;

namespace Torritix.Obviria.FrameworkCore.IO
{
    /// <summary>
    /// Names the separator character of a <see cref="Path{TSep}"/>.
    /// </summary>
    public interface IPathSeparator
    {
        /// <summary>
        /// Gets the separator character.
        /// </summary>
        char Separator { get; }
    }

    /// <summary>
    /// The backslash separator of registry and settings keys.
    /// </summary>
    public struct BackSlash : IPathSeparator
    {
        /// <summary>
        /// Gets the backslash.
        /// </summary>
        public char Separator => '\\';
    }

    /// <summary>
    /// A path whose segments are split by the separator of <typeparamref name="TSep"/>.
    /// </summary>
    public struct Path<TSep> where TSep : struct, IPathSeparator
    {
        #region Locals
        private static readonly char _Separator = default(TSep).Separator;
        private readonly string _Path;
        #endregion

        /// <summary>
        /// Initializes a path from its text.
        /// </summary>
        public Path(string path)
        {
            _Path = path;
        }

        /// <summary>
        /// Returns the path without trailing separators.
        /// </summary>
        public Path<TSep> TrimEnd()
        {
            return new Path<TSep>(_Path?.TrimEnd(_Separator));
        }

        /// <summary>
        /// The text of the path.
        /// </summary>
        public static explicit operator string(Path<TSep> path)
        {
            return path._Path;
        }

        /// <summary>
        /// The segments of the path; empty segments, such as the one before a leading separator, are left out.
        /// </summary>
        public static explicit operator string[](Path<TSep> path)
        {
            return path._Path.Split(new[] { _Separator }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Returns the text of the path.
        /// </summary>
        public override string ToString()
        {
            return _Path;
        }
    }
}
