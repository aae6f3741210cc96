/*
 * Marker attribute that implements IProviderAttribute, so its type appears in
 * ConfigProperty.ProviderAttributes for the property it marks.
 */
using Torritix.Obviria.Configuration.Provider;
using System;

namespace Torritix.Obviria.Configuration
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ADMXSupportedAttribute : Attribute, IProviderAttribute
    {
        public ADMXSupportedAttribute() { }
    }
}
