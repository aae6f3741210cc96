/*
 * Reports whether a bound enum value contains the flag given as the converter parameter. The
 * answer is mapped to the configurable TrueResult or FalseResult, so the result can be inverted
 * from XAML.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( Enum ), typeof( bool ) )]
    public class EnumHasFlagToBoolConverter : System.Windows.Markup.MarkupExtension, IValueConverter
    {
        public bool TrueResult { get; set; }
        public bool FalseResult { get; set; }

        public EnumHasFlagToBoolConverter()
        {
            TrueResult = true;
            FalseResult = false;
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
                // Example: a value of Read | Write with the parameter Write gives true. A null
                // parameter or one of another enum type makes HasFlag throw, giving FalseResult. A
                // zero-valued parameter always counts as present.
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
