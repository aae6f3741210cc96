/*
 * Turns a WeekOfMonthOption, from the first through the fourth and the last week, into its
 * localized label. A switch picks the resource key, and the text is read from application
 * resources. The reverse direction is not supported.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Data;
using static Torritix.Obviria.UserSettings.Configuration.Constants;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( WeekOfMonthOption ), typeof( string ) )]
    public class WeekOfMonthOptionToStringConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var returnString = string.Empty;
            try
            {
                // Only a boxed WeekOfMonthOption gives a value; null and other types skip the
                // switch with the key still empty.
                var option = value as WeekOfMonthOption?;
                var resourceId = string.Empty;
                if( option.HasValue )
                {
                    switch( option.Value )
                    {
                        case WeekOfMonthOption.First:
                            resourceId = "localFirstWeekOfMonth";
                            break;
                        case WeekOfMonthOption.Second:
                            resourceId = "localSecondWeekOfMonth";
                            break;
                        case WeekOfMonthOption.Third:
                            resourceId = "localThirdWeekOfMonth";
                            break;
                        case WeekOfMonthOption.Fourth:
                            resourceId = "localFourthWeekOfMonth";
                            break;
                        case WeekOfMonthOption.Last:
                            resourceId = "localLastWeekOfMonth";
                            break;
                        // Unlisted values also keep the empty key.
                        default:
                            break;
                    }
                }
                // FindResource throws for an unknown key, and a non-string resource fails the
                // cast; the catch turns both into an empty label.
                returnString = (string)Application.Current.FindResource( resourceId );
            }
            catch( Exception )
            {
            }

            return returnString;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // Two-way use throws when the target changes.
            throw new NotSupportedException();
        }
    }
}
