/*
 * Carries the outcome of applying updates in a form whose per-update codes can grow beyond the
 * legacy set, plus a validation scan result and a string-keyed bag of extra results.
 * UpdateComponentList replaces the list and recomputes the reboot flag from the new codes, while
 * the constructor takes the flag as given. ConvertToLegacyResults maps every item down to the
 * older UpdatesApplyResult, so callers expecting that type keep working. The not-applicable info
 * is a single string stored in the bag under a fixed key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Extension of UpdatesApplyResult for the desire to include extended data 
    /// for future use scenarios. 
    /// </summary>
    [Serializable]
    [DataContract(Name = "ExtendedUpdatesApplyResult")]
    [KnownType(typeof(ExtendedApplicableUpdatesData))]
    public class ExtendedUpdatesApplyResult : ApplyOperationResult
    {
        [DataMemberAttribute(Name = "ValidationScanResult")]
        public ExtendedApplicableUpdatesData ValidationScanResult { get; protected set; }

        /// <summary>
        /// Reads any entry from the extended results by key and returns the stored object, which
        /// the caller must cast.
        /// </summary>
        public bool TryGetExtendedResult(string key, out object result)
        {
            result = null;
            return _ExtendedResults?.TryGetValue(key, out result) == true;
        }

        /// <summary>
        /// Reflects the information for each update that was applied.
        /// </summary>
        /// <example>
        /// If an update has a flag forcing evaluation and it does do, then it will 
        /// be reflected as a "No Action Required" code in the results.
        /// </example>
        [DataMember(Name = "ExtensibleUpdateComponentApplyResultList")]
        public List<ExtensibleUpdateComponentApplyResult> UpdateComponentApplyResultList { get; set; }

        /// <summary>
        /// Updates the component list by a new instance. Reason for this is 
        /// because the result code is not mutable. 
        /// </summary>
        /// <param name="updatedList"></param>
        public void UpdateComponentList(List<ExtensibleUpdateComponentApplyResult> updatedList)
        {
            UpdateComponentApplyResultList = updatedList;
            // The flag is true when at least one item's code, read through ApplyResultCodeUnit,
            // asks for a reboot, and false for an empty list; a null list is stored first and then
            // makes Any throw, so the flag keeps its old value.
            IsRebootRequired = updatedList.Any(item => (new ApplyResultCodeUnit(item.Code)).IsRebootRequired);
        }

        /// <summary>
        /// This is the key under which the not-applicable info string is kept in _ExtendedResults,
        /// and the getter and setter must both use it.
        /// </summary>
        private const string NOTAPPLICABLE_SWBINFO = "NOTAPPLICABLE_SWBINFO";

        /// <summary>
        /// The bag is serialized as its own member so it travels with the result. A deserialized
        /// instance holds whatever the wire carried, because the data contract serializer does not
        /// run field initializers.
        /// </summary>
        [DataMemberAttribute(Name = "ExtendedResults")]
        private Dictionary<string, object> _ExtendedResults = new Dictionary<string, object> { };

        public ExtendedUpdatesApplyResult() : base() { }

        public ExtendedUpdatesApplyResult(List<ExtensibleUpdateComponentApplyResult> extensibleUpdateComponentApplyResultList, ExtendedApplicableUpdatesData validationScanResult, bool isRebootRequired)
            : base(isRebootRequired)
        {
            UpdateComponentApplyResultList = extensibleUpdateComponentApplyResultList;
            ValidationScanResult = validationScanResult;
        }

        /// <summary>
        /// Builds the legacy list item by item in the same order, presized to the input count.
        /// </summary>
        private static List<UpdateComponentApplyResult> ConvertToLegacyResultList(List<ExtensibleUpdateComponentApplyResult> extensibleUpdateComponentApplyResultList)
        {
            List<UpdateComponentApplyResult> legacyResultList = new List<UpdateComponentApplyResult>(extensibleUpdateComponentApplyResultList.Count);
            foreach (var extensibleResult in extensibleUpdateComponentApplyResultList)
            {
                legacyResultList.Add(extensibleResult.ConvertToLegacyResult());
            }
            return legacyResultList;
        }

        /// <summary>
        /// Used as bridge
        /// </summary>
        /// <returns></returns>
        public UpdatesApplyResult ConvertToLegacyResults()
        {
            // The reboot flag is copied as it stands and is not recomputed from the legacy codes.
            return new UpdatesApplyResult(ConvertToLegacyResultList(UpdateComponentApplyResultList), IsRebootRequired);
        }

        public string GetNotApplicableInfoList()
        {
            object infoList = null;
            // The null-conditional lookup gives false instead of throwing when the bag is absent,
            // so a missing bag and a missing key both end in an empty string.
            if (_ExtendedResults?.TryGetValue(NOTAPPLICABLE_SWBINFO, out infoList) == true)
            {
                // The cast throws InvalidCastException if something other than a string was stored
                // under the key.
                return (string)infoList;
            }
            return string.Empty;
        }

        public void SetNotApplicableInfoList(string update)
        {
            // A deserialized result may carry no bag; one is made first. Indexer assignment adds
            // the key or overwrites an earlier value.
            _ExtendedResults = _ExtendedResults ?? new Dictionary<string, object>();
            _ExtendedResults[NOTAPPLICABLE_SWBINFO] = update;
        }
    }
}
