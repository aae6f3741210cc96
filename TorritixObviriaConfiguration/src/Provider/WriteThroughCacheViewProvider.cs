using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Torritix.Obviria.Configuration.Storage;
using Torritix.Obviria.Configuration.Transform;

namespace Torritix.Obviria.Configuration.Provider
{
	/// <summary>
	/// Write-through provider that can hold pending edits in _dirtyValues. While a writable view
	/// exists, Set only records differences from the cached value. PersistDirtyViewItems writes
	/// them all in one step, and import and export run over the top-level handler.
	/// </summary>
	public sealed class WriteThroughCacheViewProvider : WriteThroughCacheProvider
	{
		private const string _CustomCatalogPathRegistryKey = "\\General\\CustomCatalogPaths";

		private Dictionary<string, IConfigValue> _dirtyValues;
		public override bool SupportsImportExport => true;
		public override bool HasUnsavedChanges => _dirtyValues != null && _dirtyValues.Count > 0;

		public WriteThroughCacheViewProvider(ConfigStorage configStorage) : base(configStorage) { }

		internal override ConfigValue<T> Get<T>(string fullKey, Func<T> getDefaultValue)
		{
			lock (_lock)
			{
				// This is to optimize the number of calls as every read from this provider would call CreateCache
				CreateCache(true, nameof(WriteThroughCacheViewProvider));
				// A pending edit takes precedence over the cached and stored value, so reads
				// inside a writable view see unsaved changes.
				if (_dirtyValues != null && _dirtyValues.TryGetValue(fullKey, out IConfigValue baseValue))
				{
					// As in the base Get, the cast requires the same T that was used when the
					// value was set.
					return (ConfigValue<T>)baseValue;
				}
				return base.Get<T>(fullKey, getDefaultValue);
			}
		}

		internal override void Set<T>(string fullKey, ConfigValue<T> configValue, bool overrideReadOnly)
		{
			lock (_lock)
			{
				if (overrideReadOnly)
				{
					// Override writes skip the view and go straight to storage, even while edits
					// are pending.
					base.Set(fullKey, configValue, overrideReadOnly: true);
					return;
				}

				CreateCache(true, nameof(WriteThroughCacheViewProvider)); // No actual Get is obligatory at this point because we might not need the storage value at all

				if (!_writableKeys.Contains(fullKey))
					throw new InvalidOperationException("Set of " + fullKey + " is not permitted because it is read only");

				if (_dirtyValues == null)
				{
					// If we're not caching changes then just let the 'writethrough' facility do
					// it's job rather than reimplementing all of its functionality
					base.Set(fullKey, configValue, false);
					return;
				}
				// Compare the cached value with the one we're trying to 'set' to see if we're even trying to set a new value. Apply the 'diff' to the _dirtyValues
				var newValue = (T)((IConfigValue)configValue).Value;
				if (_fullyResolvedValueCache != null && _fullyResolvedValueCache.TryGetValue(fullKey, out IConfigValue unchangedValue))
				{
					// A change in default status is recorded as dirty, and setting a default over
					// a cached default is dropped. In both cases the method returns here without
					// comparing values.
					if (CompareByDefaultStatus(fullKey, configValue, unchangedValue))
						return;

					// This will actually call value.Equals() so the type system will try to call all the right comparison operators inside the value class itself
					var unchangedActualValue = (T)unchangedValue.Value;
					// Remove the dirty value if there's no difference because we've already checked IsDefault values above and
					//  in this case the new value would only clear up one of the keys for the provider but not the whole container.
					//  We could of course do that or allow this type of functionality for 'current' and 'community' containers
					//  but it just makes things more complicated and still doesn't solve the problems scenarios like take the following scenario into account:
					// - A user had previously selected 'community' and then removed that selection from the captive portal
					// - A new catalog path is added and the user remembers that it just needs to be 'current' - no matter the community he uses
					// - the user doesn't read the documentation or just forgets that old selections for community don't automatically go away in the captive portal and selects 'current' again believing that it would solve the issue
					// - current setting still doesn't cause any action while community does - until the user chooses 'none' when configuring current and that will in fact remove the data from the registry - preventing this scenario though, it's a rare one
					if (fullKey.Equals(_CustomCatalogPathRegistryKey))
					{
						// Still need to track the change to replace the old value with an empty string or a new value
						//  custom catalog path registry key has to be explicitly committed even if it is being reset to zero value
						_dirtyValues[fullKey] = configValue; // Track this change and leave it for the 'commit' routine to handle
						return;
					}

					if (ConfigUtil.CompareValues(newValue, unchangedActualValue))
					{
						_dirtyValues.Remove(fullKey);
					}
					else
					{
						_dirtyValues[fullKey] = configValue; // Track this change and leave it for the 'commit' routine to handle
					}
				}
				else if (_rawValueCache != null && _rawValueCache.TryGetValue(fullKey, out object rawValue)) // If key already exists in dirtyValues it's a 'Remove' with actual 'Set' still pending
				{
					var converted = false;
					var actualValue = default(T);
					try
					{
						converted = ConfigStorage.ConvertSingleValue(out actualValue, rawValue, fullKey);
					}
					catch (Exception)
					{
						_rawValueCache[fullKey] = ConfigStorage.DEFAULT_VALUE;
					}
					if (converted)
					{
						// If the value were actually defined in the cache then just cache the value and let the 'writethrough' facility commit it to storage
						if (ConfigUtil.CompareValues(newValue, actualValue))
						{
							_dirtyValues.Remove(fullKey);
						}
						else
							_dirtyValues[fullKey] = configValue; // Track this change and leave it for the 'commit' routine to handle
					}
					else
					{
						// In this case we need to check if the default cache value is being set to the default state. Because checking _fullyResolvedValueCache for the IsDefault state
						//  requires having its component values refreshed it's additionally costly anyways.. just put here in case the 'null' value isn't cached in _fullyResolvedValueCache
						//  but would be 'fetched' as a null from _rawValueCache. If the null value is being 'duplicated' we definitely do not want to set it in _dirtyValues as this'll
						//  commit an extra registry write as stuff tht was either not in storage or is already deleted
						if (CompareByDefaultStatus(fullKey, configValue, ConfigValue<T>.Default))
							return;
						_dirtyValues[fullKey] = configValue; // Track this change and leave it for the 'commit' routine to handle
					}
				}
				else
				{
					// With nothing cached for the key there is no baseline to compare against, so
					// the edit is always kept as pending.
					_dirtyValues[fullKey] = configValue; // Track this change and leave it for the 'commit' routine to handle
				}
			}
		}

