namespace Torritix.Obviria.Interop
{
    /// <summary>
    /// HRESULT values returned by Win32 calls.
    /// </summary>
    public static class HResult
    {
        /// <summary>
        /// The call succeeded.
        /// </summary>
        public const int S_OK = 0;
    }
}
