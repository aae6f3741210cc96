using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;

namespace Torritix.GUI.Core.Converters
{
    /// <summary>
    ///     This converter returns the visible value for a link string, or the hidden value when the link is empty or a 40 character hash
    /// </summary>
    [ValueConversion( typeof( string ), typeof( Visibility ) )]
    public class LinkCommandToVisibilityConverter : IValueConverter
    {
        #region Constructors and Destructors

        public LinkCommandToVisibilityConverter()
        {
            // These are the defaults. XAML may override each property, for example to make Hidden
            // return Collapsed instead.
            Collapsed = Visibility.Collapsed;
            Visible = Visibility.Visible;
            Hidden = Visibility.Hidden;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets the value to showing true.
        /// </summary>
        /// <value>The true.</value>
        public Visibility Visible { get; set; }

        /// <summary>
        ///     Gets or sets the value to showing false.
        /// </summary>
        /// <value>The false.</value>
        public Visibility Collapsed { get; set; }

        /// <summary>
        ///     Gets or sets the value to showing false.
        /// </summary>
        /// <value>The false.</value>
        public Visibility Hidden { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Shows only real link text. Null, blank or whitespace input is hidden, and so is any
        /// value of exactly 40 ASCII letters or digits. Any exception also falls back to Hidden.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var link = value as string;
                if( !string.IsNullOrWhiteSpace( link ) )
                {
                    // The pattern is anchored, so 40 letters or digits inside a longer string
                    // still count as a link and stay visible.
                    var hashRegEx = new Regex( "^[a-zA-Z0-9]{40}$" );
                    if( hashRegEx.IsMatch( link ) )
                    {
                        return Hidden;
                    }

                    return Visible;
                }

                return Hidden;

            }
            catch
            {
                return Hidden;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return this;
        }

        #endregion
    }
}
