/*
 * Maps the `ConfigValue<T>` properties of a container type to backslash-delimited keys and sends
 * reads and writes for them to config providers. The constructor gives each handler in the chain
 * of enclosing types a base key. `SetConfigProvider` must then run before `Get`, `Set` or
 * `Export`, because it fills the property-to-provider map that every key lookup needs. `Export`
 * writes this handler's exportable values, then those of its nested handlers, each inside a named
 * scope. `Import` reads a flat stream of scope and property items back into the same tree, records
 * an `ImportResult` per key, and resets required values that were absent to their defaults.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Torritix.Obviria.Configuration.Provider;
using Torritix.Obviria.Configuration.Transform;
using Torritix.Obviria.FrameworkCore.ObjectExtension;

namespace Torritix.Obviria.Configuration
{
    /// <summary>
    /// One handler per container type; nested container types are served by their own handlers,
    /// reached through `NestedHandlerList` and `NestedHandlerMap`.
    /// </summary>
    public sealed class ConfigHandler
    {
        /// <summary>
        /// The string form is used with `string.Join` and concatenation, the char form with
        /// `StringBuilder`.
        /// </summary>
        internal const string STRING_KEY_DELIMITER = @"\";
        internal const char CHAR_KEY_DELIMITER = '\\';
        readonly Type _ContainerType;
        readonly string _NameOverride;
        /// <summary>
        /// Always holds every name in the chain, root included, e.g. "\Outer\Inner"; used in error
        /// messages.
        /// </summary>
        string _UnabridgedBaseKey;
        /// <summary>
        /// Prefix for property keys; it omits the root name when `skipRootHandlerName` is true,
        /// e.g. "\Inner" instead of "\Outer\Inner".
        /// </summary>
        string _BaseKey;


        /// <summary>
        /// Holds only properties whose type is `ConfigValue&lt;T&gt;`; any other declared property
        /// is ignored.
        /// </summary>
        readonly List<IConfigProperty> _PropertyList;
        List<ConfigProvider> ConfigProviders;

        /// <summary>
        /// Filled by `SetConfigProvider`; `GetFullKey` throws through `IgnoreBaseKey` for any
        /// property missing here.
        /// </summary>
        readonly Dictionary<string, ConfigProvider> _PropToProviderMap;
        Dictionary<string, IConfigProperty> _PropertyMap;
        /// <summary>
        /// Optional replacements for the last key segment, keyed by property name; null until
        /// `SetKeyNameForProperty` is first called.
        /// </summary>
        Dictionary<string, string> _NameOverrideMap;
        List<ConfigHandler> _NestedHandlerList;
        Dictionary<string, ConfigHandler> _NestedHandlerMap;

        Dictionary<string, IConfigProperty> PropertyMap
        {
            get
            {
                // Built once on first use and cached.
                return _PropertyMap ?? (_PropertyMap = _PropertyList.ToDictionary(item => item.Name, item => item));
            }
        }
            
        List<ConfigHandler> NestedHandlerList
        {
            get
            {
                // Declared nested types for which `ConfigManager.FindHandler` returns a handler;
                // computed once on first access and then cached.
                return _NestedHandlerList ?? (_NestedHandlerList = _ContainerType.GetTypeInfo().DeclaredNestedTypes
                           .Select(typeInfo => typeInfo.AsType())
                           .Select(ConfigManager.FindHandler).Where(handler => handler != null).ToList());
            }
        }

        Dictionary<string, ConfigHandler> NestedHandlerMap
        {
            get
            {
                // Keyed by the nested type's simple name, which is what scope items carry during
                // import.
                return _NestedHandlerMap ?? (_NestedHandlerMap = NestedHandlerList.ToDictionary(item => item._ContainerType.Name, item=> item));
            }
        }

        /// <summary>
        /// `nameOverride` replaces the type name in key segments; `skipRootHandlerName` drops the
        /// outermost name from `_BaseKey` but not from `_UnabridgedBaseKey`.
        /// </summary>
        internal ConfigHandler(Type containerType, string nameOverride, bool skipRootHandlerName)
        {
            _ContainerType = containerType;
            _NameOverride = nameOverride;
            _PropertyList = containerType.GetTypeInfo().DeclaredProperties
                .Select(propertyInfo =>
                {
                    var configPropertyType = typeof(ConfigProperty<>);
                    var propType = propertyInfo.PropertyType;
                    // A property of type `ConfigValue<int>`, for example, becomes a
                    // `ConfigProperty<int>` constructed with its `PropertyInfo`.
                    if (propType.GetTypeInfo().IsGenericType && propType.GetGenericTypeDefinition() == typeof(ConfigValue<>))
                    {
                        var valueType = propType.GenericTypeArguments[0];
                        var genericType = configPropertyType.MakeGenericType(valueType);
                        return (IConfigProperty)Activator.CreateInstance(genericType, propertyInfo);
                    }
                    return null;
                }).Where(configProperty => configProperty != null).ToList();

            _PropToProviderMap = new Dictionary<string, ConfigProvider>();

            var unabridgedKeyBuilder = new StringBuilder();
            var keyBuilder = new StringBuilder();
            var isRoot = true;
            // The sequence is this handler followed by the handlers of the declaring types,
            // reversed so this handler comes last. Each step appends one name, so each handler's
            // key is the prefix ending at its own name. For Outer.Inner with no overrides: Outer
            // gets "\Outer", Inner gets "\Outer\Inner".
            foreach (var handler in new[]{this}.Concat(containerType.DeclaringTypes().Select(ConfigManager.FindHandler)).Reverse())
            {
                var name = handler._NameOverride ?? handler._ContainerType.Name;

                unabridgedKeyBuilder.Append(CHAR_KEY_DELIMITER);
                unabridgedKeyBuilder.Append(name);
                // Keys are only assigned when still null, so an enclosing handler keeps a key it
                // already has.
                if (handler._UnabridgedBaseKey == null)
                    handler._UnabridgedBaseKey = unabridgedKeyBuilder.ToString();

                // `isRoot` is true only for the first handler visited, the outermost one; with
                // `skipRootHandlerName` its name is left out, so its `_BaseKey` becomes the empty
                // string.
                if (!isRoot || !skipRootHandlerName)
                {
                    keyBuilder.Append(CHAR_KEY_DELIMITER);
                    keyBuilder.Append(name);
                }

                if (handler._BaseKey == null)
                    handler._BaseKey = keyBuilder.ToString();

                isRoot = false;
            }
        }


        /// <summary>
        /// May be called again; the provider list is rebuilt, while map entries are overwritten per
        /// property rather than cleared. A property ends up unmapped when it matches no extended
        /// provider and `provider` is null.
        /// </summary>
        public void SetConfigProvider(ConfigProvider provider, Dictionary<Type, ConfigProvider> extendedConfigProviders)
        {
            // Extended providers come first, then the main provider.
            ConfigProviders = new List<ConfigProvider>();
            if (extendedConfigProviders != null)
                ConfigProviders.AddRange(extendedConfigProviders.Values);

            if (provider != null)
                ConfigProviders.Add(provider);

            foreach (var configProperty in _PropertyList)
            {
                var supportedProviders = configProperty.ProviderAttributes;

                // A property with provider attributes goes to an extended provider when one of its
                // attribute types is a key of `extendedConfigProviders`; otherwise it falls back
                // to the main provider.
                if (supportedProviders != null && supportedProviders.Any())
                {
                    if (extendedConfigProviders != null && supportedProviders
                                                               .Intersect(extendedConfigProviders.Keys)
                                                               .Any())
                    {
                        var attributeType = typeof(ADMXSupportedAttribute);
                        var matchingProviders = supportedProviders.Intersect(extendedConfigProviders.Keys); 

                        // When both attributes match, `DCDMRootADMXAttribute` wins over
                        // `ADMXSupportedAttribute`.
                        if (matchingProviders != null && matchingProviders.Contains(typeof(DCDMRootADMXAttribute)))
                            attributeType = typeof(DCDMRootADMXAttribute);
                        else if (matchingProviders != null && matchingProviders.Contains(typeof(ADMXSupportedAttribute)))
                            attributeType = typeof(ADMXSupportedAttribute);

                        // ReSharper disable once PossibleNullReferenceException
                        var extendedProvider = extendedConfigProviders[attributeType];

                        // The map entry must be written before `GetFullKey`, because `GetFullKey`
                        // asks `IgnoreBaseKey`, which reads this map to choose the key shape.
                        _PropToProviderMap[configProperty.Name] = extendedProvider;
                        extendedProvider.AddFullKey(GetFullKey(configProperty), configProperty.IsReadOnly);
                    }
                    else if (provider != null)
                    {
                        _PropToProviderMap[configProperty.Name] = provider;
                        provider.AddFullKey(GetFullKey(configProperty), configProperty.IsReadOnly);
                    }
                }
                else if (provider != null)
                {
                    _PropToProviderMap[configProperty.Name] = provider;
                    provider.AddFullKey(GetFullKey(configProperty), configProperty.IsReadOnly);
                }
            }
        }

        /// <summary>
        /// Wraps the constant default in a delegate and defers to the overload below. Both
        /// caller-name parameters default to the calling member, typically the property getter.
        /// </summary>
        public ConfigValue<T> Get<T>(T defaultValue , [CallerMemberName]string propertyName = null , [CallerMemberName]string callerName = null)
        {
            return Get(() => defaultValue, propertyName, callerName);
        }

        /// <summary>
        /// Looks up the provider and the property by `propertyName` first, then by `callerName`, so
        /// an explicit `propertyName` that is not registered still resolves through the calling
        /// member.
        /// </summary>
        public ConfigValue<T> Get<T>(Func<T> getDefaultValue , [CallerMemberName]string propertyName = null , [CallerMemberName]string callerName = null)
        {
            ConfigProvider provider;
            _PropToProviderMap.TryGetValue(propertyName, out provider);
            if(provider == null)
                _PropToProviderMap.TryGetValue(callerName, out provider);

            IConfigProperty prop;
            PropertyMap.TryGetValue(propertyName, out prop);
            if (prop == null)
                PropertyMap.TryGetValue(callerName, out prop);

            return provider.Get(GetFullKey(prop), getDefaultValue);
        }

        /// <summary>
        /// Resolves provider and property the same way as `Get`; `overrideReadOnly` is passed
        /// through to the provider.
        /// </summary>
        public void Set<T>(ConfigValue<T> value, bool overrideReadOnly = false, [CallerMemberName]string propertyName = null , [CallerMemberName]string callerName = null)
        {
            ConfigProvider provider;
            _PropToProviderMap.TryGetValue(propertyName, out provider);
            if (provider == null)
                _PropToProviderMap.TryGetValue(callerName, out provider);

            IConfigProperty prop;
            PropertyMap.TryGetValue(propertyName, out prop);
            if (prop == null)
                PropertyMap.TryGetValue(callerName, out prop);

            // ReSharper disable once PossibleNullReferenceException
            provider.Set(GetFullKey(prop), value, overrideReadOnly);
        }

        /// <summary>
        /// `Finish` runs in `finally`, so it is called even when the export throws.
        /// </summary>
        public void Export(ConfigExporter configExporter, string version)
        {
            configExporter.Start();
            try
            {
                ExportTree(configExporter, version);
            }
            finally
            {
                configExporter.Finish();
            }
        }

        /// <summary>
        /// The first item must be a `ScopeItem` carrying the version, otherwise
        /// `InvalidFormatException` is thrown. The returned keys are bare property names and
        /// "scope:" plus a scope name.
        /// </summary>
        public ReadOnlyDictionary<string, ImportResult> Import(ConfigImporter configImporter, out string version)
        {
            version = string.Empty;
            var scopeItem = configImporter.Read() as ScopeItem;
            if (scopeItem != null)
            {
                version = scopeItem.Version;
                var results = new Dictionary<string, ImportResult>();
                // Reading starts at the item after the opening scope; `ImportTree` returns at that
                // scope's Ending or at the end of input.
                ImportTree(configImporter.Read(), configImporter, ref results);
                results["scope:" + scopeItem.Name] = ImportResult.ValidScope;
                // Walks the whole handler tree so that scopes never seen during the import are
                // reported, and their required values reset.
                RecordMissingScopeItems(_ContainerType.Name, results);
                return new ReadOnlyDictionary<string, ImportResult>(results);
            }
            throw new InvalidFormatException("ScopeItem was expected for '" + _UnabridgedBaseKey + "' handler");
        }

        /// <summary>
        /// Only the top-level call passes a version; nested handlers enter their scopes with null.
        /// </summary>
        void ExportTree(ConfigExporter configExporter, string version = null)
        {
            var exportableProperties = _PropertyList.Where(p => p.IsExportable);
            var handlers = NestedHandlerList;

            // A handler with nothing exportable and no nested handlers writes no scope at all.
            if (exportableProperties.Any() || handlers.Any())
            {
                var scopeName = _ContainerType.Name;
                configExporter.EnterScope(scopeName, version);
                try
                {
                    exportableProperties.Execute(property =>
                    {
                        ConfigProvider provider;
                        _PropToProviderMap.TryGetValue(property.Name, out provider);
                        // The provider may be null here if the property was never mapped; it is
                        // passed along as found.
                        property.AddExportValue(GetFullKey(property), provider, configExporter);
                    });

                    // Nested scopes are written after this handler's own properties.
                    handlers.Execute(handler => handler.ExportTree(configExporter));
                }
                finally
                {
                    configExporter.ExitScope(scopeName);
                }
            }
        }

        /// <summary>
        /// Consumes items up to and including the Ending that closes the current scope, or until
        /// `Read` returns null. Inner Beginnings recurse, so nested scopes are skipped whole.
        /// Example: after an unknown Begin A, the stream prop, Begin B, End B, End A is consumed
        /// through End A.
        /// </summary>
        void SkipBadScope(ImportItem badItem, ConfigImporter configImporter)
        {
            do
            {
                var scopeItem = badItem as ScopeItem;
                if (scopeItem != null)
                {
                    switch (scopeItem.Occurence)
                    {
                        case ScopeOccurence.Empty:
                            break;

                        case ScopeOccurence.Beginning:
                            // recursively end bad scope.
                            SkipBadScope(configImporter.Read(), configImporter);
                            break;

                        case ScopeOccurence.Ending:
                            return;

                        default:
                            throw new ArgumentOutOfRangeException("Occurence");
                    }
                }

                badItem = configImporter.Read();
            } while (badItem != null);
        }

        /// <summary>
        /// A handler with importable properties whose "scope:" key is absent gets `MissingScope`,
        /// and its required values are set to defaults. It then recurses into nested handlers using
        /// their type names as scope names.
        /// </summary>
        void RecordMissingScopeItems(string name, Dictionary<string, ImportResult> results)
        {
            ImportResult importResult;
            var key = "scope:" + name;

            if (_PropertyList.Any(p => p.IsImportable) && !results.TryGetValue(key, out importResult))
            {
                results[key] = ImportResult.MissingScope;
                RecordMissingScopeValues(results);
            }

            var handlerMap = NestedHandlerMap;
            if (handlerMap != null)
                foreach (var handler in handlerMap)
                    handler.Value.RecordMissingScopeItems(handler.Key, results);
        }

        /// <summary>
        /// Only importable, non-optional properties with no entry yet are recorded as missing and
        /// reset. Keys are bare property names shared with the rest of the import's results.
        /// </summary>
        void RecordMissingValues(Dictionary<string, ImportResult> results)
        {
            // ReSharper disable once PossibleNullReferenceException
            foreach (var prop in PropertyMap.Where(p => p.Value.IsImportable && !p.Value.IsImportOptional))
            {
                ImportResult importResult;
                if (!results.TryGetValue(prop.Key, out importResult))
                {
                    results.Add(prop.Key, ImportResult.MissingValue);
                    prop.Value.SetDefaultValue();
                }
            }
        }

        /// <summary>
        /// Unlike `RecordMissingValues`, this overwrites existing entries, since the whole scope
        /// was absent.
        /// </summary>
        void RecordMissingScopeValues(Dictionary<string, ImportResult> results)
        {
            // ReSharper disable once PossibleNullReferenceException
            foreach (var prop in PropertyMap.Where(p => p.Value.IsImportable && !p.Value.IsImportOptional))
            {
                results[prop.Key] = ImportResult.MissingValue;
                prop.Value.SetDefaultValue();
            }
        }

        /// <summary>
        /// Processes items at this handler's level until its Ending, which returns, or until the
        /// importer runs out of items. A null `results` is replaced with a new dictionary.
        /// </summary>
        void ImportTree(ImportItem importItem, ConfigImporter configImporter, ref Dictionary<string, ImportResult> results)
        {
            if (results == null)
                results = new Dictionary<string, ImportResult>();

            while (importItem != null)
            {
                var scopeItem = importItem as ScopeItem;
                if (scopeItem != null)
                {
                    switch (scopeItem.Occurence)
                    {
                        case ScopeOccurence.Beginning:
                        {
                            ConfigHandler nestedHandler;
                            // The nested handler reads its own scope up to its Ending; the scope
                            // is marked valid only after that returns.
                            if (NestedHandlerMap.TryGetValue(scopeItem.Name, out nestedHandler))
                            {
                                nestedHandler.ImportTree(configImporter.Read(), configImporter, ref results);
                                results["scope:" + scopeItem.Name] = ImportResult.ValidScope; 
                            }
                            else
                            {
                                results["scope:" + scopeItem.Name] = ImportResult.UnrecognizedScope;
                                // The unknown scope's contents are consumed so that reading
                                // resumes after its Ending.
                                SkipBadScope(configImporter.Read(), configImporter);
                            }
                            break;
                        }

                        case ScopeOccurence.Ending:
                            // Before leaving the scope, any required property not seen in it is
                            // recorded as missing and reset to its default.
                            RecordMissingValues(results);
                            return;

                        // An empty scope for a known nested handler leaves all of that handler's
                        // required values missing, so they get defaults.
                        case ScopeOccurence.Empty:
                        {
                            ConfigHandler nestedHandler;
                            if (NestedHandlerMap.TryGetValue(scopeItem.Name, out nestedHandler))
                            {
                                results["scope:" + scopeItem.Name] = ImportResult.EmptyScope;
                                nestedHandler.RecordMissingValues(results);
                            }
                            else
                            {
                                results["scope:" + scopeItem.Name] = ImportResult.UnrecognizedScope;
                            }
                            break;
                        }

                        default:
                            throw new ArgumentOutOfRangeException("Occurence");
                    }
                }
                else
                {
                    var propertyItem = importItem as PropertyItem;
                    if (propertyItem != null)
                    {
                        IConfigProperty prop;
                        if (PropertyMap.TryGetValue(propertyItem.Name, out prop))
                        {
                            // A property known here but not importable is reported and left
                            // unchanged.
                            if (!prop.IsImportable)
                            {
                                results[propertyItem.Name] = ImportResult.NotExportableValue;
                            }
                            else if (propertyItem.IsDefault)
                            {
                                prop.SetDefaultValue();
                                results[propertyItem.Name] = ImportResult.DefaultValue;
                            }
                            else
                            {
                                prop.SetValue(propertyItem.Value);
                                results[propertyItem.Name] = ImportResult.ExplicitValue;
                            }
                        }
                        else
                        {
                            results[propertyItem.Name] = ImportResult.UnrecognizedValue;
                        }
                    }
                    else
                    {
                        // Only `ScopeItem` and `PropertyItem` are valid in the stream.
                        throw new InvalidOperationException("Unexpected '" + importItem.GetType().Name + "' import item");
                    }
                }

                importItem = configImporter.Read();
            }
        }

        /// <summary>
        /// Example: base key "\Outer\Inner" and property "Timeout" give "\Outer\Inner\Timeout";
        /// with an override to "TO" they give "\Outer\Inner\TO"; when the base key is ignored the
        /// result is "\Timeout".
        /// </summary>
        string GetFullKey(IConfigProperty prop)
        {
            string fullKey;
            string lastKeyPart = prop.Name;
            if (!IgnoreBaseKey(prop))
            {
                fullKey = GetFullKeyWithBaseKey(lastKeyPart);
            }
            else
            {
                fullKey = GetFullKeyWithoutBaseKey(lastKeyPart);
            }
            return fullKey;
        }

        string GetFullKeyWithBaseKey(string lastKeyPart)
        {
            string lastPart = lastKeyPart;
            // A failed `TryGetValue` sets `lastPart` to null, which is why the else branch uses
            // `lastKeyPart`.
            if (_NameOverrideMap?.TryGetValue(lastKeyPart, out lastPart) ?? false)
            {
                return string.Join(STRING_KEY_DELIMITER, _BaseKey, lastPart);
            }
            else
            {
                return string.Join(STRING_KEY_DELIMITER, _BaseKey, lastKeyPart);
            }
        }

        string GetFullKeyWithoutBaseKey(string lastKeyPart)
        {
            string lastPart = lastKeyPart;
            if (_NameOverrideMap?.TryGetValue(lastKeyPart, out lastPart) ?? false)
            {
                return STRING_KEY_DELIMITER + lastPart;
            }
            else
            {
                return STRING_KEY_DELIMITER + lastKeyPart;
            }
        }

        /// <summary>
        /// Overrides only change keys computed later; keys already registered with providers by
        /// `SetConfigProvider` keep the names in effect at that time.
        /// </summary>
        public void SetKeyNameForProperty(string propertyName, string keyName)
        {
            if (_NameOverrideMap == null) _NameOverrideMap = new Dictionary<string, string>(); 
            _NameOverrideMap[propertyName] = keyName;
        }

        /// <summary>
        /// Returns true only when the mapped provider is a DCDM ADMX provider and the property
        /// carries `DCDMRootADMXAttribute`. Throws if `SetConfigProvider` has not mapped a provider
        /// for the property.
        /// </summary>
        bool IgnoreBaseKey(IConfigProperty prop)
        {
            ConfigProvider provider;
            _PropToProviderMap.TryGetValue(prop.Name, out provider);
            if (provider == null)
            {
                throw new InvalidOperationException("Config Provider doesn't exist for property " + prop.Name);
            }
            var supportedProviders = prop.ProviderAttributes;
            if (provider.IsDCDMAdmxProvider)
            {
                if (supportedProviders != null && supportedProviders.Contains(typeof(DCDMRootADMXAttribute)))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
