/*
 * Base exception for settings failures, with the three standard constructors passing the message
 * and inner exception to Exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Torritix.Obviria.Configuration
{
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public class ConfigurationException : Exception
    {
        public ConfigurationException()
        { }
        public ConfigurationException(String message) : base(message)
        { }
        public ConfigurationException(String message, Exception innerException) : base(message, innerException)
        { }
    }
}
