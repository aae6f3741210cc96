/*
 * Marks a setting to skip both export and import and to read as default.
 */
using System;

namespace Torritix.Obviria.Configuration
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ExportImportIgnoreAttribute : Attribute
    {
        public ExportImportIgnoreAttribute() { }
    }
}
