/*
 * Shows a DateTime as a long date in the current culture, mapping DateTime.MinValue to the
 * localNever text and DateTime.MaxValue to localUnknown. Only the forward direction is supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( DateTime ), typeof( string ) )]
    public class DateToStringConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var result = string.Empty;
            try
            {
                // Any exception, whether from a null or non-DateTime value or from a missing
                // resource key, is swallowed and the empty string is returned.
                var date = (DateTime)value;
                if( date == DateTime.MinValue )
                {
                    result = (string)Application.Current.FindResource( "localNever" );
                }
                else if( date == DateTime.MaxValue )
                {
                    result = (string)Application.Current.FindResource( "localUnknown" );
                }
                else
                {
                    result = date.ToLongDateString();
                }

            }
            catch( Exception )
            {
            }

            return result;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }
    }
}
