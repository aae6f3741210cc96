/*
 * Compares two settings values, as ConfigValue does when it decides whether a value equals its
 * default.
 */
using System;

namespace Torritix.Obviria.Configuration
{
    internal static class ConfigUtil
    {
        /// <summary>
        /// Two nulls are equal, but one null is not. Runtime types must match exactly, so a boxed
        /// int 1 and a boxed long 1 are unequal. IComparable values are equal when CompareTo
        /// returns zero. Arrays do not implement IComparable, so they are compared by length and
        /// then element by element, recursively. Everything else falls back to Equals.
        /// </summary>
        internal static bool CompareValues(object first, object second)
        {
            if (first is null && second is null)
            {
                return true;
            }
            if (first is null || second is null)
            {
                return false;
            }
            var firstType = first.GetType();
            var secondType = second.GetType();

            if (!firstType.Equals(secondType))
            {
                return false;
            }

            if (first is IComparable)
            {
                return ((IComparable)first).CompareTo(second) == 0;
            }
            else
            {
                if (firstType.IsArray)
                {
                    var firstArray = (Array)first;
                    var secondArray = (Array)second;

                    var length = firstArray.Length;
                    if (secondArray.Length != length)
                    {
                        return false;
                    }
                    else
                    {
                        for (var i = 0; i < length; i++)
                        {
                            var firstElement = firstArray.GetValue(i);
                            var secondElement = secondArray.GetValue(i);
                            if (!CompareValues(firstElement, secondElement))
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                }
                else
                {
                    return first.Equals(second);
                }
            }
        }
    }


}
