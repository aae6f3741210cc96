using System.Reflection;

namespace Torritix.Obviria.FrameworkCore.Reflection
{
    /// <summary>
    /// Reads and writes one static property of type <typeparamref name="TValue"/>.
    /// </summary>
    public abstract class StaticPropertyAccessor<TValue>
    {
        /// <summary>
        /// Initializes the accessor for a static property.
        /// </summary>
        protected StaticPropertyAccessor(PropertyInfo propertyInfo)
        {
            PropertyInfo = propertyInfo;
        }

        /// <summary>
        /// Gets the property.
        /// </summary>
        public PropertyInfo PropertyInfo { get; }

        /// <summary>
        /// Gets whether the property has a setter.
        /// </summary>
        public bool CanWrite => PropertyInfo.CanWrite;

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        public TValue GetValue()
        {
            return (TValue)PropertyInfo.GetValue(null);
        }

        /// <summary>
        /// Sets the value of the property.
        /// </summary>
        protected virtual void SetValue(TValue value)
        {
            PropertyInfo.SetValue(null, value);
        }
    }
}
