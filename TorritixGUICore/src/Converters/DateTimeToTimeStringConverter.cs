/*
 * Shows a DateTime as a short time string and turns typed time text back into a time on today's
 * date, rounded to a quarter hour. ConvertBack first tries the current culture's short time
 * pattern. If that fails, it falls back to a hand parser that accepts a bare hour, an hour and
 * minute, and AM or PM designators. Both directions use the current culture rather than the
 * binding's culture argument. Failures are swallowed, leaving an empty string or
 * DateTime.MinValue.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Windows;
using System.Windows.Data;

namespace Torritix.GUI.Core.Converters
{
    [ValueConversion( typeof( DateTime ), typeof( string ) )]
    public class DateTimeToTimeStringConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var returnString = string.Empty;
            try
            {
                // A null or non-DateTime value makes the cast throw, leaving the empty string.
                returnString = ((DateTime)value).ToShortTimeString();
            }
            catch( Exception )
            {
            }

            return returnString;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // This stays the result when any step throws, for example on null text or on "25:00",
            // which the DateTime constructor rejects. That failure path returns MinValue without
            // snapping.
            var returnValue = DateTime.MinValue;
            try
            {
                // Replaces the culture argument, so a ConverterCulture set on the binding has no
                // effect here.
                culture = System.Globalization.CultureInfo.GetCultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
                var time = (string) value;
                // Empty text fails the exact parse, skips the hand parser and reaches the snapping
                // with MinValue, which yields midnight today.
                if( ! DateTime.TryParseExact(time.Trim(), CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern, culture, DateTimeStyles.None, out returnValue) && ! string.IsNullOrEmpty(time) )
                {
                    var hours = 0;
                    var minutes = 0;
                    var isPM = false;
                    var isAM = false;

                    if( !time.Contains(CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator) )
                    {
                        // Text with no separator is read as a bare hour, so "14" becomes 14:00.
                        // Text like "3pm" makes int.Parse throw.
                        hours = int.Parse( time );
                    }
                    else
                    {
                        // The designator checks ignore case. An hour with neither designator is
                        // used as it stands.
                        if( time.ToUpper().Contains( CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator.ToUpper() ) )
                        {
                            isPM = true;
                        }
                        else if( time.ToUpper().Contains( CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator.ToUpper() ) )
                        {
                            isAM = true;
                        }

                        time = time.Replace( CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator, string.Empty );
                        time = time.Replace( CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator.ToUpper(), string.Empty );
                        time = time.Replace( CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator.ToLower(), string.Empty );
                        time = time.Replace( CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator, string.Empty );
                        time = time.Replace( CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator.ToUpper(), string.Empty );
                        time = time.Replace( CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator.ToLower(), string.Empty );
                        // Splitting on spaces as well drops the gap left by a removed designator.
                        // Any parts after the second are ignored.
                        var parts = time.Split( new string[] { CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator, " " }, StringSplitOptions.RemoveEmptyEntries );

                        if( 1 == parts.Length )
                        {
                            hours = int.Parse( parts[ 0 ] );
                        }
                        else
                        {
                            hours = int.Parse( parts[ 0 ] );
                            minutes = int.Parse( parts[ 1 ] );
                        }
                    }

                    if( isPM )
                    {
                        // Example: "1:30 PM" gives 1 % 12 + 12 = 13, and "12:10 PM" gives 12.
                        returnValue = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hours % 12 + 12, minutes, 0, 0, DateTimeKind.Local );
                    }
                    else
                    {
                        // hours % 12 with AM turns 12 AM into 0.
                        returnValue = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, isAM ? hours % 12 : hours, minutes, 0, 0, DateTimeKind.Local );
                    }
                }

                // Rounds to quarter hours: minutes 0–7 go to :00, 8–22 to :15, 23–37 to :30 and
                // 38–52 to :45. The date is rebuilt as today in every case.
                var snapMinutes = returnValue.Minute;
                if( snapMinutes < 8 )
                {
                    returnValue = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, returnValue.Hour, 0, 0, 0, DateTimeKind.Local );
                }
                else if( snapMinutes < 23 )
                {
                    returnValue = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, returnValue.Hour, 15, 0, 0, DateTimeKind.Local );
                }
                else if( snapMinutes < 38 )
                {
                    returnValue = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, returnValue.Hour, 30, 0, 0, DateTimeKind.Local );
                }
                else if( snapMinutes < 53 )
                {
                    returnValue = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, returnValue.Hour, 45, 0, 0, DateTimeKind.Local );
                }
                else
                {
                    // Minutes 53–59 roll to the next hour, so 11:55 becomes 12:00 and 23:55
                    // becomes midnight of the next day.
                    returnValue = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, returnValue.Hour, 0, 0, 0, DateTimeKind.Local ).AddHours( 1 );
                }
            }
            catch( Exception )
            {
            }

            return returnValue;
        }
    }
}
