namespace Torritix.Obviria.Configuration
{
    /// <summary>
    /// Extensions on setting values.
    /// </summary>
    public static class ConfigValueExtension
    {
        /// <summary>
        /// The first item of an array setting, or the default when the array is null or empty.
        /// </summary>
        public static T FirstOrDefault<T>(this ConfigValue<T[]> configValue)
        {
            T[] values = configValue;
            return values != null && values.Length > 0 ? values[0] : default(T);
        }
    }
}
