/*
 * Shows an element when the bound value matches the converter parameter. A string parameter is
 * matched by name against a '|'-separated list; any other parameter is matched by value. It
 * returns TrueResult (Visible by default) or FalseResult (Collapsed by default).
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( Enum ), typeof( Visibility ) )]
    public class EnumIsValueToVisibilityConverter : System.Windows.Markup.MarkupExtension, IValueConverter
    {
        public Visibility TrueResult { get; set; }
        public Visibility FalseResult { get; set; }

        public EnumIsValueToVisibilityConverter()
        {
            TrueResult = Visibility.Visible;
            FalseResult = Visibility.Collapsed;
        }

        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            bool returnValue = false;
            try
            {
                // A null value or parameter skips both checks and gives FalseResult.
                if( null != parameter && null != value )
                {
                    if (parameter is String)
                    {
                        var valueString = value.ToString();
                        // Example: the parameter "Idle|Paused" matches a value named Idle or
                        // Paused. Names are compared exactly, so spaces around '|' or a difference
                        // in case prevent a match. A combined flags value also fails, because its
                        // name contains a comma.
                        returnValue = Array.IndexOf( ((String)parameter).Split('|'), valueString) > -1;
                    }
                    else
                    {
                        returnValue = value.Equals( parameter );
                    }
                }
            }
            catch( Exception )
            {
            }

            return returnValue ? TrueResult : FalseResult;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }
    }
}
