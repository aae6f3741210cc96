using System;
using System.Globalization;
using System.Windows.Data;

namespace Torritix.GUI.Core.Converters
{
    /// <summary>
    ///     This converter is used exclusively to convert a bool to true/false depending on what the property is set to
    /// </summary>
    public class InvertBooleanConverter : IValueConverter
    {
        #region Public Properties

        public bool Invert { get; set; }

        #endregion

        #region Public Methods and Operators

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a bool gives true. A bool gives true only when it equals Invert,
            // so Invert=false acts as a plain negation.
            return !(value is bool) || (bool) value == Invert;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Reverses Convert for bool input, giving true when the value equals Invert.
            // Anything that is not a bool gives false.
            return value is bool && (bool) value == Invert;
        }

        #endregion
    }
}
