namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Proxy Action
    /// </summary>
    public enum ProxyAction
    {
        /// <summary>
        /// Apply Proxy Client specified
        /// </summary>
        Apply,

        /// <summary>
        /// Reset Proxy - no proxy
        /// </summary>
        Reset,

        /// <summary>
        /// Apply to the error ctrl
        /// </summary>
        Error
    }
}
