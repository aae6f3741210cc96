/*
 * Extends the scan result with a private string-keyed dictionary. Scanning code fills it through
 * the Set and Add methods, and readers query it through the Get and Test methods. Each key holds
 * one value type, fixed by the method that writes it, and every reader casts to that type. The
 * writers index the dictionary directly, so they need an instance from
 * CreateEmptyExtendedApplicableUpdatesData or one deserialized with its dictionary, because the
 * parameterless constructor leaves it null. The readers check for null and fall back to a default.
 * The whole dictionary is a data member, so the results travel with the object over WCF.
 */
namespace Torritix.Obviria.Update
{
    using Torritix.Obviria.FrameworkCore.Serialization;

    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// This class extends class ApplicableUpdatesData with extended results
    /// </summary>
    [DataContract(Name = "ExtendedApplicableUpdatesData")]
    [Serializable]
    [KnownType(typeof(List<string>))]
    [KnownType(typeof(List<ExtendedApplicableUpdatesData.ExtendedAuxiliaryScanCodes>))]
    public class ExtendedApplicableUpdatesData : ApplicableUpdatesData
    {
        /// <summary>
        /// Keys into ExtendedResults, with the type stored under each. SCAN_RETURN_CODE holds a
        /// boxed int and SCAN_AUX_RETURN_FLAGS a boxed uint. The catalog, message and two
        /// package-info keys each hold a List&lt;String&gt;. The BKC, custom catalog and ring keys
        /// hold a bool, and EXTENDED_AUXILIARY_SCAN_CODE holds a
        /// List&lt;ExtendedAuxiliaryScanCodes&gt;. Storing another type under a key makes its
        /// reader's cast throw InvalidCastException.
        /// </summary>
        private const string SCAN_RETURN_CODE = "SCAN_RETURN_CODE";
        private const string SCAN_AUX_RETURN_FLAGS = "SCAN_AUX_RETURN_FLAGS";
        private const string SCAN_INVALID_CATALOG_LIST = "SCAN_INVALID_CATALOG_LIST";
        private const string SCAN_ERROR_MESSAGES = "SCAN_ERROR_MESSAGES";
        private const string SCAN_UPTO_DATE_DELLUPDATEPACKAGEINFO = "SCAN_UPTO_DATE_DELLUPDATEPACKAGEINFO";
        private const string SCAN_FAILED_DELLUPDATEPACKAGEINFO = "SCAN_FAILED_DELLUPDATEPACKAGEINFO";
        private const string SCAN_IS_BKC_COMPLIANT = "SCAN_IS_BKC_COMPLIANT";
        private const string USED_CUSTOM_CATALOG = "USED_CUSTOM_CATALOG";
        /// <summary>
        /// The list values stored under this key and the string-list keys are the reason
        /// List&lt;string&gt; and List&lt;ExtendedAuxiliaryScanCodes&gt; are declared as known
        /// types on the class. Object values in a serialized dictionary must have their runtime
        /// types known to the serializer.
        /// </summary>
        private const string EXTENDED_AUXILIARY_SCAN_CODE = "EXTENDED_AUXILIARY_SCAN_CODE";
        // Changes specific to Real Time N minus one
        private const string RING_ENABLED = "RING_ENABLED";

        /// <summary>
        /// Set the ScanResultCode for the scan result
        /// </summary>
        /// <param name="returnCode">scan result code</param>
        public void SetScanResultCode(ScanReturnCodes returnCode)
        {
            // Overwrites any earlier code and stores it as an int, so GetReturnCode can unbox it.
            // Example: DOWNLOAD_ERROR stores 6, and GetReturnCode later returns DOWNLOAD_ERROR.
            this.ExtendedResults[SCAN_RETURN_CODE] = (int)returnCode;
        }

        /// <summary>
        /// Used internally to determine if scan result happened with a custom catalog
        /// </summary>
        /// <param name="isCutomCatalog">true if the scan used custom catalog, false otherwise</param>
        public void IsCustomCatalogUsed(bool isCutomCatalog)
        {
            // Records the flag. GetCustomCatalogInfo reads it back and reports false when it was
            // never set.
            this.ExtendedResults[USED_CUSTOM_CATALOG] = isCutomCatalog;
        }

