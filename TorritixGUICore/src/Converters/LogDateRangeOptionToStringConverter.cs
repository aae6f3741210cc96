/*
 * Maps each LogDateRangeOption value to a localized label by choosing a resource key in a switch
 * and reading it from application resources. Only the forward direction is supported.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Data;
using Torritix.GUI.Core.Constants;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( LogDateRangeOption ), typeof( string ) )]
    public class LogDateRangeOptionToStringConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var returnString = string.Empty;
            try
            {
                // Null or a value of another type gives no option, so no case is chosen.
                var option = value as LogDateRangeOption?;
                var resourceId = string.Empty;
                if( option.HasValue )
                {
                    switch( option.Value )
                    {
                        case LogDateRangeOption.SevenDays:
                            resourceId = "localLog7Days";
                            break;
                        case LogDateRangeOption.FifteenDays:
                            resourceId = "localLog15Days";
                            break;
                        case LogDateRangeOption.ThirtyDays:
                            resourceId = "localLog30Days";
                            break;
                        case LogDateRangeOption.NinetyDays:
                            resourceId = "localLog90Days";
                            break;
                        case LogDateRangeOption.OneYear:
                            resourceId = "localLogYear";
                            break;
                        // Values outside the five listed cases also keep the empty key.
                        default:
                            break;
                    }
                }
                // FindResource throws for a key it cannot find. The catch below turns that, like
                // any other exception, into an empty label.
                returnString = (string)Application.Current.FindResource( resourceId );
            }
            catch( Exception )
            {
            }

            return returnString;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // Labels are not mapped back to options, so a two-way binding through this converter
            // throws when the target changes.
            throw new NotSupportedException();
        }
    }
}