		// Don't currently have a use case for comparing values and determining default state for a configValue outside of ConfigValue object itself
		//  it is actually a central link responsible for determining its own "default state" so no equivalent expression of this logic is required anywhere else.
		//  Hence no extensions to ConfigValue is added right now even though this logic is related to the state of ConfigValue object
		private bool CompareByDefaultStatus<T>(string fullKey, ConfigValue<T> configValue, IConfigValue cacheValue)
		{
			// Returns true when the default status alone settles the edit and _dirtyValues has
			// already been updated. When either status is unknown, nothing is decided here.
			var configDefaultStatus = ((IConfigValue)configValue).IsDefault;
			var cacheDefaultStatus = cacheValue.IsDefault;
			if (configDefaultStatus.HasValue && cacheDefaultStatus.HasValue)
			{
				if (configDefaultStatus != cacheDefaultStatus)
				{
					// This will overwrite another dirty value set earlier but that's fine because this one may actually contain valid data
					//  that had to be restored for some reason. In other words - if a value is being restored back to 'valid' from 'default'
					//  that previously was only a temporary change we need to just erase the change previously made by setting this into _dirtyValues
					_dirtyValues[fullKey] = configValue; // Track this change and leave it for the 'commit' routine to handle
					return true;
				}
				if (cacheDefaultStatus == true)
				{
					// If we're trying to change the value to the default state and it's already 'unchanged' then
					//  exit without making any of the 'possibly new' state as current cache data is expected to remain unchanged
					_dirtyValues.Remove(fullKey);
					return true;
				}
				// This provides a tiny bit of an optimization when a bool value is being set explicitly while both default
				//  states are known and not default - an unchanged value is dropped here without calling a Get which may be
				//  costly for some storage types such as Registry in some cases
				if (configValue.ValueType.Equals(typeof(bool)) && ConfigUtil.CompareValues(((IConfigValue)configValue).Value, cacheValue.Value))
				{
					_dirtyValues.Remove(fullKey);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false when a view already exists, so existing pending edits are never discarded
		/// by a second call.
		/// </summary>
		internal override bool CreateWritableView()
		{
			lock (_lock)
			{
				if (_dirtyValues != null)
					return false;

				_dirtyValues = new Dictionary<string, IConfigValue>();
				return true;
			}
		}

		internal override void PersistDirtyViewItems()
		{
			lock (_lock)
			{
				// This requires an open writable view. Calling it when _dirtyValues is null throws
				// NullReferenceException.
				var dirtyValuesCount = _dirtyValues.Count;
				if (dirtyValuesCount == 0)
				{
					// With nothing to write the view is closed all the same.
					_dirtyValues = null;
					return;
				}

				// Remove cached value from _rawValueCache - this will allow _fullyResolvedValueCache clear all records and
				//  for _rawValueCache to reread the proper value from regisry and write it to its cache
				DeleteCache(nameof(WriteThroughCacheViewProvider));

				var dirtyValues = new KeyValuePair<string, IConfigValue>[dirtyValuesCount];
				// This is WriteThroughCacheViewProvider so we can assume that key path is not read-only (that is it's controlled by this process via ConfigProvider facility)
				//  so there's no need to check dirtyValues readonly status
				var index = 0;
				foreach (var kvp in _dirtyValues)
				{
					dirtyValues[index] = kvp; // No need to TrackValueChange here
					index++;
				}

				var myMutexAquired = false;
				try
				{
					myMutexAquired = GlobalLock.WaitOne(MUTEX_TIMEOUT);
					ConfigStorage.SetMultipleValues(dirtyValues);
					// The cache is rebuilt from storage while the same mutex is still held, so it
					// matches the values just written.
					CreateCache(false, nameof(WriteThroughCacheViewProvider)); // Now that the change has been made to the storage the cache needs to be updated again
				}
				finally
				{
					if (myMutexAquired)
						GlobalLock.ReleaseMutex();
				}
				// The view is closed after committing. Callers that want to keep editing must call
				// CreateWritableView again.
				_dirtyValues = null; // Since we're not going to rely on import/export to reinitializing this thing
			}
		}

		internal override void DeleteWritableView()
		{
			lock (_lock)
			{
				_dirtyValues = null; // This just makes sure any references to provider objects from the inside of _dirtyValues (if any) can still GC as they should be still live after this has been called
			}
		}

		public override bool Export(ConfigExporter configExporter, string version)
		{
			lock (_lock)
			{
				TopLevelHandler.Export(configExporter, version);
				return true;
			}
		}

		public override bool Import(ConfigImporter configImporter, Action<ReadOnlyDictionary<string, ImportResult>, string> postImportAction)
		{
			lock (_lock)
			{
				// The caller's pending edits are put aside so that the import runs in a fresh,
				// empty view. They are restored only if the import throws.
				var sourceDirtyValues = _dirtyValues;
				DeleteWritableView();
				CreateWritableView();
				// *NOTE* do not populate _fullyResolvedValueCache as import is not expected to continue having effect on WriteThroughCacheProvider top viewport
				//  This is because Import has no requirement to replicate all the values from the source but only to make the applied values be written
				//  all the way to the registry. Therefore the import source and the target (provider that's using this returned WTCVP) are expected to remain
				//  separated once the new viewport is returned

				//  But the Desired State XML spec for the ADMX CR3 does call for having import modifications available for immediate use. The way that's going to work is through the changes on the registry level
				try
				{
					var importResults = TopLevelHandler.Import(configImporter, out string version);
					postImportAction?.Invoke(importResults, version);
				}
				catch (Exception)
				{
					_dirtyValues = sourceDirtyValues;
					throw;
				}
				// The imported values are committed at once. Any edits the caller had pending
				// before the import are not brought back into the new view.
				PersistDirtyViewItems();
				// Create the writable view again since we performed a reset because CreateWritableView should have been called exactly once
				//  at the point this routine is being called. Thus, after this method returns it'll be expected that exactly one call will be 
				//  made to DeleteWritableView when the code chooses to 'DeleteCache' on the returned viewport
				if (sourceDirtyValues != null)
					CreateWritableView();
				return true;
			}
		}

		public override bool ResetWritableKeys()
		{
			lock (_lock)
			{
				if (_writableKeys.Count == 0)
					return false;

				// Pending edits on writable keys are dropped so they cannot write back over the values
				// that were just reset.
				_dirtyValues?.Clear();

				return base.ResetWritableKeys();
			}
		}
	}
}
