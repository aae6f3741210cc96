/*
 * Wraps one ExtensibleApplyResultCode value in an immutable struct and turns it into yes/no
 * answers for callers: installed, reboot needed, failed or interrupted. Equals, GetHashCode and
 * the == and != operators all compare only the wrapped value. Explicit conversions move between
 * the struct and the raw code in both directions. A code that none of the lists names, such as
 * WindowsUpdateInProgress, reads as neither installed nor failed.
 */
namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This structure is used for handling enum ApplyResultCode in a proper manner.
    /// Plz. don't return enum of type ApplyResultCode in WCF arguments.
    /// ApplyResultCode is unsigned int. According to the Torritix.Obviria.PackageInfo schema, the 
    /// ApplyResultCode enumeration Id extends int.MaxValue with some exceptions. However, due to 
    /// the schema, we cannot serialize the unsigned ApplyResultCode. Thus we are using this structure.
    /// </summary>
    public struct ApplyResultCodeUnit
    {
        public ApplyResultCodeUnit(ExtensibleApplyResultCode value)
        {
            this._Value = value;
        }

        /// <summary>
        /// Set only by the constructor. A default-constructed unit, from new ApplyResultCodeUnit()
        /// or default, wraps the enum's zero value, whichever member that is.
        /// </summary>
        private readonly ExtensibleApplyResultCode _Value;

        #region overrides

        public override int GetHashCode()
        {
            // Hashes the wrapped value alone, matching Equals, so two units with the same code
            // fall into the same bucket of a dictionary or set.
            return _Value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Any other type compares unequal, including a raw ExtensibleApplyResultCode, so
            // convert it with the explicit operator first.
            if (!(obj is ApplyResultCodeUnit))
            {
                return false;
            }

            ApplyResultCodeUnit unit = (ApplyResultCodeUnit)obj;
            return this._Value == unit._Value;
        }

        #endregion overrides

        #region read-only properties

        public bool IsPackageInstalled
        {
            get
            {
                // The two reboot codes also count as installed, so whenever IsRebootRequired is
                // true this is true as well.
                return ((this._Value == ExtensibleApplyResultCode.Succeeded) ||
                        (this._Value == ExtensibleApplyResultCode.RequiresReboot) ||
                        (this._Value == ExtensibleApplyResultCode.RebootingSystem));
            }
        }

        public bool IsRebootRequired
        {
            get
            {
                return ((this._Value == ExtensibleApplyResultCode.RequiresReboot) ||
                        (this._Value == ExtensibleApplyResultCode.RebootingSystem));
            }
        }

        public bool IsFailed
        {
            get
            {
                // This list and the installed list share no code, so IsPackageInstalled and
                // IsFailed are never both true. NotApplicable and DownloadFailed count as failures
                // here.
                return (this._Value == ExtensibleApplyResultCode.ExitedWithErrors) ||
                       (this._Value == ExtensibleApplyResultCode.Failed) ||
                       (this._Value == ExtensibleApplyResultCode.FileNotFound) ||
                       (this._Value == ExtensibleApplyResultCode.InvalidChecksum) ||
                       (this._Value == ExtensibleApplyResultCode.InvalidDigitalSignature) ||
                       (this._Value == ExtensibleApplyResultCode.InvalidFileSize) ||
                       (this._Value == ExtensibleApplyResultCode.MissingDependency) ||
                       (this._Value == ExtensibleApplyResultCode.NotApplicable) ||
                       (this._Value == ExtensibleApplyResultCode.IncorrectBIOSPassword) ||
                       (this._Value == ExtensibleApplyResultCode.PowerAdapterRequired) ||
                       (this._Value == ExtensibleApplyResultCode.BIOSPasswordRequired)||
                       (this._Value == ExtensibleApplyResultCode.DownloadFailed);
            }
        }

        public bool IsInterruptedByConferenceCall
        {
            get
            {
                return this._Value == ExtensibleApplyResultCode.ConferenceCallInProgress;
            }
        }

        public bool IsInterruptedByUserActivity
        {
            get
            {
                // ConferenceCallInProgress appears both here and in IsInterruptedByConferenceCall,
                // so that property is a subset of this one. WindowsUpdateInProgress sets only this
                // one.
                return this._Value == ExtensibleApplyResultCode.ConferenceCallInProgress ||
                       this._Value == ExtensibleApplyResultCode.WindowsUpdateInProgress;
            }
        }

        #endregion read-only properties

        #region operators

        public static explicit operator ExtensibleApplyResultCode(ApplyResultCodeUnit resultCodeUnit)
        {
            return resultCodeUnit._Value;
        }

        public static explicit operator ApplyResultCodeUnit(ExtensibleApplyResultCode resultCode)
        {
            return new ApplyResultCodeUnit(resultCode);
        }

        public static bool operator ==(ApplyResultCodeUnit left, ApplyResultCodeUnit right)
        {
            // Equals takes object, so each comparison boxes the right operand.
            return left.Equals(right);
        }

        public static bool operator !=(ApplyResultCodeUnit left, ApplyResultCodeUnit right)
        {
            return !left.Equals(right);
        }

        #endregion operators
    }
}
