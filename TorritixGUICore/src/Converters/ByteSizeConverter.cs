/*
 * Formats a byte count given as text into a localized size string. It picks a kilobyte, megabyte
 * or gigabyte format resource by dividing repeatedly by 1024. Every format comes from application
 * resources through FindResource, and failures while parsing or formatting are turned into the
 * localUnknown text.
 */
namespace Torritix.GUI.Core.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;

    /// <summary>
    ///     this converter takes in a long byte and returns a property string for the byte size
    /// </summary>
    [ValueConversion( typeof( string ), typeof( string ) )]
    public class ByteSizeConverter : MarkupExtension, IValueConverter
    {
        #region Constructors and Destructors

        public ByteSizeConverter()
        {
            // Resource key whose format, given 0, becomes the output for non-positive, empty or
            // unparseable input.
            DefaultStringResource = "localByteFormat";
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the default string resource.
        /// </summary>
        public string DefaultStringResource { get; set; }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The default text is built before the try, so the DefaultStringResource key must exist or
        /// Convert throws. Non-string values return that default.
        /// </summary>
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // /default, 0 bytes
            var returnValue = string.Format((string)Application.Current.FindResource(DefaultStringResource), 0);

            var strValue = value as string;
            if( strValue != null )
            {
                try
                {
                    var result = 0.0;
                    // Parsing uses the current culture; zero, negative or unparseable text keeps
                    // the default.
                    if( strValue.Length > 0 && Double.TryParse( strValue, out result ) && result > 0.0 )
                    {
                        // The first division always runs, so even small counts show as kilobytes:
                        // 512 bytes gives 0.5 KB.
                        result = result / 1024.0;
                        if( result <= 999.9 )
                        {
                            // kilobytes
                            returnValue = string.Format( (string)Application.Current.FindResource( "localKilobyteFormat" ), result );
                        }
                        else
                        {
                            // Example: "1048576" gives 1024 KB, which is above 999.9, so it is
                            // divided again to give 1 MB.
                            result = result / 1024.0;
                            if( result <= 999.9 )
                            {
                                // megabytes
                                returnValue = string.Format( (string)Application.Current.FindResource( "localMegabyteFormat" ), result );
                            }
                            else
                            {
                                // gigabytes
                                result = result / 1024.0;
                                // Gigabytes is the largest unit, so any larger value is still
                                // shown in GB.
                                returnValue = string.Format( (string)Application.Current.FindResource( "localGigabyteFormat" ), result );
                            }
                        }
                    }
                }
                catch
                {
                    // This lookup runs inside the catch, so the key must exist or the exception
                    // leaves Convert.
                    returnValue = (string)Application.Current.FindResource( "localUnknown" );
                }
            }

            return returnValue;
        }


        public object ConvertBack( object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }
        #endregion
    }
}
