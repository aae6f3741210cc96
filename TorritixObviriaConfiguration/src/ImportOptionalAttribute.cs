/*
 * Marks a setting so that ConfigProperty reports IsImportOptional as true.
 */
using System;

namespace Torritix.Obviria.Configuration
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ImportOptionalAttribute : Attribute
    {
        public ImportOptionalAttribute() { }
    }
}
