namespace Torritix.Obviria.Update
{
    /// <summary>
    /// BitLocker Status as returned from underlying win32 apis.
    /// </summary>
    public enum BitLockerStatus : uint
    {
        /// <summary>
        /// BitLocker Disabled.
        /// </summary>
        Off = 0,

        /// <summary>
        /// BitLocker Enabled.
        /// </summary>
        On,

        /// <summary>
        /// BitLocker status unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// BitLocker not available.
        /// </summary>
        Unavailable
    }
}
