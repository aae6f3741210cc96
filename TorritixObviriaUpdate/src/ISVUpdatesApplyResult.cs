/*
 * Aggregate result of applying ISV updates: the per-update results plus the reboot flag inherited
 * from ApplyOperationResult.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Torritix.Obviria.Update
{
    [Serializable]
    [DataContract(Name = "ISVUpdatesApplyResult")]
    public class ISVUpdatesApplyResult : ApplyOperationResult
    {
        [DataMemberAttribute(Name = "UpdateComponentApplyResultList")]
        public List<ISVUpdateComponentApplyResult> UpdateComponentApplyResultList { get; protected set; }

        public ISVUpdatesApplyResult() : base() { }

        /// <summary>
        /// The reboot flag is taken as given and is not derived from the codes in the list.
        /// </summary>
        public ISVUpdatesApplyResult(List<ISVUpdateComponentApplyResult> updateComponentApplyResultList, bool isRebootRequired)
            : base(isRebootRequired)
        {
            UpdateComponentApplyResultList = updateComponentApplyResultList;
        }
    }
}
