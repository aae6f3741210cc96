/*
 * Multi-binding converter that returns true only when the bound values hold at least one false
 * bool and no true bool; non-bool values are ignored.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace Torritix.GUI.Core.Converters
{
    public class AllAreFalseMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example: [false, "x"] gives true, while [false, true], an empty array and a null
            // array all give false.
            return values is null ? false : values.Any(obj => obj is bool && !(bool)obj) && !values.Any(obj => obj is bool && (bool)obj);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
