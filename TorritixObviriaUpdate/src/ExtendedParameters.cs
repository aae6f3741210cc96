/*
 * Names the optional request parameters that are recognized and maps each to the exact runtime
 * type its value must have. The lookups accept a key/value pair only when both match that table.
 * Callers pass the raw Dictionary<String, Object> from a request, and every helper treats a null
 * dictionary as empty instead of throwing. The table uses the default string comparer, so keys are
 * case-sensitive: force is not FORCE.
 */
namespace Torritix.Obviria.Update
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// All acceptable values for the ExtendedParameters property of OperationRequest.
    /// </summary>
    public static class ExtendedParameters
    {
        /// <summary>
        /// Each constant's value equals its name. A new key must also be entered in
        /// _validParameters with its value type, or every check below rejects it. Keys ending in
        /// SECURESTRING are still typed String in that table.
        /// </summary>
        public const String SYSTEM_BIOSPASSWORD = "SYSTEM_BIOSPASSWORD";
        public const String SYSTEM_BIOSPASSWORD_SECURESTRING = "SYSTEM_BIOSPASSWORD_SECURESTRING";
        public const String BIOS_PASSWORD_BLOB = "BIOS_PASSWORD_BLOB";
        public const String BIOS_PASSWORD_BLOB_SECURESTRING = "BIOS_PASSWORD_BLOB_SECURESTRING";
        public const String BIOS_PASSWORD_ENCRYPTION_KEY = "BIOS_PASSWORD_ENCRYPTION_KEY";
        public const String SUSPEND_BITLOCKER = "SUSPEND_BITLOCKER";
        public const String SUPPRESS_NOTIFICATION = "SUPPRESS_NOTIFICATION";
        public const String DEFAULT_SOURCELOCATION = "DEFAULT_SOURCELOCATION";
        public const String IS_SCHEDULED_ACTION = "IS_SCHEDULED_ACTION";
        public const String BASE_DOWNLOAD_LOCATION = "BASE_DOWNLOAD_LOCATION";
        public const String DRIVER_IMAGE_PATH = "DRIVER_IMAGE_PATH";
        public const String APP_COMPONENT_ID = "APP_COMPONENT_ID";
        public const String DRIVER_IMAGE_VERSION = "DRIVER_IMAGE_VERSION";
        public const String FORCE = "FORCE";
        public const String RETRYFAILED = "RETRYFAILED";
        public const String FORCEUPDATE = "FORCEUPDATE";
        public const String PROXY_FALLBACK_TO_DIRECT_CONNECTION = "PROXY_FALLBACK_TO_DIRECT_CONNECTION";
        public const String RING_ENABLED = "RING_ENABLED";
        public const String HONOR_USER_ACTIVITY = "HONOR_USER_ACTIVITY";
        public const String AUTO_RESUME = "AUTO_RESUME";
        public const String RING_VERSION = "RING_VERSION";

        /// <summary>
        /// Dictionary of key/value pairs to identify which extended parameters were passed into the api and their types.
        /// </summary>
        private static Dictionary<String, Type> _validParameters = new Dictionary<string, Type> {
            { SYSTEM_BIOSPASSWORD, typeof(String) },
            { SYSTEM_BIOSPASSWORD_SECURESTRING, typeof(String) },
            { BIOS_PASSWORD_BLOB, typeof(String) },
            { BIOS_PASSWORD_BLOB_SECURESTRING, typeof(String) },
            { BIOS_PASSWORD_ENCRYPTION_KEY, typeof(String) },
            { SUSPEND_BITLOCKER, typeof(Boolean) },
            { SUPPRESS_NOTIFICATION, typeof(Boolean) },
            { DEFAULT_SOURCELOCATION, typeof(Boolean) },
            { IS_SCHEDULED_ACTION, typeof(Boolean) },
            { BASE_DOWNLOAD_LOCATION, typeof(String) },
            { DRIVER_IMAGE_PATH, typeof(String) },
            { DRIVER_IMAGE_VERSION, typeof(String) },
            { APP_COMPONENT_ID, typeof(String) },
            { FORCE, typeof(Boolean) },
            { RETRYFAILED, typeof(Boolean) },
            { FORCEUPDATE, typeof(Boolean) },
            { PROXY_FALLBACK_TO_DIRECT_CONNECTION, typeof(Boolean) },
            { RING_ENABLED, typeof(Boolean) }, // IndexCatalog support RealTime N minus one functionality 
            { HONOR_USER_ACTIVITY, typeof(Boolean) },            
            { AUTO_RESUME, typeof(Boolean) },
            { RING_VERSION , typeof(String) }
        };

        /// <summary>
        /// Determines if a given key and value pair are proper extended parameters 
        /// for the OperationRequest object.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static Boolean IsValidParameter(String key, Object value)
        {
            Type type;
            // Unknown keys fail before the value is looked at. A null key makes TryGetValue throw
            // ArgumentNullException.
            if (!ExtendedParameters._validParameters.TryGetValue(key, out type))
            {
                return false;
            }

            // The type must match exactly, with no conversion or subtype. SUSPEND_BITLOCKER with
            // true passes, but with the string "true" or an int 1 it fails, and a null value
            // always fails.
            return value != null && type.Equals(value.GetType());
        }

        /// <summary>
        /// This method checks if there are extended parameters in the request.
        /// </summary>
        /// <param name="extendedParameters">Dictionary of extended parameters.</param>
        /// <returns></returns>
        public static Boolean CheckExtendedParamsExists(Dictionary<String, Object> extendedParameters)
        {
            // Counts entries without checking them, so a dictionary holding only an unknown key
            // still returns true.
            if (extendedParameters != null && extendedParameters.Count > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// This method returns the passed in extended parameter value only if its allowed and the value of the key is server.
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="extendedParameters">Dictionary of extended parameters.</param>
        /// <returns></returns>
        public static Object GetValidExtendedParameter(String key, Dictionary<String, Object> extendedParameters)
        {
            Object value = null;
            if (extendedParameters != null)
            {
                // An absent key leaves value null, and a present but invalid pair is also turned
                // into null. A null result therefore covers no dictionary, no key, an unknown key
                // and a wrong type alike. Example: { FORCE: "yes" } returns null, while { FORCE:
                // true } returns the boxed true.
                if (extendedParameters.TryGetValue(key, out value))
                {
                    if (!ExtendedParameters.IsValidParameter(key, value))
                    {
                        value = null;
                    }
                }
            }

            // Returns the boxed value, so callers still cast it to the type in the table.
            return value;
        }

        /// <summary>
        /// Returns all valid extended parameters contained in the dictionary for this operating request. 
        /// </summary>
        /// <param name="extendedParameters">Dictionary of extended parameters.</param>
        /// <returns></returns>
        public static IEnumerable<KeyValuePair<String, Object>> EnumerateExtendedParameters(Dictionary<String, Object> extendedParameters)
        {
            // Returns every entry as is, with no check against the table. AsEnumerable hands back
            // the dictionary itself, so later changes to it show through.
            IEnumerable<KeyValuePair<String, Object>> enumExtendedParams = (extendedParameters != null ? extendedParameters.AsEnumerable() : null);
            if (enumExtendedParams == null)
            {
                // A null dictionary becomes an empty list, so callers can foreach without a null
                // test.
                enumExtendedParams = new List<KeyValuePair<String, Object>>();
            }
            return enumExtendedParams;
        }

        /// <summary>
        /// This method checks if the exedid key is passed in the extended params and
        /// if it has the right value type.
        /// CheckIfValidExtendedParamAndValueExists
        /// </summary>
        /// <param name="key"></param>
        /// <param name="extendedParameters"></param>
        /// <returns></returns>
        public static Boolean CheckIfValidExtendedParamAndValueExists(String key, Dictionary<String, Object> extendedParameters)
        {
            Type type = null;
            Object value = null;
            // Gives the same answer as GetValidExtendedParameter(key, extendedParameters) != null.
            // It requires the dictionary and key to be present, the key to be known, and the value
            // to be non-null and of the exact table type.
            if (extendedParameters != null && extendedParameters.TryGetValue(key, out value))
            {
                if (!ExtendedParameters._validParameters.TryGetValue(key, out type))
                {
                    return false;
                }

                // A null value fails here before GetType could be called on it.
                if (type == null || value == null)
                {
                    return false;
                }

                // Example: { RING_VERSION: "2" } returns true, while { RING_VERSION: 2 } returns
                // false.
                return type.Equals(value.GetType());
            }

            // key does not exists
            return false;
        }

    }
}
