/*
 * Turns a ScheduleModeOption into its localized label. The switch chooses a resource key for each
 * of the five modes, and application resources provide the text. Only this direction is
 * implemented.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Data;
using static Torritix.Obviria.UserSettings.Configuration.Constants;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( ScheduleModeOption ), typeof( string ) )]
    public class ScheduleModeOptionToStringConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var returnString = string.Empty;
            try
            {
                // The as-cast gives no value for null or for anything that is not a boxed
                // ScheduleModeOption, which skips the switch.
                var option = value as ScheduleModeOption?;
                var resourceId = string.Empty;
                if( option.HasValue )
                {
                    switch( option.Value )
                    {
                        case ScheduleModeOption.Manual:
                            resourceId = "localScheduleManual";
                            break;
                        case ScheduleModeOption.Automatic:
                            resourceId = "localScheduleAutomatic";
                            break;
                        case ScheduleModeOption.Daily:
                            resourceId = "localScheduleDaily";
                            break;
                        case ScheduleModeOption.Monthly:
                            resourceId = "localScheduleMonthly";
                            break;
                        case ScheduleModeOption.Weekly:
                            resourceId = "localScheduleWeekly";
                            break;
                        // A mode with no case keeps the empty key.
                        default:
                            break;
                    }
                }
                // A failed lookup throws from FindResource, and a resource that is not a string
                // fails the cast. The catch below swallows both, leaving an empty label.
                returnString = (string)Application.Current.FindResource( resourceId );
            }
            catch( Exception)
            {
            }

            return returnString;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // Two-way bindings through this converter throw when the target changes.
            throw new NotSupportedException();
        }
    }
}
