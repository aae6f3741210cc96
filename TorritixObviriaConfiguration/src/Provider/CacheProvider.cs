using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using Torritix.Obviria.Configuration.Storage;
using Torritix.Obviria.Configuration.Transform;

namespace Torritix.Obviria.Configuration.Provider
{
	/// <summary>
	/// Read-only provider that serves values from an in-process cache loaded from a single
	/// ConfigStorage. Loads and refreshes from storage are serialized across processes by a named
	/// machine-wide mutex.
	/// </summary>
	public class CacheProvider : ConfigProvider
	{
		protected const int MUTEX_TIMEOUT = 30000;
		protected string _cacheOwner;
		/// <summary>
		/// Holds the raw storage values keyed by full key. A key that failed conversion is
		/// overwritten with the DEFAULT marker string.
		/// </summary>
		protected Dictionary<string, object> _rawValueCache; // This is declared as a dictionary rather than array to make iteration of the class a lot simpler
		/// <summary>
		/// Holds converted values per key, filled lazily by Get. Writers clear it, because an entry
		/// there is returned without being checked against the raw value again.
		/// </summary>
		protected Dictionary<string, IConfigValue> _fullyResolvedValueCache; // Fully resolved means _rawValueCache has been converted to the proper type. Nulls are allowed there
		protected bool _bypassCache;
		protected ConfigHandler TopLevelHandler { get; private set; }
		protected Mutex GlobalLock { get; private set; }

		public override bool IsAdmxProvider
		{
			get
			{
				if (ConfigStorage.GetStoragePath().IndexOf("SOFTWARE\\Policies\\Torritix", StringComparison.OrdinalIgnoreCase) >= 0)
					return true;
				else
					return false;
			}
		}

		public override bool IsDCDMAdmxProvider
		{
			get
			{
				if (ConfigStorage.GetStoragePath().IndexOf("SOFTWARE\\Policies\\Torritix\\ClientDeviceManager", StringComparison.OrdinalIgnoreCase) >= 0)
					return true;
				else
					return false;
			}
		}

		protected readonly HashSet<string> _allKeys = new HashSet<string>();
		private readonly List<ConfigHandler> _handlersForProvider = new List<ConfigHandler>();
		protected static readonly object _lock = new object();

		public CacheProvider(params ConfigStorage[] configStorageArray) : base(configStorageArray)
		{
			// Exactly one storage is accepted, because the cache keys map directly onto a single
			// ConfigStorage.
			if (ConfigStorageArray.Length > 1)
				throw new ArgumentException("Multiple ConfigStorage providers are not accepted for this constructor");
			if (ConfigStorageArray.Length == 0)
				throw new ArgumentException("Exactly one ConfigStorage providers must be passed to this constructor");
			ConfigStorage = configStorageArray[0];
		}

		internal override void OnConfigure(Type containerType, Type attribute)
		{
			lock (_lock)
			{
				// The idea is that there will be at least two processes per machine (to host this library in the real world and one more to run tests)
				// We need to use a machine wide named mutex to allow cross-process access to the cached values and submitting
				// a 'store' request requires the same mutex lock for the duration of the store

				// Make sure to call ReleaseLock when there's no reason to hold it anymore

				// Unfortunately, create is no safe with respect to acquiring the lock so we'll need to go around and do that after SetAccessControl for the same thread
				var mutexSecurity = new MutexSecurity();
				// Authenticated users get Modify and Synchronize on the Global mutex, so processes
				// running under other accounts can wait on and release it.
				var identity = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
				var mutexAccessRule = new MutexAccessRule(identity, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow);
				mutexSecurity.AddAccessRule(mutexAccessRule);
				// Each process will create a specific mutex per configprovider (currently identified by root conatiner class) for all 'access' management in this code. A process
				//  is capable of having multiple configproviders but realistically they would be designed for different containers and can therefore get by with different mutexes
				GlobalLock = new Mutex(false, "Global\\ConfigProvider" + containerType.FullName, out _, mutexSecurity);
				var myMutexAquired = false;
				try
				{
					// A zero-timeout probe that is released at once. Any AbandonedMutexException
					// left by a crashed owner is absorbed here, so it does not surface in later
					// waits.
					myMutexAquired = GlobalLock.WaitOne(0); // Will promptly return even if lock is aquired by another process
				}
				catch (AbandonedMutexException)
				{
					// That's fine as we are going to release the lock after checking the value anyway
				}
				finally
				{
					if (myMutexAquired)
						GlobalLock.ReleaseMutex();
				}
				InitHandlers(containerType, attribute);
				TopLevelHandler = ConfigManager.FindHandler(containerType);
			}
		}

