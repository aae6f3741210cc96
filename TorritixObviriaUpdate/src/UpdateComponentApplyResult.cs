/*
 * Pairs one update package with its legacy apply result code.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Represents one item in a list of results from an ApplyUpdates operation.
    /// </summary>
    [Serializable]
    [DataContract(Name = "UpdateComponentApplyResult")]
    public class UpdateComponentApplyResult
    {
        [DataMemberAttribute(Name = "Code")]
        public ApplyResultCode Code { get; protected set; }

        [DataMemberAttribute(Name = "UpdateComponent")]
        public TorritixUpdatePackageInfo UpdateComponent { get; protected set; }

        public UpdateComponentApplyResult(ApplyResultCode code, TorritixUpdatePackageInfo updateComponent)
        {
            Code = code;
            UpdateComponent = updateComponent;
        }
    }
}
