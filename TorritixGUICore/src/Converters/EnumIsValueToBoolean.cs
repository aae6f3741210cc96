/*
 * Compares a bound enum value with the converter parameter and returns TrueResult on a match,
 * FalseResult otherwise. ConvertBack writes the parameter to the source when the target becomes
 * true.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( Enum ), typeof( bool ) )]
    public class EnumIsValueToBoolean : System.Windows.Markup.MarkupExtension, IValueConverter
    {
        public bool TrueResult { get; set; }
        public bool FalseResult { get; set; }

        public EnumIsValueToBoolean()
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
                // Equals also compares types, so the parameter must be the enum value itself; a
                // plain string never matches.
                returnValue = value.Equals( parameter );
            }
            catch( Exception )
            {
            }

            return returnValue ? TrueResult : FalseResult;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // The value must not be null, because this call is outside any try. False leaves the
            // source unchanged.
            if (!value.Equals(true))
            {
                return Binding.DoNothing;
            }
            return parameter;
        }
    }
}