		private void InitHandlers(Type containerType, Type attribute)
		{
			// Collects every static ConfigHandler field declared on the container and its public
			// nested types, so that Dispose can detach them all from this provider.
			foreach (var fieldInfo in containerType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where((f) => { return f.FieldType.Equals(typeof(ConfigHandler)); }))
			{
				var configHandler = fieldInfo.GetValue(null) as ConfigHandler;
				_handlersForProvider.Add(configHandler);
			}

			// Iterate over contained (static public) types
			foreach (var nestedType in containerType.GetNestedTypes(BindingFlags.Static | BindingFlags.Public))
				InitHandlers(nestedType, attribute);
		}

		internal override void AddFullKey(string fullKey, bool readOnly)
		{
			lock (_lock)
			{
				_allKeys.Add(fullKey);
			}
		}

		internal override ConfigValue<T> Get<T>(string fullKey, Func<T> getDefaultValue)
		{
			lock (_lock)
			{
				// Inside PerformWithSnapshot, reads go straight to storage so they reflect the
				// state under the held mutex instead of a possibly stale cache.
				if (_bypassCache)
					return DirectFromStorage(fullKey, getDefaultValue);

				// If _fullyResolvedValueCache is not null - return back its representation for the given fullKey. Null elements are permitted there
				if (_fullyResolvedValueCache != null && _fullyResolvedValueCache.TryGetValue(fullKey, out IConfigValue baseValue))
				{
					// The cast assumes every caller reads a given key with the same T. A different
					// T for the same key throws InvalidCastException.
					return (ConfigValue<T>)baseValue;
				}
				// We can get here in the following cases
				// - _fullyResolvedValueCache is not null but there is no such element in it - that shouldn't be the case but it's handled by the next chained if statement anyway
				// - _fullyResolvedValueCache is null
				// - fullKey is not found in _fullyResolvedValueCache - this can be a newly added key e.g. by WriteThroughCacheViewProvider
				// If _rawValueCache is not null - return back its representation for the given fullKey. Nulls allowed
				if (_rawValueCache != null && GetConvertedCacheValue(fullKey, out ConfigValue<T> value, getDefaultValue))
				{
					if (_fullyResolvedValueCache != null) // This is here to convert values that were added to _rawValueCache after _fullyResolvedValueCache was created
						_fullyResolvedValueCache[fullKey] = value;
					return value;
				}
				// We get here when there's no record of this value (_rawValueCache is not loaded or does not contain such value)
				return GetCacheMissedValue(fullKey, getDefaultValue);
			}
		}

		/// <summary>
		/// Loads every registered key from storage in one batch while holding the mutex. When
		/// whenNotExist is true, an existing cache is kept and false is returned. The owner name
		/// recorded here is what DeleteCache checks.
		/// </summary>
		internal override bool CreateCache(bool whenNotExist, [CallerMemberName]string owner = null)
		{
			lock (_lock)
			{
				var mutexOwnerAquired = false;
				try
				{
					if (!whenNotExist || _rawValueCache == null)
					{
						// The load runs even if the wait times out after 30 s. The mutex is only
						// released when it was actually acquired.
						mutexOwnerAquired = GlobalLock.WaitOne(MUTEX_TIMEOUT);
						_cacheOwner = owner;

						_rawValueCache = new Dictionary<string, object>();
						_fullyResolvedValueCache = new Dictionary<string, IConfigValue>(); // This one is only updated upon reads but not upon writes. If it was suddenly needed (e.g. for export) 'Gets' will be performed on the container
						var keys = _allKeys.ToArray();
						var values = ConfigStorage.GetMultipleValues(keys);
						var length = values.Length;
						for (var i = 0; i < length; i++)
							_rawValueCache[keys[i]] = values[i];
						return true;
					}
					return false;
				}
				finally
				{
					if (mutexOwnerAquired)
						GlobalLock.ReleaseMutex();
				}
			}
		}

