/*
 * Turns a RebootWaitOption into the localized label for that wait time. A switch picks the
 * resource key, and application resources supply the text.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Data;
using static Torritix.Obviria.UserSettings.Configuration.Constants;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( RebootWaitOption ), typeof( string ) )]
    public class RebootWaitOptionToStringConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var returnString = string.Empty;
            try
            {
                // A boxed RebootWaitOption is required; null or any other type gives no value, and
                // no key is chosen.
                var option = value as RebootWaitOption?;
                var resourceId = string.Empty;
                if( option.HasValue )
                {
                    switch( option.Value )
                    {
                        case RebootWaitOption.FiveMinutes:
                            resourceId = "localRebootWhenRequired5min";
                            break;
                        case RebootWaitOption.FifteenMinutes:
                            resourceId = "localRebootWhenRequired15min";
                            break;
                        case RebootWaitOption.ThirtyMinutes:
                            resourceId = "localRebootWhenRequired30min";
                            break;
                        case RebootWaitOption.OneHour:
                            resourceId = "localRebootWhenRequired1hr";
                            break;
                        // Unlisted values leave the key empty as well.
                        default:
                            break;
                    }
                }
                // A key missing from the resources makes FindResource throw. The catch returns the
                // empty string instead, so the label appears blank.
                returnString = (string)Application.Current.FindResource( resourceId );
            }
            catch( Exception )
            {
            }

            return returnString;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // Converting text back into an option is not supported.
            throw new NotSupportedException();
        }
    }
}
