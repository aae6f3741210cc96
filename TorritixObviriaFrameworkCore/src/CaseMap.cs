using System.Collections.Generic;

namespace Torritix.Obviria.FrameworkCore
{
    /// <summary>
    /// Maps each of a fixed list of values to its position in the list, so a switch can run on
    /// values that are not constants (e.g. types).
    /// </summary>
    public class CaseMap<T>
    {
        #region Locals
        private readonly Dictionary<T, int> _Cases = new Dictionary<T, int>();
        #endregion

        /// <summary>
        /// The first value gets case 0, the next case 1, and so on.
        /// </summary>
        public CaseMap(params T[] cases)
        {
            for (var index = 0; index < cases.Length; index++)
            {
                _Cases[cases[index]] = index;
            }
        }

        /// <summary>
        /// Gets the case number of the value, or -1 when the value is not in the list.
        /// </summary>
        public int this[T value]
        {
            get
            {
                return value != null && _Cases.TryGetValue(value, out var index) ? index : -1;
            }
        }
    }
}
