/*
 * Marks a setting that can be imported but is never exported.
 */
using System;

namespace Torritix.Obviria.Configuration
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ImportOnlyAttribute : Attribute
    {
        public ImportOnlyAttribute() { }
    }
}
