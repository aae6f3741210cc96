/*
 * Reformats date text as a short date string, parsing it with DateTime.Parse in the current
 * culture.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( string ), typeof( string ) )]
    public class ShortDateStringConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var strValue = value as string;
            try
            {
                var date = DateTime.Parse( strValue );
                return date.ToShortDateString();
            }
            catch
            {
                // Null or unparseable text ends here with an empty string.
                return string.Empty;
            }
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // Passes the text through unchanged rather than parsing it back.
            return value;
        }
    }
}
