using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Torritix.Obviria.Configuration.Storage;

namespace Torritix.Obviria.Configuration.Provider
{
	/// <summary>
	/// Cache provider that allows writes to keys registered as writable. Each write goes straight
	/// to storage under the mutex and then refreshes the raw cache entry.
	/// </summary>
	public class WriteThroughCacheProvider : CacheProvider
	{
		protected readonly HashSet<string> _writableKeys = new HashSet<string>();

		public WriteThroughCacheProvider(ConfigStorage configStorage) : base(configStorage) { }

		internal override void AddFullKey(string fullKey, bool readOnly)
		{
			lock (_lock)
			{
				base.AddFullKey(fullKey, readOnly);
				if (!readOnly)
					_writableKeys.Add(fullKey);
			}
		}

		public override bool ResetWritableKeys()
		{
			lock (_lock)
			{
				if (_writableKeys.Count == 0)
					return false;

				// Converted values are dropped before storage is changed, so no stale converted
				// value outlives the reset.
				if (_fullyResolvedValueCache != null)
					_fullyResolvedValueCache.Clear();

				// _fullyResolvedValueCache is by definition a subcache, so it definitely doesn't need to be updated with new blank values
				if (_rawValueCache != null)
				{
					foreach (var key in _writableKeys)
					{
						_rawValueCache[key] = ConfigStorage.DEFAULT_VALUE;
					}
				}

				var myMutexAquired = false;
				try
				{
					myMutexAquired = GlobalLock.WaitOne(MUTEX_TIMEOUT);
					// Any failure during removal is swallowed and reported as false. The cache has
					// already been marked DEFAULT for these keys by then.
					ConfigStorage.DoRemoveMultipleValues(_writableKeys.ToArray());
				}
				catch (Exception)
				{
					// There's no real need to bubble this one up
					return false;
				}
				finally
				{
					if (myMutexAquired)
						GlobalLock.ReleaseMutex();
				}
			}
			return true;
		}

		// Since performing a 'Get' reloads the cache it is assumed that after the mutex was acquired a new cache version was read and the key whether already existing or not
		//  would be accounted for automatically
		internal override ConfigValue<T> Get<T>(string fullKey, Func<T> getDefaultValue)
		{
			lock (_lock)
			{
				// The cache is created lazily on the first Get. Later calls keep the existing
				// cache because whenNotExist is true.
				CreateCache(true, nameof(WriteThroughCacheProvider));

				// Just go ahead and call the base class version so we didn't have to repeat all the logic
				return base.Get<T>(fullKey, getDefaultValue);
			}
		}

		internal override void Set<T>(string fullKey, ConfigValue<T> configValue, bool overrideReadOnly = false)
		{
			lock (_lock)
			{
				// With overrideReadOnly set, keys that were registered as read-only can still be
				// written.
				if (!overrideReadOnly && !_writableKeys.Contains(fullKey))
					throw new InvalidOperationException("Set of " + fullKey + " is not permitted because it is read only");

				if (_fullyResolvedValueCache != null)
					_fullyResolvedValueCache.Clear();

				var myMutexAquired = false;
				try
				{
					myMutexAquired = GlobalLock.WaitOne(MUTEX_TIMEOUT);
					ConfigStorage.Set(fullKey, configValue);
					// Need to update or create a new element using fullkey in _rawValueCache even if the underlying subcache hasn't been created. It'll be
					//  updated upon an actual Get
					if(_rawValueCache != null)
						_rawValueCache[fullKey] = ConfigStorage.GetSingleValue(fullKey);
					else
						CreateCache(true, nameof(WriteThroughCacheProvider)); // No actual call to Get is needed here because the requested key may not exist yet
				}
				finally
				{
					if (myMutexAquired)
						GlobalLock.ReleaseMutex();
				}
			}
		}
	}
}
