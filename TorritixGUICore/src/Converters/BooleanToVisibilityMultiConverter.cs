using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Torritix.GUI.Core.Converters
{
    /// <summary>
    ///     This class is used to return visible if any bool in the array that is passed in is true, otherwise hidden
    /// </summary>
    public class BooleanToVisibilityMultiConverter : IMultiValueConverter
    {
        #region Public Methods and Operators

        /// <summary>
        /// Shows the target when at least one bound value is a true bool. Values that are not
        /// bools, such as UnsetValue, are ignored. With no true bool it returns Hidden, so layout
        /// space is still kept.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.OfType<bool>().Any(b => b) ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// One-way only; these visibility results cannot be mapped back to the source flags.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