        /// <summary>
        /// This method returns if the scan resulted used a custom catalog
        /// </summary>
        /// <returns>true if the scan used custom catalog, false otherwise</returns>
        public bool GetCustomCatalogInfo()
        {
            Object rawValue;
            // A missing dictionary, a missing key and a stored false all give false.
            if (this.ExtendedResults != null && this.ExtendedResults.TryGetValue(USED_CUSTOM_CATALOG, out rawValue) &&
                (bool)rawValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds a flag to scan auxiliary error codes. The flags indicate if there were any problems performing the scan.
        /// </summary>
        /// <param name="flags">error flags, can be ORed</param>
        public void SetScanAuxiliaryFlags(AuxiliaryScanCodes flags)
        {
            // Flags accumulate. With 5 (bits 0 and 2) already stored, adding INDEX_CATALOG_ERROR
            // (2) stores 7. The stored value must be a boxed uint, because unboxing it as uint
            // fails for any other boxed type.
            if (this.ExtendedResults.ContainsKey(SCAN_AUX_RETURN_FLAGS))
            {
                uint flag = (uint)this.ExtendedResults[SCAN_AUX_RETURN_FLAGS];
                flag |= (uint)flags;
                this.ExtendedResults[SCAN_AUX_RETURN_FLAGS] = flag;
            }
            else
            {
                // The first call stores the flags as given, even NO_ERROR (0), which makes the key
                // present with no bits set.
                this.ExtendedResults[SCAN_AUX_RETURN_FLAGS] = (uint)flags;
            }
        }

        /// <summary>
        /// Removed a flag from scan auxiliary error codes.
        /// </summary>
        /// <param name="flags">error flags, can be ORed</param>
        public void ClearScanAuxiliaryFlags(AuxiliaryScanCodes flags)
        {
            // Clearing when no key is stored does nothing, so this never creates the entry.
            if (this.ExtendedResults.ContainsKey(SCAN_AUX_RETURN_FLAGS))
            {
                uint flag = (uint) this.ExtendedResults[SCAN_AUX_RETURN_FLAGS];
                // Removes only the given bits, so 7 cleared with INDEX_CATALOG_ERROR (2) becomes
                // 5. Clearing every bit leaves 0 stored rather than removing the key.
                flag &= ~(uint) flags;
                this.ExtendedResults[SCAN_AUX_RETURN_FLAGS] = flag;
            }
        }

        /// <summary>
        /// If a catalog failed to download or could not be parsed, this method should be used to add the catalog file name
        /// to the extended results
        /// </summary>
        /// <param name="catalogPath">Catalog file name</param>
        public void AddFailedCatalog(string catalogPath)
        {
            List<String> list;            
            // Creates the list on first use and stores it in the dictionary before adding, so
            // later calls append to the same list. Nothing checks for duplicates, so a path added
            // twice appears twice.
            if (this.ExtendedResults.ContainsKey(SCAN_INVALID_CATALOG_LIST))
            {
                list = (List<String>)this.ExtendedResults[SCAN_INVALID_CATALOG_LIST];
            }
            else
            {
                list = new List<string>();
                this.ExtendedResults[SCAN_INVALID_CATALOG_LIST] = list;
            }

            list.Add(catalogPath);
        }

        /// <summary>
        /// Adds a diagnostic message to the scan output the log files.
        /// </summary>
        /// <param name="message">Message</param>
        public void AddDiagnosticMessage(String message)
        {
            List<String> list;
            // Uses the same create-on-first-use step as AddFailedCatalog. Messages keep the order
            // in which they were added.
            if (this.ExtendedResults.ContainsKey(SCAN_ERROR_MESSAGES))
            {
                list = (List<String>)this.ExtendedResults[SCAN_ERROR_MESSAGES];
            }
            else
            {
                list = new List<string>();
                this.ExtendedResults[SCAN_ERROR_MESSAGES] = list;
            }

            list.Add(message);
        }

        /// <summary>
        /// This method return the scan result code if it exists, "OTHER_ERROR" otherwise
        /// </summary>
        /// <returns>the ScanResultCode if it exists, "OTHER_ERROR" otherwise</returns>
        public ScanReturnCodes GetReturnCode()
        {
            // This method is used by UI, so just in case, we don't want an exception to be thrown
            // needlessly.
            Object value = Int32.MaxValue;
            // TryGetValue sets value to null when the key is absent, so a missing code goes
            // straight to OTHER_ERROR.
            if (this.ExtendedResults != null && this.ExtendedResults.TryGetValue(SCAN_RETURN_CODE, out value))
            {
                // Only values that match a declared member come back as themselves. A stored 4
                // returns SYSTEM_NOT_SUPPORTED_BY_AVAILABLE_CATALOG, while a stored 42 falls
                // through to OTHER_ERROR. Callers therefore cannot tell an undefined or absent
                // code from a real OTHER_ERROR.
                if (Enum.IsDefined(typeof(ScanReturnCodes), value))
                {
                    return (ScanReturnCodes)((int)value);
                }
            }

            return ScanReturnCodes.OTHER_ERROR;
        }

        /// <summary>
        /// This methods verifies if any of the flags provided are present (reported).
        /// </summary>
        /// <param name="flags">ORed scan auxiliary error codes</param>
        /// <returns>true if any of the flags are present, false otherwise</returns>
        public bool TestAnyAuxiliaryFlags(AuxiliaryScanCodes flags)
        {
            Object value = null;
            // value stays null on a miss, and the && stops before the cast, so only present keys
            // are unboxed.
            if (this.ExtendedResults != null && this.ExtendedResults.TryGetValue(SCAN_AUX_RETURN_FLAGS, out value))
            {
                uint uiFlags = (uint)flags;
                // True if any requested bit is stored. A stored 5 tested with 6 (bits 1 and 2)
                // gives 5 & 6 = 4, so the result is true. Testing NO_ERROR (0) is always false,
                // and an absent key also gives false.
                return (((uint)value & uiFlags) != 0);
            }

            return false;
        }

        /// <summary>
        /// This method retrieves a list of all flags which are set.
        /// </summary>
        /// <returns> list of flags which aresets, can be empty if no flags are available</returns>
        public List<AuxiliaryScanCodes> GetAllAuxiliaryFlags()
        {
            List<AuxiliaryScanCodes> matchFlags = new List<AuxiliaryScanCodes>();
            Object value = null;
            if (this.ExtendedResults != null && this.ExtendedResults.TryGetValue(SCAN_AUX_RETURN_FLAGS, out value))
            {
                // The same boxed-uint rule applies here as in SetScanAuxiliaryFlags.
                uint rawFlags = (uint) value;

                // A stored 0 returns the empty list at once, the same result as an absent key.
                if (rawFlags == 0)
                {
                    return matchFlags;
                }

                // Enum.GetValues returns the members sorted by value, so the result lists flags
                // from the lowest bit upward. Stored bits that match no member are not reported.
                foreach (Object rawFlag in Enum.GetValues(typeof(AuxiliaryScanCodes)))
                {
                    // Each boxed member is unboxed to its underlying int before it is widened to
                    // uint, because unboxing it straight to uint would throw.
                    uint flag = (uint) ((int)rawFlag);
                    // flag != 0 skips NO_ERROR, which would otherwise match every value. (rawFlags
                    // & flag) == flag requires the member's whole bit to be set. Example: a stored
                    // 5 yields INDEX_CATALOG_FAILED_DOWNLOAD and
                    // INDEX_CATALOG_SYSTEM_NOT_SUPORTED.
                    if (flag != 0 && (rawFlags & flag) == flag)
                    {
                        matchFlags.Add((AuxiliaryScanCodes) rawFlag);
                    }
                }
            }

            return matchFlags;
        }

        /// <summary>
        /// This method returns the list of all catalogs which could not be downloaded/parsed during the scan
        /// </summary>
        /// <returns>List of catalogs failed to download/parse.</returns>
        public List<String> GetFailedCatalogList()
        {
            Object value = null;
            if (this.ExtendedResults != null && this.ExtendedResults.TryGetValue(SCAN_INVALID_CATALOG_LIST, out value))
            {
                // Returns the stored list itself, so a caller that changes it changes the result.
                // When the key is absent, a fresh empty list is returned and not stored, so adding
                // to that list does not affect the result.
                return (List<String>)value;
            }

            return new List<string>();
        }

        /// <summary>
        /// This method returns the list of all diagnostic messages endpoints have provided during the scan should
        /// any problems occurr.
        /// </summary>
        /// <returns>List of diagnostic messages</returns>
        public List<String> GetDiagnosticMessageList()
        {
            Object value = null;
            if (this.ExtendedResults != null && this.ExtendedResults.TryGetValue(SCAN_ERROR_MESSAGES, out value))
            {
                // Behaves like GetFailedCatalogList: it returns the live stored list, or a fresh,
                // unstored empty list.
                return (List<String>)value;
            }

            return new List<string>();
        }

        /// <summary>
        /// Extended results of the scan.
        /// </summary>
        [DataMember(Name = "ExtendedResults")]
        private Dictionary<string, object> ExtendedResults { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExtendedApplicableUpdatesData()
        {
        }

        /// <summary>
        /// creates an empty ExtendedApplicableUpdatesData
        /// </summary>
        /// <returns>new ExtendedApplicableUpdatesData</returns>
        public static ExtendedApplicableUpdatesData CreateEmptyExtendedApplicableUpdatesData()
        {
            // This factory is the only place in the class that creates ExtendedResults, so
            // scanning code should start from it before calling any Set or Add method. PdkUpdates
            // also starts as an empty list instead of null.
            return new ExtendedApplicableUpdatesData()
            {
                PdkUpdates = new List<TorritixUpdatePackageInfo>(),
                ExtendedResults = new Dictionary<string, object>()                
            };
        }

        /// <summary>
        /// sets the Updates List in ExtendedApplicableUpdatesData
        /// </summary>
        /// <param name="pdkUpdates">list of updates available from PDK</param>
        public void SetPdkUpdates(List<TorritixUpdatePackageInfo> pdkUpdates)
        {
            // Replaces the list reference as passed, and null is accepted.
            this.PdkUpdates = pdkUpdates;
        }

        /// <summary>
        /// This method returns the list of Up to date TorritixUpdatePackageInfo list
        /// </summary>
        /// <returns>List of serialized up to date updates.</returns>
        public List<String> GetUpToDateTorritixUpdatePackageInfoList()
        {
            Object value = null;
            if (this.ExtendedResults != null && this.ExtendedResults.TryGetValue(SCAN_UPTO_DATE_DELLUPDATEPACKAGEINFO, out value))
            {
                // Each entry is a JSON string written by the matching Add method, not a package
                // object. The list is live, or empty and unstored, as in GetFailedCatalogList.
                return (List<String>)value;
            }

            return new List<string>();
        }

        /// <summary>
        /// This method returns the list of Failed TorritixUpdatePackageInfo list
        /// </summary>
        /// <returns>List of serialized failed updates.</returns>
        public List<String> GetFailedTorritixUpdatePackageInfoList()
        {
            Object value = null;
            if (this.ExtendedResults != null && this.ExtendedResults.TryGetValue(SCAN_FAILED_DELLUPDATEPACKAGEINFO, out value))
            {
                // Holds the same kind of JSON strings as the up-to-date list, returned the same
                // way.
                return (List<String>)value;
            }

            return new List<string>();
        }

        /// <summary>
        /// This method adds a TorritixUpdatePackageInfo to list
        /// </summary>
        public void AddUpToDateTorritixUpdatePackageInfo(TorritixUpdatePackageInfo update)
        {
            List<String> list;

            // Package infos are stored as JSON strings from Json.SerializeJSON rather than as
            // objects, so this key holds only a List<String>. Readers get strings back and must
            // deserialize them themselves.
            if (this.ExtendedResults.ContainsKey(SCAN_UPTO_DATE_DELLUPDATEPACKAGEINFO))
            {
                list = (List<String>)this.ExtendedResults[SCAN_UPTO_DATE_DELLUPDATEPACKAGEINFO];
            }
            else
            {
                list = new List<string>();
                this.ExtendedResults[SCAN_UPTO_DATE_DELLUPDATEPACKAGEINFO] = list;
            }

            string data = Json.SerializeJSON<TorritixUpdatePackageInfo>(update);
            list.Add(data);
        }

        /// <summary>
        /// This method adds a TorritixUpdatePackageInfo to list
        /// </summary>
        public void AddFailedTorritixUpdatePackageInfo(TorritixUpdatePackageInfo update)
        {
            List<String> list;

            // Mirrors the up-to-date method but writes to the failed key. Nothing checks across
            // the two lists, so a package added to both appears in both.
            if (this.ExtendedResults.ContainsKey(SCAN_FAILED_DELLUPDATEPACKAGEINFO))
            {
                list = (List<String>)this.ExtendedResults[SCAN_FAILED_DELLUPDATEPACKAGEINFO];
            }
            else
            {
                list = new List<string>();
                this.ExtendedResults[SCAN_FAILED_DELLUPDATEPACKAGEINFO] = list;
            }

            string data = Json.SerializeJSON<TorritixUpdatePackageInfo>(update);
            // Entries keep call order, and nothing checks whether the same package was already
            // added.
            list.Add(data);
        }


        /// <summary>
        /// This methods gets the IsBKCCompliant information about the system
        /// </summary>
        /// <returns>true or false</returns>
        public bool GetIsBKCCompliant()
        {
            Object rawValue = null;
            // Uses the same false default as GetCustomCatalogInfo: an absent dictionary, an absent
            // key and a stored false all read as false.
            if (this.ExtendedResults != null && this.ExtendedResults.TryGetValue(SCAN_IS_BKC_COMPLIANT, out rawValue) &&
                (bool)rawValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Set this if the catalog is BKC compliant. This information will be consumed by the product using the API.
        /// </summary>
        /// <param name="isBKCCompliant">true or false</param>
        public void SetIsBKCCompliant(bool isBKCCompliant)
        {
            // The last call wins. The value is stored as a plain bool, so GetIsBKCCompliant's cast
            // succeeds.
            this.ExtendedResults[SCAN_IS_BKC_COMPLIANT] = isBKCCompliant;
        }

        /// <summary>
        /// Set this if any extended error code to be reported
        /// </summary>
        /// <param name="errorCode">extended error code</param>
        public void SetExtendedAuxiliaryErrorCode(ExtendedAuxiliaryScanCodes errorCode)
        {
            List<ExtendedAuxiliaryScanCodes> errorList;

            if (this.ExtendedResults.ContainsKey(EXTENDED_AUXILIARY_SCAN_CODE))
            {
                // The cast relies on this key only ever holding a
                // List<ExtendedAuxiliaryScanCodes>, which is what this method writes.
                errorList = (List<ExtendedAuxiliaryScanCodes>)this.ExtendedResults[EXTENDED_AUXILIARY_SCAN_CODE];
            }
            else
            {
                errorList = new List<ExtendedAuxiliaryScanCodes>();
                this.ExtendedResults[EXTENDED_AUXILIARY_SCAN_CODE] = errorList;
            }

            // Codes are kept unique, so setting ROOT_NODE_MISSING twice leaves one entry, unlike
            // the string lists, which keep duplicates. Order is the order in which codes were
            // first set.
            if (!errorList.Contains(errorCode))
            {
                errorList.Add(errorCode);
            }
        }

        /// <summary>
        /// Get the list of extended error code which are reported
        /// </summary>
        public List<ExtendedAuxiliaryScanCodes> GetExtendedAuxiliaryScanCodes()
        {
            Object rawValue = null;
            if (this.ExtendedResults != null && this.ExtendedResults.TryGetValue(EXTENDED_AUXILIARY_SCAN_CODE, out rawValue))
            {
                // Returns the live stored list, or a new empty list when nothing was set.
                return (List<ExtendedAuxiliaryScanCodes>)rawValue;
            }
            return new List<ExtendedAuxiliaryScanCodes>();
        }

        #region "Support for Ring 1"

        /// <summary>
        /// Used internally to record if the scan used the N minus one index catalog
        /// </summary>
        /// <param name="ringEnabled">true if the scan used the N minus one index catalog, false otherwise</param>
        public void IsNMinusOneIndexCatalogUsed(bool ringEnabled)
        {
            // The key has the same text as ExtendedParameters.RING_ENABLED but lives in this
            // result's own dictionary, so setting one does not set the other.
            this.ExtendedResults[RING_ENABLED] = ringEnabled;
        }

        /// <summary>
        /// This method returns if the scan used the N minus one index catalog
        /// </summary>
        /// <returns>true if the scan used the N minus one index catalog, false otherwise</returns>
        public bool GetNMinusOneIndexCatalogInfo()
        {
            Object rawValue;
            // A missing key reads as false.
            if (this.ExtendedResults != null && this.ExtendedResults.TryGetValue(RING_ENABLED, out rawValue) &&
                (bool)rawValue)
            {
                return true;
            }
            return false;
        }
        #endregion


        /// <summary>
        /// This enum lists the Auxiliary ScanCodes to augment the actual error codes (Primary Error Codes).
        /// This error codes reflect the status of a scan.
        /// </summary>
        [Flags]
        public enum AuxiliaryScanCodes : int
        {
            /// <summary>
            /// No Errors occurred during the scan.
            /// </summary>
            NO_ERROR = 0,

            /// <summary>
            /// Could not Retrieve BaseLocation & Component Path from Index Catalog
            /// </summary>
            INDEX_CATALOG_FAILED_DOWNLOAD = 1 << 0,

            /// <summary>
            /// Index Catalog file could not be parsed
            /// </summary>
            INDEX_CATALOG_ERROR = 1 << 1,

            /// <summary>
            /// System Model Id is not supported by Index Catalog
            /// </summary>
            INDEX_CATALOG_SYSTEM_NOT_SUPORTED = 1 << 2,

            /// <summary>
            /// Could not download default catalog when custom catalog failed to download
            /// or could not get BaseLocation or Component Path from Index Catalog
            /// </summary>
            DEFAULT_SYSTEM_CATALOG_DOWNLOAD_FAILED = 1 << 3,

            /// <summary>
            /// Catalog file could not be parsed
            /// </summary>
            DEFAULT_SYSTEM_CATALOG_ERROR = 1 << 4,

            /// <summary>
            /// Custom catalog could not be downloaded
            /// </summary>
            CUSTOM_CATALOG_DOWNLOAD_FAILED = 1 << 5,

            /// <summary>
            /// Custom catalog file could not be parsed
            /// </summary>
            CUSTOM_CATALOG_ERROR = 1 << 6,

            /// <summary>
            /// System Model Id is not supported by Custom Catalog
            /// </summary>
            CUSTOM_CATALOG_SYSTEM_NOT_SUPPORTED = 1 << 7,

            /// <summary>
            /// Internal System Components ( i.e. from Torritix SMBios or Unified Server )
            /// </summary>
            INVENTORY_COMPONENT_UNAVAILABLE = 1 << 8,

            /// <summary>
            /// Inventory file containing external components, XXXX.CAB
            /// </summary>
            INVENTORY_FILE_UNAVAILABLE = 1 << 9,

            /// <summary>
            /// Members from here on have no doc comments, but each still owns one bit. Combining
            /// them with | and testing them through the methods above works the same as for the
            /// documented members.
            /// </summary>
            NETWORK_ERROR = 1 << 10,

            SYSTEM_SECURITY_ERROR = 1 << 11,

            INVALID_BASE_LOCATION = 1 << 12,

            RESULTS_FROM_CACHE = 1 << 13,

            PRECEDENCE_DOWNLOAD_FALIURE = 1 << 14,

            PRECEDENCE_EXTRACT_ERROR = 1 << 15,

            SYSTEM_COMPONENTS_NOTFOUND = 1 << 16,

            SYSTEMCONFIG_COMPONENTS_NOTFOUND = 1 << 17,

            LOCKED_COMPONENTS_REMOVED = 1 << 18,

            NONISV_COMPONENTS_REMOVED = 1 << 19,

            BLOCKLIST_COMPONENTS_REMOVED = 1 << 20,

            DELAYED_COMPONENTS_REMOVED = 1 << 21,

            MISSING_DEPENDENCIES_REMOVED = 1 << 22,

            NO_SYSTEM_UPDATES_FOUND = 1 << 23,

            NO_INVENTORIED_UPDATES_FOUND = 1 << 24,

            /// <summary>
            /// Bit 25 is the highest used, so every combination stays positive as an int and
            /// converts to uint unchanged.
            /// </summary>
            CATALOG_NOT_SUPPORTED_FIPSMODE = 1 << 25
        }

        /// <summary>
        /// This enum lists the ScanCodes mainly used to report the scan status. Note that if
        /// additional error codes are available, a few of the main ErrorCodes will be complemented
        /// with from the AuxiliaryScanCodes.
        /// </summary>        
        public enum ScanReturnCodes : int
        {
            /// <summary>
            /// The system can be updated with the latest Torritix updates through PDK.
            /// </summary>
            VALID_RESULT = 0,

            /// <summary>
            /// There was no SystemId was provided, unable to connect to a catalog.
            /// </summary>
            NO_SYSTEM_ID = 1,

            /// <summary>
            /// Could not find a default Catalog on catalog peer site
            /// </summary>
            NO_AVAILABLE_CATALOG = 2,

            /// <summary>
            /// Could not find a Default Catalog for the System Id.
            /// </summary>
            SYSTEM_NOT_SUPPORTED_BY_ANY_CATALOG = 3,

            /// <summary>
            /// System Model ID was not supported by the Catalog provided.
            /// </summary>
            SYSTEM_NOT_SUPPORTED_BY_AVAILABLE_CATALOG = 4,

            /// <summary>
            /// Failed to collect the inventory data of the target machine.
            /// </summary>
            INVENTORY_COLLECTION_FAILED = 5,

            /// <summary>
            /// An Error Occurred while connecting/downloading catalogs from peer site.
            /// </summary>
            DOWNLOAD_ERROR = 6,

            /// <summary>
            /// All Results were removed by filtering the catalog using filters
            /// </summary>
            ALL_RESULTS_REMOVED_BY_FILTERING = 7,

            /// <summary>
            /// Invetoried Results found but were removed by filtering catalog using filters
            /// </summary>
            ALL_INVENTORIED_RESULTS_REMOVED_BY_FILTERING = 8,

            /// <summary>
            /// Inventory XML provided is invalid
            /// </summary>
            INVALID_INVENTORY_XML = 9,

            /// <summary>
            /// User Activity is in progress
            /// </summary>
            USER_ACTIVITY_IS_IN_PROGRESS = 10,

            /// <summary>
            /// Any other error encountered during the run time of DUP_Operations.
            /// </summary>
            OTHER_ERROR = Int32.MaxValue
        }

        /// <summary>
        /// Additional error codes for information purposes. These will be printed out in the log and 
        /// no othe actions are taken.
        /// </summary>
        public enum ExtendedAuxiliaryScanCodes : int
        {
            /// <summary>
            /// The root node for the inventory XML is missing.
            /// </summary>
            ROOT_NODE_MISSING = 0,

            /// <summary>
            /// The inventory XML data has an invalid or incorrect (for schema) root node.
            /// </summary>
            INVENTORY_XML_MISSING_OR_INCORRECT_ROOT_NODE = 1,

            /// <summary>
            /// The inventory XML data could not be parsed.
            /// </summary>
            INVENTORY_XML_DATA_IS_INVALID_OR_CORRUPT = 2,

            /// <summary>
            /// The system node which contains information about the system firmware version and system ID is missing.
            /// </summary>
            INVENTORY_XML_MISSING_SYSTEM_NODE = 3,

            /// <summary>
            /// The system node which contains information about the system firmware version and system ID is corrupt.
            /// </summary>
            INVENTORY_XML_MISSING_OR_CORRUPT_SYSTEM_INFO_DATA = 4,

            /// <summary>
            /// The node holding information about the operating system is missing or corrupt.
            /// </summary>
            INVENTORY_XML_MISSING_OPERATINGSYSTEM_NODE = 5,

            /// <summary>
            /// The node holding information about the operating system is corrupt.
            /// </summary>
            INVENTORY_XML_MISSING_OR_CORRUPT_OS_DATA = 6,

            /// <summary>
            /// The inventory XML has no device nodes.
            /// </summary>
            INVENTORY_XML_MISSING_DEVICE_NODES = 7,

            /// <summary>
            /// A device node (i.e. PCI device, etc.) is corrupt.
            /// </summary>
            INVENTORY_XML_MISSING_OR_CORRUPT_SYSTEM_DEVICE_DATA = 8,

            /// <summary>
            /// If inventory data is found invalid during scan
            /// </summary>
            INVALID_INVENTORY_DATA_FOUND_EXCEPTION = 9,

            /// <summary>
            /// Any other error encountered during the run time of DUP_Operations.
            /// </summary>
            OTHER_ERROR = Int32.MaxValue
        }
    }
}
