/*
 * Shows a DateTime as a short date. DateTime.MinValue is shown as the localNever text and
 * DateTime.MaxValue as localUnknown, so those two values act as markers for no date and an unknown
 * date.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( DateTime ), typeof( ShortDateStringConverter ) )]
    public class DateToShortStringConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var result = string.Empty;
            try
            {
                // A null or non-DateTime value throws here and the catch returns the empty string.
                // A missing resource key ends the same way.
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
                    result = date.ToShortDateString();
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
