/*
 * Turns a bool into one of two localized strings and back. Each string is read from application
 * resources once, when its resource key property is set. Convert picks between the cached texts,
 * and ConvertBack matches typed text against the same cache. Deriving from MarkupExtension lets
 * XAML create the converter inline.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( bool ), typeof( string ) )]
    public class BooleanToResourceStringConverter : System.Windows.Markup.MarkupExtension, IValueConverter
    {
        /// <summary>
        /// The text fields hold the cached lookups. They are null when a key is not found or names
        /// a non-string resource, and they only change when a key is set again.
        /// </summary>
        private string _resourceIdTrueResult = string.Empty;
        private string _textTrueResult = string.Empty;
        private string _resourceIdFalseResult = string.Empty;
        private string _textFalseResult = string.Empty;
        #region Public Methods and Operators

        /// <summary>
        /// Runs through the setters, so Application.Current must be available whenever an instance
        /// is created.
        /// </summary>
        public BooleanToResourceStringConverter()
        {
            ResourceIdTrueResult = string.Empty;
            ResourceIdFalseResult = string.Empty;
        }

        public string ResourceIdTrueResult
        {
            get { return _resourceIdTrueResult; }
            set
            {
                _resourceIdTrueResult = value;
                _textTrueResult = Application.Current.TryFindResource( value ) as string;
            }
        }
        public string ResourceIdFalseResult
        {
            get { return _resourceIdFalseResult; }
            set
            {
                _resourceIdFalseResult = value;
                _textFalseResult = Application.Current.TryFindResource( value ) as string;
            }
        }

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var returnValue = string.Empty;
            try
            {
                // A null or non-bool value makes the cast throw, and the catch leaves the empty
                // string.
                returnValue = (bool)value ? _textTrueResult : _textFalseResult;
            }
            catch (Exception)
            {
            }
            return returnValue;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var returnObject = Binding.DoNothing;
            try
            {
                var result = (string) value;
                if (!string.IsNullOrEmpty( result ))
                {
                    // Both checks run, so if the true and false texts are equal, the later false
                    // check wins. Text that matches neither keeps Binding.DoNothing, and the
                    // source is left unchanged.
                    if( result == _textTrueResult )
                    {
                        returnObject = true;
                    }
                    if( result == _textFalseResult )
                    {
                        returnObject = false;
                    }
                }
            }
            catch (Exception)
            {
            }
            return returnObject;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        #endregion
    }
}
