namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Possible status of user activity
    /// </summary>
    public enum UserActivityStatus
    {
        /// <summary>
        /// Unknown status
        /// </summary>
        Unknown,

        /// <summary>
        /// User activity started(i.e call/update: has started)
        /// </summary>
        Started,

        /// <summary>
        /// User activity stopped
        /// </summary>
        Ended
    }
}
