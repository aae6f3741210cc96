/*
 * Adapts one static settings property of type ConfigValue<T> to the untyped IConfigProperty
 * interface used for reset, import and export. The constructor reads the property's marker
 * attributes once into flags that decide exportability and importability, and it records the types
 * of any IProviderAttribute markers. Incoming untyped values are converted to T, and every write
 * passes the CanWrite gate, so writes to a read-only property do nothing.
 */
using System;
using System.Reflection;
using Torritix.Obviria.FrameworkCore.Reflection;
using Torritix.Obviria.Configuration.Provider;
using System.Collections.Generic;
using Torritix.Obviria.Configuration.Transform;
using System.Diagnostics.CodeAnalysis;
using Torritix.Obviria.FrameworkCore;
using System.Linq;

namespace Torritix.Obviria.Configuration
{
    internal sealed class ConfigProperty<T> : StaticPropertyAccessor<ConfigValue<T>>, IConfigProperty
    {


        public ConfigProperty(PropertyInfo propertyInfo) : base(propertyInfo)
        {
            var attributes = propertyInfo.GetCustomAttributes(false);
            _ExportImportIgnore = attributes.OfType<ExportImportIgnoreAttribute>().Any();
            _ImportOnly = attributes.OfType<ImportOnlyAttribute>().Any();
            IsImportOptional = attributes.OfType<ImportOptionalAttribute>().Any();
            ProviderAttributes = attributes.OfType<IProviderAttribute>().Select(attr => attr.GetType()).ToList();
        }

        #region IConfigProperty
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Implements IConfigProperty")]
        void IConfigProperty.Reset()
        {
            SetValue(ConfigValue<T>.Default);
        }
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Implements IConfigProperty")]
        Type IConfigProperty.GetPropertyType() => typeof(T);

        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Implements IConfigProperty")]
        IConfigValue IConfigProperty.GetValue() => _ExportImportIgnore ? ConfigValue<T>.Default : GetValue();

        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Implements IConfigProperty")]
        void IConfigProperty.SetValue(object value)
        {
            if (value != null)
            {
                var typeOfT = typeof(T);
                var typeOfValue = value.GetType();
                if (typeOfT.IsArray && typeOfT.HasElementType)
                {
                    var elemType = typeOfT.GetElementType();
                    if (typeOfValue.IsArray)
                    {
                        var valArray = (Array)value;
                        var length = valArray.Length;
                        var newArray = Array.CreateInstance(elemType, length);
                        var index = 0;
                        foreach (var item in valArray)
                        {
                            newArray.SetValue(ConvertEx.ChangeType(item, elemType), index++);
                        }

                        SetValue(new ConfigValue<T>((T)(object)newArray, false));
                    }
                    else
                    {
                        throw new ArgumentException($"Value for the property of '{typeOfT.FullName}' type is expected to be an array");
                    }
                }
                else
                {
                    if (typeOfValue.IsArray)
                    {
                        throw new ArgumentException($"Value for the property of '{typeOfT.FullName}' type is expected to be a non-array");
                    }

                    SetValue(new ConfigValue<T>((T)ConvertEx.ChangeType(value, typeOfT), false));
                }
            }
            else
            {
                SetValue(ConfigValue<T>.Default);
            }
        }
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Implements IConfigProperty")]
        void IConfigProperty.SetDefaultValue()
        {
            SetValue(ConfigValue<T>.Default);
        }
        #endregion

        /// <summary>
        /// Drops the write when CanWrite is false rather than throwing.
        /// </summary>
        protected override void SetValue(ConfigValue<T> objValue)
        {
            if (CanWrite)
            {
                base.SetValue(objValue);
            }
        }
        /// <summary>
        /// Writes nothing unless the property is exportable. When the provider yields a value, it
        /// is written together with its type, which lets arrays become value lists. Otherwise only
        /// a default marker is written.
        /// </summary>
        public void AddExportValue(String fullKey, ConfigProvider configSelector, ConfigExporter configExporter)
        {
            if (IsExportable)
            {
                if (configSelector.GetExportValue(fullKey, out T value))
                {
                    configExporter.Add(Name, typeof(T), value);
                }
                else
                {
                    configExporter.AddDefault(Name);
                }
            }
        }

        #region Properties
        private readonly bool _ExportImportIgnore;
        private readonly bool _ImportOnly;

        public String Name => PropertyInfo.Name;
        public bool IsReadOnly => !PropertyInfo.CanWrite;
        /// <summary>
        /// ImportOnly blocks export but not import, while ExportImportIgnore blocks both.
        /// </summary>
        public bool IsExportable => PropertyInfo.CanWrite && !_ExportImportIgnore && !_ImportOnly;
        public bool IsImportable => PropertyInfo.CanWrite && !_ExportImportIgnore;
        public bool IsImportOptional { get; private set; }
        /// <summary>
        /// Holds the attribute types, not the attribute instances.
        /// </summary>
        public IEnumerable<Type> ProviderAttributes { get; private set; }
        #endregion
    }
}
