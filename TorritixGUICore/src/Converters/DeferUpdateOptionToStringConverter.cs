/*
 * Turns a DeferUpdateOption value into its localized label by choosing a resource key for each
 * option and looking it up in application resources. Only the forward direction exists.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Data;
using static Torritix.Obviria.UserSettings.Configuration.Constants;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( DeferUpdateOption ), typeof( string ) )]
    public class DeferUpdateOptionToStringConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var returnString = string.Empty;
            try
            {
                // Anything that is not a boxed DeferUpdateOption, including null, gives no value
                // here and skips the switch.
                var option = value as DeferUpdateOption?;
                var resourceId = string.Empty;
                if( option.HasValue )
                {
                    switch( option.Value )
                    {
                        case DeferUpdateOption.Never:
                            resourceId = "localDeferUpdateWhenRequiredNever";
                            break;
                        case DeferUpdateOption.OneHour:
                            resourceId = "localDeferUpdateWhenRequired1hr";
                            break;
                        case DeferUpdateOption.FourHours:
                            resourceId = "localDeferUpdateWhenRequired4hrs";
                            break;
                        case DeferUpdateOption.EightHours:
                            resourceId = "localDeferUpdateWhenRequired8hrs";
                            break;
                        // Options without a case leave the key as the empty string set above.
                        default:
                            break;
                    }
                }
                // FindResource throws when a key is not found. The catch turns that, and any cast
                // failure, into an empty string returned to the binding.
                returnString = (string)Application.Current.FindResource( resourceId );
            }
            catch( Exception )
            {
            }

            return returnString;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }
    }
}
