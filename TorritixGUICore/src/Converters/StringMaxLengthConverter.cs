/*
 * Shortens strings longer than MaxLength. It cuts at the last non-word character before the limit
 * and appends an ellipsis taken from the localEllipsis resource, or "..." when that resource is
 * missing. Other values pass through unchanged.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( string ), typeof( string ) )]
    public class StringMaxLengthConverter : System.Windows.Markup.MarkupExtension, IValueConverter
    {
        public int MaxLength { get; set; }

        public StringMaxLengthConverter()
        {
            MaxLength = 512;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var returnValue = value;
            try
            {
                var origString = value as String;
                var ellipse = Application.Current.TryFindResource( "localEllipsis" ) as String;
                if( String.IsNullOrEmpty( ellipse ) )
                {
                    ellipse = "...";
                }
                if (!String.IsNullOrEmpty(origString) && origString.Length > MaxLength )
                {
                    var cutOff = MaxLength - ellipse.Length;
                    // Walks back from the limit minus the ellipsis length, past letters, digits
                    // and underscores. Example: MaxLength 10 and "hello world again" start at
                    // index 7, stop at the space at index 5 and give "hello...".
                    while( cutOff >= 0 && Regex.IsMatch( origString[ cutOff ].ToString(), @"\w|\d" ) )
                    {
                        cutOff--;
                    }
                    // When no break is found, the text is cut hard at MaxLength minus the ellipsis
                    // length and no ellipsis is added.
                    if( cutOff <= 0 )
                    {
                        returnValue = origString.Substring( 0, MaxLength - ellipse.Length );
                    }
                    else
                    {
                        returnValue = origString.Substring( 0, cutOff ) + ellipse;
                    }
                }
            }
            catch( Exception )
            {
            }

            // If MaxLength is below the ellipsis length, Substring throws and the original value
            // is returned.
            return returnValue;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }
    }
}
