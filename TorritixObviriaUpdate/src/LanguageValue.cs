/*
 * Validated language tag such as "en" or "en-US": a lower-case language part, optionally followed
 * by one dash and an upper-case country part. The constructor parses once to reject bad input, and
 * only the raw string is serialized. The two parts are cached fields that the getters refill by
 * parsing again whenever they are null, as they are after deserialization. Equality, hashing and
 * string conversion all use the raw string.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    [DataContract(Name = "LanguageValue")]
    [Serializable]
    public struct LanguageValue
    {
        private const String FORMAT_ERROR_TEMPLATE = "Language value '{0}' does not match expected pattern - 2 lower case characters language code (ISO 639-1) with optional dash 2 upper case characters country code (ISO 3166-1 alpha-2)";

        /// <summary>
        /// The serializer sets this readonly field directly, bypassing the constructor and its
        /// validation.
        /// </summary>
        [DataMember(Name = "Value")]
        private readonly System.String _Value;
        private System.String _LanguageCode;
        private System.String _CountryCode;

        public System.String LanguageCode
        {
            get
            {
                // The cached parts are not data members, so after deserialization they start null
                // and the first read parses the stored string.
                if (_LanguageCode == null)
                {
                    LanguageValue.Parse(_Value, out _LanguageCode, out _CountryCode);
                }
                return _LanguageCode;
            }
        }

        public System.String CountryCode
        {
            get
            {
                if (_CountryCode == null)
                {
                    LanguageValue.Parse(_Value, out _LanguageCode, out _CountryCode);
                }
                return _CountryCode;
            }
        }

        public LanguageValue(String value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            // Parsing runs before _Value is stored, so an invalid string throws before any
            // instance exists. Its out parameters also meet the struct rule that every field be
            // assigned in the constructor.
            Parse(value, out _LanguageCode, out _CountryCode);
            _Value = value;
        }

        public override Int32 GetHashCode()
        {
            return _Value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is LanguageValue)
            {
                LanguageValue other = (LanguageValue)obj;
                return (_Value == other._Value);
            }
            else
            {
                return false;
            }
        }

        public override String ToString()
        {
            return _Value;
        }

        private static void Parse(String value, out String languageCode, out String countryCode)
        {
            // Set first so a language-only value yields an empty country code rather than null,
            // which the CountryCode getter then treats as already cached.
            countryCode = String.Empty;

            // For example, "en-US" splits into "en" and "US", giving language en and country US.
            // "en" gives one part, and "en-US-x" gives three parts and is rejected.
            String[] languageParts = value.Split('-');
            switch (languageParts.Length)
            {
                case 1: // Just a language
                    { break; }
                case 2: // Language and country code
                    {
                        // Every country character must be upper case, so "en-us" throws.
                        if (!languageParts[1].All(c => Char.IsUpper(c)))
                        {
                            throw new ArgumentException(String.Format(FORMAT_ERROR_TEMPLATE, value));
                        }
                        countryCode = languageParts[1];
                        break;
                    }
                default:
                    {
                        throw new ArgumentException(String.Format(FORMAT_ERROR_TEMPLATE, value));
                    }
            }

            // Every language character must be lower case, so "EN" or "e1" throws.
            if (!languageParts[0].All(c => Char.IsLower(c)))
            {
                throw new ArgumentException(String.Format(FORMAT_ERROR_TEMPLATE, value));
            }
            languageCode = languageParts[0];
        }

        public static implicit operator System.String(LanguageValue languageValue)
        {
            return languageValue._Value;
        }

        /// <summary>
        /// This conversion is explicit because converting a string validates it and can throw
        /// ArgumentException or ArgumentNullException.
        /// </summary>
        public static explicit operator LanguageValue(System.String value)
        {
            return new LanguageValue(value);
        }

        public static Boolean operator ==(LanguageValue left, LanguageValue right)
        {
            return Object.Equals(left, right);
        }

        public static Boolean operator !=(LanguageValue left, LanguageValue right)
        {
            return !(Object.Equals(left, right));
        }
    }
}
