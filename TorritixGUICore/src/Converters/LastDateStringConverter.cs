/*
 * Shows a DateTime as its short time, followed by the localToday text when it falls on the current
 * local date, or by its short date otherwise. MinValue shows as localNever and MaxValue as
 * localUnavailable.
 */
namespace Torritix.GUI.Core.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    [ValueConversion( typeof( DateTime ), typeof( string ) )]
    public class LastDateStringConverter : IValueConverter
    {
        #region Public Methods and Operators

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var result = string.Empty;
            try
            {
                // A null or non-DateTime value, or a missing resource key, throws and leaves the
                // empty string.
                var date = (DateTime)value;
                if( date == DateTime.MinValue )
                {
                    result = (string)Application.Current.FindResource( "localNever" );
                }
                else if( date == DateTime.MaxValue )
                {
                    result = (string)Application.Current.FindResource( "localUnavailable" );
                }
                else if( date.Date == DateTime.Now.Date )
                {
                    result = string.Format( "{0} {1}", date.ToShortTimeString(), Application.Current.FindResource( "localToday" ) );
                }
                else
                {
                    result = string.Format( "{0} {1}", date.ToShortTimeString(), date.ToShortDateString() );
                }

            }
            catch( Exception )
            {
            }

            return result;
        }


        public object ConvertBack( object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
