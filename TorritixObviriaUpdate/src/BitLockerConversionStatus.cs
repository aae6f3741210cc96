namespace Torritix.Obviria.Update
{
    /// <summary>
    /// BitLocker conversion status as returned from win32.
    /// </summary>
    public enum BitLockerConversionStatus : uint
    {
        /// <summary>
        /// BitLocker disabled
        /// </summary>
        FullyDecrypted = 0,

        /// <summary>
        /// BitLocker enabled
        /// </summary>
        FullyEncrypted = 1,

        /// <summary>
        /// BitLocker encrytption in progress.
        /// </summary>
        EncryptionInProgress,

        /// <summary>
        /// BitLocker decryption in progress.
        /// </summary>
        DecryptionInProgress,

        /// <summary>
        /// BitLocker encryption paused
        /// </summary>
        EncryptionPaused,

        /// <summary>
        /// BitLocker decryption paused
        /// </summary>
        DecryptionPaused
    }
}
