/*
 * Aggregate result of applying updates with legacy codes: the per-update results plus the reboot
 * flag inherited from ApplyOperationResult.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    [Serializable]
    [DataContract(Name = "UpdatesApplyResult")]
    public class UpdatesApplyResult : ApplyOperationResult
    {
        [DataMemberAttribute(Name = "UpdateComponentApplyResultList")]
        public List<UpdateComponentApplyResult> UpdateComponentApplyResultList { get; protected set; }

        public UpdatesApplyResult() : base() { }

        /// <summary>
        /// The reboot flag is taken as given and is not derived from the codes in the list.
        /// </summary>
        public UpdatesApplyResult(List<UpdateComponentApplyResult> updateComponentApplyResultList, bool isRebootRequired)
            : base(isRebootRequired)
        {
            UpdateComponentApplyResultList = updateComponentApplyResultList;
        }
    }
}
