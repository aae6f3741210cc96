/*
 * Value type naming a supported language by pairing a validated LanguageValue with a display name.
 * A static table built by reflection maps each value to its predefined Language, and Create and
 * TryCreate look values up in that table, so only languages declared as public static fields can
 * be obtained. Equality and hashing use the value alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    [DataContract(Name = "Language")]
    [Serializable]
    public struct Language
    {
        private LanguageValue _Value;

        private System.String _Name;

        /// <summary>
        /// Field initializers run before the static constructor body, so this field is already set
        /// when the reflection below reads it.
        /// </summary>
        public static readonly Language English = new Language(new LanguageValue("en"), "English");

        private static readonly Dictionary<LanguageValue, Language> _LanguageValueToLanguageMap;

        [DataMember(Name = "Value")]
        public LanguageValue Value
        {
            get { return _Value; }
            private set { _Value = value; }
        }

        [DataMember(Name = "Name")]
        public String Name
        {
            get { return _Name; }
            private set { _Name = value; }
        }

        static Language()
        {
            var languageType = typeof(Language);
            // Collects every public static Language field declared on this struct, currently only
            // English, keyed by its Value. Two fields with the same Value would make ToDictionary
            // throw, and the type would fail to initialize.
            _LanguageValueToLanguageMap = (from item in languageType.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
            where item.FieldType == languageType
            select (Language)item.GetValue(null)).ToDictionary(
                   item => item.Value,
                   item => item);
        }

        private Language(LanguageValue value, String name)
        {
            _Value = value;
            _Name = name;
        }

        public override Int32 GetHashCode()
        {
            return _Value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is Language)
            {
                Language other = (Language)obj;
                // Two languages with the same value but different names are equal.
                return (_Value == other._Value);
            }
            else
            {
                return false;
            }
        }

        public override String ToString()
        {
            return (string)_Value;
        }

        public static Boolean operator ==(Language left, Language right)
        {
            // Object.Equals boxes both sides and reaches the Equals override above.
            return Object.Equals(left, right);
        }

        public static Boolean operator !=(Language left, Language right)
        {
            return !(Object.Equals(left, right));
        }

        public static Language Create(LanguageValue languageValue)
        {
            Language language = default(Language);
            if (TryCreate(languageValue, out language))
            {
                return language;
            }
            else
            {
                // For example, a valid LanguageValue such as "fr" that no field declares makes
                // TryCreate return false, and this line then throws.
                throw new ArgumentException(String.Format("Unable to map component type value '{0}' to a Language", languageValue));
            }
        }

        public static Boolean TryCreate(LanguageValue languageValue, out Language language)
        {
            return _LanguageValueToLanguageMap.TryGetValue(languageValue, out language);
        }
    }
}
