/*
 * Pairs one update package with its apply result code for an ISV update run.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Represents one item in a list of results from an ApplyUpdates operation
    /// that installs one or more updates with SWAT Runner.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ISVUpdateComponentApplyResult")]
    public class ISVUpdateComponentApplyResult
    {
        /// <summary>
        /// The code is serialized as the enum itself, without the integer mapping and UnknownCode
        /// fallback that ExtensibleUpdateComponentApplyResult uses.
        /// </summary>
        [DataMemberAttribute(Name = "Code")]
        public ExtensibleApplyResultCode Code { get; protected set; }

        [DataMemberAttribute(Name = "UpdateComponent")]
        public TorritixUpdatePackageInfo UpdateComponent { get; protected set; }

        public ISVUpdateComponentApplyResult(ExtensibleApplyResultCode code, TorritixUpdatePackageInfo updateComponent)
        {
            Code = code;
            UpdateComponent = updateComponent;
        }
    }
}