		internal override bool DeleteCache([CallerMemberName]string requester = null)
		{
			lock (_lock)
			{
				// Only the member that last created the cache can drop it. If no cache has ever
				// been created, _cacheOwner is null and nothing is dropped.
				if (String.Equals(_cacheOwner, requester))
				{
					_rawValueCache = null;
					_fullyResolvedValueCache = null;
					return true;
				}
				return false;
			}
		}

		// This function is only expected to return false if there's an inernal error or _rawValueCache is not in fact cached (not null) in which case this result is ignored anyway
		private bool GetConvertedCacheValue<T>(string fullKey, out ConfigValue<T> baseValue, Func<T> getDefaultValue)
		{
			if (_rawValueCache != null && _rawValueCache.TryGetValue(fullKey, out object stringValue))
			{
				var converted = false;
				var actualValue = default(T);
				try
				{
					converted = ConfigStorage.ConvertSingleValue(out actualValue, stringValue, fullKey);
				}
				catch (Exception)
				{
					// A raw value that throws during conversion is replaced by the marker, so
					// later reads of this key see the marker string instead of the original value.
					_rawValueCache[fullKey] = ConfigStorage.DEFAULT_VALUE;
				}
				if (converted)
					baseValue = new ConfigValue<T>(actualValue, null);
				else
				{
					// A raw value that cannot be converted is reported as the caller's default,
					// with the default flag set.
					baseValue = new ConfigValue<T>(getDefaultValue(), true);
				}
				return true;
			}
			baseValue = ConfigValue<T>.Default;
			return false;
		}

		/// <summary>
		/// Fetches a single key that is not in the cache, under the mutex. The fetched value is
		/// stored into both caches when they exist, so the next Get is a cache hit.
		/// </summary>
		private ConfigValue<T> GetCacheMissedValue<T>(string fullKey, Func<T> getDefaultValue)
		{
			// Right now there's no concept of 'no value present' yet - so it's assumed that keys will not go away from storage for the duration of this Provider instance's lifespan
			//  In fact we don't even check if this is the case now unless the key was perviously accessed by a Get

			var myMutexAquired = false;
			try
			{
				// Acquire a mutex and return back the value circumventing the cache in this special case. It's the logically consistent solution -
				//  if the key is not present in the cache it may be accessible in storage but may not be - so in theory it should not even be present in
				//  the cache. If it did manifest storage that means that it probably was stored in the cache by another provider instance. That means that
				//  it really should be present in the cache and the store should be performed as appropriate and the cache refreshed as well. But there's
				//  no real need to go around and check other keys stored anywhere as there's no current strategy to deal with removed keys and no intent to
				//  re-create the entire cache every time a key isn't found
				myMutexAquired = GlobalLock.WaitOne(MUTEX_TIMEOUT);

				var refreshedValue = ConfigStorage.GetSingleValue(fullKey);
				if (_rawValueCache != null)
					_rawValueCache[fullKey] = refreshedValue;

				ConfigValue<T> result;
				var converted = false;
				var actualValue = default(T);
				try
				{
					converted = ConfigStorage.ConvertSingleValue(out actualValue, refreshedValue, fullKey);
				}
				catch (Exception)
				{
					if (_rawValueCache != null)
						_rawValueCache[fullKey] = ConfigStorage.DEFAULT_VALUE;
				}
				if (converted)
					result = new ConfigValue<T>(actualValue, false);
				else
					result = new ConfigValue<T>(getDefaultValue(), true);

				if (_fullyResolvedValueCache != null) // This is here to convert values that were added to _rawValueCache after _fullyResolvedValueCache was created
					_fullyResolvedValueCache[fullKey] = result;

				return result;
			}
			finally
			{
				if (myMutexAquired)
					GlobalLock.ReleaseMutex();
			}
		}

