using System;
using System.Collections.Generic;

namespace Torritix.Obviria.FrameworkCore.ObjectExtension
{
    /// <summary>
    /// Extension methods on types, sequences and dictionaries.
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// Yields the types that declare the type, the nearest first.
        /// </summary>
        public static IEnumerable<Type> DeclaringTypes(this Type type)
        {
            for (var declaringType = type.DeclaringType; declaringType != null; declaringType = declaringType.DeclaringType)
            {
                yield return declaringType;
            }
        }

        /// <summary>
        /// Runs the action on every item.
        /// </summary>
        public static void Execute<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// Gets the value of the key cast to <typeparamref name="TResult"/>; false when the key is missing.
        /// </summary>
        public static bool TryGetValue<TKey, TValue, TResult>(this IDictionary<TKey, TValue> dictionary, TKey key, out TResult result)
        {
            if (dictionary.TryGetValue(key, out var value))
            {
                result = (TResult)(object)value;
                return true;
            }

            result = default(TResult);
            return false;
        }
    }
}
