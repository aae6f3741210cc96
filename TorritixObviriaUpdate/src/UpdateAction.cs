namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Wrapper for UpdateAction qap parameter setting
    /// </summary>
    public enum UpdateAction
    {
        /// <summary>
        /// RunImmediate in the service
        /// </summary>
        Default,

        /// <summary>
        /// Do Not RunImmediate. Different from Default
        /// </summary>
        Custom
    }
}