		/// <summary>
		/// Returns whether the value could be converted to T. The cached raw value is used when
		/// present, otherwise the value is read from storage without filling the cache.
		/// </summary>
		internal override bool GetExportValue<T>(string fullKey, out T value)
		{
			lock (_lock)
			{
				// First check if there's a value available in cache - then verify if it's convertible to the type requested
				if (_rawValueCache != null && _rawValueCache.TryGetValue(fullKey, out object stringValue))
				{
					var converted = false;
					try
					{
						converted = ConfigStorage.ConvertSingleValue(out value, stringValue, fullKey);
					}
					catch (Exception)
					{
						value = default(T);
						_rawValueCache[fullKey] = ConfigStorage.DEFAULT_VALUE;
					}
					return converted;
				}

				// If there's no value available in cache (perhaps because it hasn't been created yet) then we might need to
				//  check the value in storage and return it directly. There's no benefit to do that yet as _rawValueCache is
				//  only populated from the same storage calling TryGetValue... maybe some day we can cache the negative state of the key
				//  and not fetch it repeatedly from storage
				return ConfigStorage.TryGetValue(fullKey, out value);
			}
		}

		private ConfigValue<T> DirectFromStorage<T>(string fullKey, Func<T> getDefaultValue)
		{
			if (ConfigStorage.TryGetValue(fullKey, out T value))
			{
				return new ConfigValue<T>(value, false);
			}
			else
			{
				return new ConfigValue<T>(getDefaultValue(), true);
			}
		}

		internal override void Set<T>(string fullKey, ConfigValue<T> configValue, bool overrideReadOnly = false)
		{
			throw new InvalidOperationException("Set of " + fullKey + " is not permitted for a read only cache provider");
		}

		// Caller is responsible for calling it under the context of 'using (new ConfigProvider.ContextScope(provider)) { // Context }'
		//  where provider may or may not be a CacheProvider. This is essentialyl a transaction placeholder that ensures export
		//  values are going to be in sync with cache
		internal override void PerformWithSnapshot(Action action)
		{
			// _bypassCache is a fil-safe to make sure Export etc... still get the latest values from storage in case cache is in place already
			lock (_lock)
			{
				var myMutexAquired = false;
				try
				{
					myMutexAquired = GlobalLock.WaitOne(MUTEX_TIMEOUT);
					_bypassCache = true;
					action();
				}
				finally
				{
					// _bypassCache is reset even after a wait timeout; the mutex is only released
					// when it was acquired.
					_bypassCache = false;
					if (myMutexAquired)
						GlobalLock.ReleaseMutex();
				}
			}
		}

		public override void Dispose()
		{
			lock (_lock)
			{
				base.Dispose();
				_cacheOwner = null;
				_rawValueCache = null;
				_fullyResolvedValueCache = null;
				_allKeys?.Clear();
				// Detaches every handler found by InitHandlers, so they no longer hold or use this
				// disposed provider.
				foreach (var configHandler in _handlersForProvider)
					configHandler.SetConfigProvider(null, null); // Some handlers will not be disposed of here
				_handlersForProvider.Clear();
				TopLevelHandler = null;

				GlobalLock?.Dispose();
				GlobalLock = null;
			}
		}

		// This is here to ensure releasing Mutex in the event Dispose was not called correctly.
		//  If that were to happen though there's probably a bug somewhere in acquiring/releasing it anyway
		//  so the worst that could happen is the unreleased mutex would remain abandoned and block all other processes
		//  trying to use it until the process owning it exited. Releasing unreleased mutex when the process exits results
		//  in AbandonedMutexException, which may or may not be possible to catch anywhere
		~CacheProvider()
		{
			// The finalizer calls the full Dispose, which takes _lock and touches managed handler
			// objects from the finalizer thread.
			Dispose();
		}
	}
}
