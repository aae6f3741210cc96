/*
 * Compares a bound enum value with the converter parameter, with defaults that make a match give
 * false and a mismatch give true. ConvertBack writes the parameter to the source when the target
 * is true.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( Enum ), typeof( bool ) )]
    public class EnumIsValueToFalse : System.Windows.Markup.MarkupExtension, IValueConverter
    {
        public bool TrueResult { get; set; }
        public bool FalseResult { get; set; }

        public EnumIsValueToFalse()
        {
            TrueResult = false;
            FalseResult = true;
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
                // A null value throws, and the catch gives FalseResult, which defaults to true. A
                // string parameter never equals an enum value.
                returnValue = value.Equals( parameter );
            }
            catch( Exception )
            {
            }

            return returnValue ? TrueResult : FalseResult;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // Calling Equals on the true constant lets a null value fall through to
            // Binding.DoNothing instead of throwing.
            if (!true.Equals(value))
            {
                return Binding.DoNothing;
            }
            return parameter;
        }
    }
}
