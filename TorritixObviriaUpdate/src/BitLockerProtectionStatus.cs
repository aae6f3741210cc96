namespace Torritix.Obviria.Update
{
    /// <summary>
    /// BitLocker protection statuses from the underlying OSSupport framework.
    /// </summary>
    public enum BitLockerProtectionStatus : uint
    {
        /// <summary>
        /// No status error
        /// </summary>
        S_OK = 0x0,

        /// <summary>
        /// BitLocker Volume is locked
        /// </summary>
        FVE_E_LOCKED_VOLUME = 0x80310000,

        /// <summary>
        /// BitLocker needs additional secure key to be inputted(usually PIN)
        /// </summary>
        FVE_E_SECURE_KEY_REQUIRED = 0x80310007,

        /// <summary>
        /// BitLocker is not activated
        /// </summary>
        FVE_E_NOT_ACTIVATED = 0x80310008,
    }
}
