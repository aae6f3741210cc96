/*
 * Reports a driver restore run: when the result was made, each driver's outcome, and the overall
 * reboot flag held by the base class.
 */
namespace Torritix.Obviria.Update
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Name = "DriverRestoreApplyResult")]
    public class DriverRestoreApplyResult : ApplyOperationResult
    {
        //Default Constructor.
        public DriverRestoreApplyResult()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DriverRestoreApplyResult(DateTime createDate, List<DriverInstallResult> updatedDriverList, bool isRebootRequired) : base(isRebootRequired)
        {
            // CreateDate is taken as passed, so its DateTimeKind is whatever the caller used.
            this.CreateDate = createDate;
            // The caller's list is stored by reference, not copied, so later changes to it show in
            // this result. A null list is accepted and serializes as null.
            this.UpdatedDriverList = updatedDriverList;
        }

        #region Properties

        /// <summary>
        /// Create Date
        /// </summary>
        [DataMember(Name = "CreateDate")]
        public DateTime CreateDate { get; protected set; }

        /// <summary>
        /// Update Driver List
        /// </summary>
        [DataMember(Name = "UpdatedDriverList")]
        public List<DriverInstallResult> UpdatedDriverList { get; protected set; }

        #endregion properties
    }
}
