/*
 * Shows or hides an element by whether the bound enum value contains the flag passed as the
 * converter parameter. It returns TrueResult (Visible by default) or FalseResult (Collapsed by
 * default).
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( Enum ), typeof( Visibility ) )]
    public class EnumHasFlagToVisibilityConverter : System.Windows.Markup.MarkupExtension, IValueConverter
    {
        public Visibility TrueResult { get; set; }
        public Visibility FalseResult { get; set; }

        public EnumHasFlagToVisibilityConverter()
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
                // HasFlag throws for a null parameter or one of another enum type, and the catch
                // then gives FalseResult. A parameter whose value is zero is always reported as
                // set.
                returnValue = ((Enum)value).HasFlag( (Enum)parameter );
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
