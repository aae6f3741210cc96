/*
 * Marks a named group boundary in the import sequence with its occurrence kind and version. A null
 * version becomes an empty string, and a scope is always valid.
 */
using System;

namespace Torritix.Obviria.Configuration.Transform
{
    sealed class ScopeItem : ImportItem
    {
        public String Name { get; }
        public String Version { get; }
        public ScopeOccurence Occurence { get; }

        public override bool IsValid => true;

        public ScopeItem(String name, ScopeOccurence eOccurence, String version = null)
        {
            Name = name;
            Version = version == null ? String.Empty : version;
            Occurence = eOccurence;
        }
    }
}
