using System;
using System.Globalization;
using System.Xml;

namespace Torritix.Obviria.FrameworkCore
{
    /// <summary>
    /// Type conversion for stored settings: text as XML writers and the registry leave it,
    /// enum names and numbers, and Nullable targets.
    /// </summary>
    public static class ConvertEx
    {
        /// <summary>
        /// Converts the value to the type; null stays null and a Nullable target takes its
        /// underlying type. Text is read invariantly, in the XML Schema forms where they differ.
        /// </summary>
        public static object ChangeType(object value, Type conversionType)
        {
            if (value == null)
            {
                return null;
            }

            var targetType = Nullable.GetUnderlyingType(conversionType) ?? conversionType;
            if (targetType.IsInstanceOfType(value))
            {
                return value;
            }

            if (value is string text)
            {
                if (targetType.IsEnum)
                {
                    return Enum.Parse(targetType, text, true);
                }

                if (targetType == typeof(bool))
                {
                    return XmlConvert.ToBoolean(text.ToLowerInvariant());
                }

                if (targetType == typeof(DateTime))
                {
                    return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
                }

                if (targetType == typeof(TimeSpan))
                {
                    return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                }

                if (targetType == typeof(double))
                {
                    return XmlConvert.ToDouble(text);
                }

                if (targetType == typeof(float))
                {
                    return XmlConvert.ToSingle(text);
                }
            }
            else if (targetType.IsEnum)
            {
                return Enum.ToObject(targetType, value);
            }

            return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
        }
    }
}
