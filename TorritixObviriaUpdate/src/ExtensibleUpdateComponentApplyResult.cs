/*
 * Pairs one update package with its apply result code, keeping the code as a plain integer so any
 * value deserializes even when one side does not know it. Code turns that integer back into
 * ExtensibleApplyResultCode, and ConvertToLegacyResult maps it onto the older ApplyResultCode for
 * consumers of UpdatesApplyResult.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Meant to be the extended version of the UpdateComponentApplyResult,
    /// to support both legacy returns and new extendable options for the list-up of Apply result codes.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ExtensibleUpdateComponentApplyResult")]
    public class ExtensibleUpdateComponentApplyResult
    {
        [DataMemberAttribute(Name = "UpdateComponent")]
        public TorritixUpdatePackageInfo UpdateComponent { get; protected set; }

        /// <summary>
        /// Only this integer crosses the wire; Code is computed from it and is not a data member
        /// itself.
        /// </summary>
        [DataMemberAttribute(Name = "ExtensibleCodeInt")]
        private Int32 ExtensibleCodeInt { get; set; }

        public ExtensibleApplyResultCode Code
        {
            get
            {
                Int32 codeInt = ExtensibleCodeInt;
                // An integer that ExtensibleApplyResultCode does not define reads as UnknownCode
                // rather than as an undefined enum value.
                if (Enum.IsDefined(typeof(ExtensibleApplyResultCode), codeInt))
                {
                    return (ExtensibleApplyResultCode)codeInt;
                }
                return ExtensibleApplyResultCode.UnknownCode;
            }
        }

        public ExtensibleUpdateComponentApplyResult(ExtensibleApplyResultCode extensibleCode, TorritixUpdatePackageInfo updateComponent)
        {
            ExtensibleCodeInt = (Int32)extensibleCode;
            UpdateComponent = updateComponent;
        }

        public UpdateComponentApplyResult ConvertToLegacyResult()
        {
            return new UpdateComponentApplyResult(MapExtensibleCodeToLegacyCode(Code), UpdateComponent);
        }

        private static ApplyResultCode MapExtensibleCodeToLegacyCode(ExtensibleApplyResultCode extensibleCode)
        {
            Int32 legacyCodeInt = (Int32)extensibleCode;
            // A code keeps its numeric value when ApplyResultCode defines the same number. Any
            // other code becomes ExitedWithErrors, and that includes UnknownCode if its number has
            // no legacy match.
            if (Enum.IsDefined(typeof(ApplyResultCode), legacyCodeInt))
            {
                return (ApplyResultCode)legacyCodeInt;
            }
            return ApplyResultCode.ExitedWithErrors;
        }
    }
}
