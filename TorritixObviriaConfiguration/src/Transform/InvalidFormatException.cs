/*
 * Specialises ConfigurationException with the same three constructors, so any catch for
 * ConfigurationException also catches it.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Torritix.Obviria.Configuration.Transform
{
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public sealed class InvalidFormatException : ConfigurationException
    {
        public InvalidFormatException() { }
        public InvalidFormatException(String message) : base(message) { }
        public InvalidFormatException(String message, Exception innerException) : base(message, innerException) { }
    }
}
