/*
 * Multi-binding converter that returns ValueTrueResult (Visible by default) when any bound value
 * is a non-empty string, and ValueFalseResult otherwise; it defaults to Hidden, so the element
 * keeps its layout space.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class AnyStringNotEmptyToVisibilityMultiConverter : MarkupExtension, IMultiValueConverter
    {
        public AnyStringNotEmptyToVisibilityMultiConverter()
        {
            ValueTrueResult = Visibility.Visible;
            ValueFalseResult = Visibility.Hidden;
        }

        public Visibility ValueTrueResult { get; set; }

        public Visibility ValueFalseResult { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example: ["", null, "a"] gives ValueTrueResult, while ["", 5] and a null array give
            // ValueFalseResult.
            return values is null || !values.Any(obj => obj is string && !string.IsNullOrEmpty((string)obj)) ? ValueFalseResult : ValueTrueResult;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returning this lets XAML use the converter inline as a markup extension with its results
        /// set in place.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
