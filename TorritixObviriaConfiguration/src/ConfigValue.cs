/*
 * Wraps a settings value with a three-state flag: true means default, false means set explicitly,
 * and null means not yet decided. Values converted implicitly from T start undecided. Equality and
 * hash codes use only the value, so two wrappers differing only in their flag are equal.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System;

namespace Torritix.Obviria.Configuration
{
    [DebuggerDisplay("{_Value}:({(_IsDefault != true) ? ValueGist.Custom : ValueGist.Default})")]
    public struct ConfigValue<T> : IConfigValue
    {
        private T _Value;
        private bool? _IsDefault;

        object IConfigValue.Value => _Value;
        bool? IConfigValue.IsDefault => _IsDefault;
        public Type ValueType => typeof(T);

        public ConfigValue(T value, bool? isDefault)
        {
            _Value = value;
            _IsDefault = isDefault;
        }

        /// <summary>
        /// Mutates this copy and returns it. An undecided status is settled by comparing the value
        /// with defaultValue, so a value of 5 against a default of 5 becomes flagged true. A value
        /// already flagged default takes defaultValue, so Default's default(T) gets the real
        /// default. A false flag leaves the value alone.
        /// </summary>
        public ConfigValue<T> UpdateDefaultStatus(T defaultValue)
        {
            if (!_IsDefault.HasValue)
            {
                _IsDefault = ConfigUtil.CompareValues(_Value, defaultValue);
            }
            else if (_IsDefault == true)
            {
                _Value = defaultValue;
            }
            return this;
        }
        public override int GetHashCode()
        {
            return _Value?.GetHashCode() ?? 0;
        }
        public override bool Equals(object obj)
        {
            if (obj is ConfigValue<T> another)
            {
                return Equals(_Value, another._Value);
            }
            return false;
        }
        public override string ToString()
        {
            return _Value?.ToString() ?? String.Empty;
        }

        public static implicit operator T(ConfigValue<T> configValue)
        {
            return configValue._Value;
        }

        public static implicit operator ConfigValue<T>(T value)
        {
            return new ConfigValue<T>(value, null);
        }

        public static readonly ConfigValue<T> Default = new ConfigValue<T>(default(T), true);
    }
}
