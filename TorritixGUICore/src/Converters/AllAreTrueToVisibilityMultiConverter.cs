/*
 * Multi-binding converter that returns ValueTrueResult (Visible by default) only when the bound
 * values hold at least one true bool and no false bool, and ValueFalseResult (Collapsed by
 * default) otherwise; non-bool values are ignored.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class AllAreTrueToVisibilityMultiConverter : MarkupExtension, IMultiValueConverter
    {
        public AllAreTrueToVisibilityMultiConverter()
        {
            ValueTrueResult = Visibility.Visible;
            ValueFalseResult = Visibility.Collapsed;
        }

        public Visibility ValueTrueResult { get; set; }

        public Visibility ValueFalseResult { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example: [true, "x"] gives ValueTrueResult, while [true, false], [null] and an empty
            // array give ValueFalseResult.
            return values is null || !values.Any(obj => obj is bool && (bool)obj) || values.Any(obj => obj is bool && !(bool)obj) ? ValueFalseResult : ValueTrueResult;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returning this lets XAML use the converter inline as a markup extension, with its two
        /// results set in place.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
