/*
 * Base result for apply operations, carrying one serialized reboot flag. The KnownType list lets a
 * WCF contract typed as this class carry any of the four listed subclasses, so a new subclass sent
 * that way must be added to that list.
 */
namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// ApplyOperationResult
    /// </summary>
    [DataContract(Name = "ApplyOperationResult")]
    [Serializable]
    [KnownType(typeof(DriverRestoreApplyResult))]
    [KnownType(typeof(UpdatesApplyResult))]
    [KnownType(typeof(ISVUpdatesApplyResult))]
    [KnownType(typeof(ExtendedUpdatesApplyResult))]
    public class ApplyOperationResult : OperationResult
    {
        //Default Constructor
        public ApplyOperationResult()
            : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isRebootRequired"></param>
        public ApplyOperationResult(bool isRebootRequired) : base()
        {
            // The parameterless constructor leaves this false, so only this overload reports a
            // reboot. The setter is protected, so after construction only subclasses and
            // deserialization change it.
            this.IsRebootRequired = isRebootRequired;
        }

        #region properties

        /// <summary>
        /// IsRebootRequired
        /// </summary>
        [DataMember(Name = "IsRebootRequired")]
        public bool IsRebootRequired { get; protected set; }

        #endregion properties
    }
}
