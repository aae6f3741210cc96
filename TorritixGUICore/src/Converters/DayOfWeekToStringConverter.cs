/*
 * Shows a DayOfWeek value as its full day name in the current culture; the reverse direction does
 * not parse the text.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion(typeof(DayOfWeek), typeof(string))]
    public class DayOfWeekToStringConverter : IValueConverter
    {
        public DayOfWeekToStringConverter()
        {
        }

        public object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            string returnString = string.Empty;
            try
            {
                var day = (DayOfWeek)value;
                // The culture argument is replaced, so a culture set on the binding is ignored. A
                // non-DayOfWeek value makes the earlier cast throw and gives an empty string.
                culture = System.Globalization.CultureInfo.GetCultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
                returnString = culture.DateTimeFormat.GetDayName(day);
            }
            catch (Exception)
            {
            }

            return returnString;
        }

        public object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns Monday whatever the input.
            return DayOfWeek.Monday;
        }
    }
}
