using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Torritix.Obviria.Configuration.Storage;
using Torritix.Obviria.Configuration.Transform;
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.FrameworkCore.IO;

namespace Torritix.Obviria.Configuration
{
    /// <summary>
    /// Base interface for configurable value.
    /// </summary>
    public interface IConfigValue
    {
        /// <summary>
        /// Gets configurable value.
        /// </summary>
        Object Value { get; }

        /// <summary>
        /// Gets value signifying whether configurable value is ether a default value or an explicit value.
        /// </summary>
        Boolean? IsDefault { get; }

        /// <summary>
        /// Gets type of value that could be assigned to this configurable value.
        /// </summary>
        Type ValueType { get; }
    }

    /// <summary>
    /// Records whether a value is the default or one set explicitly.
    /// </summary>
    internal enum ValueGist
    {
        Default,
        Custom
    }

    /// <summary>
    /// Import operation result.
    /// </summary>
    public enum ImportResult
    {
        /// <summary>
        /// Scope valid.
        /// </summary>
        ValidScope,

        /// <summary>
        /// Unrecognized scope.
        /// </summary>
        UnrecognizedScope,

        /// <summary>
        /// Scope missing.
        /// </summary>
        MissingScope,

        /// <summary>
        /// Scope empty.
        /// </summary>
        EmptyScope,

        /// <summary>
        /// Unrecognized value.
        /// </summary>
        UnrecognizedValue,

        /// <summary>
        /// Value missing.
        /// </summary>
        MissingValue,

        /// <summary>
        /// Value default.
        /// </summary>
        DefaultValue,

        /// <summary>
        /// Value explicit.
        /// </summary>
        ExplicitValue,

        /// <summary>
        /// Value not exportable.
        /// </summary>
        NotExportableValue
    }

    /// <summary>
    /// Per-property operations used for reset, import and export.
    /// </summary>
    internal interface IConfigProperty
    {
        String Name { get; }
        void Reset();
        Type GetPropertyType();
        Boolean IsReadOnly { get; }
        Boolean IsExportable { get; }
        Boolean IsImportable { get; }
        Boolean IsImportOptional { get; }
        IEnumerable<Type> ProviderAttributes { get; }
        IConfigValue GetValue();
        void SetValue(Object value);
        void SetDefaultValue();
        void AddExportValue(String fullKey, Provider.ConfigProvider configSelector, ConfigExporter configExporter);
    }
}
