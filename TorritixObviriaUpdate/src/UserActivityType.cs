namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Type of the user activity device is currently in
    /// </summary>
    public enum UserActivityType
    {
        /// <summary>
        /// No known user activity is occurring
        /// </summary>
        None = 0,

        /// <summary>
        /// Currently installing Windows Update(Microsoft Like Windows ServicingStack update)
        /// </summary>
        WindowsUpdate,

        /// <summary>
        /// Currently on an conference call
        /// </summary>
        ConferenceCall
    }
}
