/*
 * Type of an update package (BIOS, firmware, driver, application, utility, ...), with value
 * equality on its code so that instances read from a catalog or the wire compare equal to the
 * static ones.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Component type of an update package: a code and a display name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ComponentType")]
    public class ComponentType
    {
        public static readonly ComponentType Application = new ComponentType("Application", "Application");
        public static readonly ComponentType Bios = new ComponentType("BIOS", "BIOS");
        public static readonly ComponentType Driver = new ComponentType("Driver", "Driver");
        public static readonly ComponentType Firmware = new ComponentType("Firmware", "Firmware");
        public static readonly ComponentType Utility = new ComponentType("Utility", "Utility");

        /// <summary>
        /// Code of the type; equality compares it alone.
        /// </summary>
        [DataMember(Name = "Value")]
        public string Value { get; protected set; }

        /// <summary>
        /// Display name of the type.
        /// </summary>
        [DataMember(Name = "Name")]
        public string Name { get; protected set; }

        public ComponentType(string value, string name)
        {
            Value = value;
            Name = name;
        }

        public override bool Equals(object obj)
        {
            ComponentType other = obj as ComponentType;
            return (other != null) && (other.Value == Value);
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : Value.GetHashCode();
        }

        public static bool operator ==(ComponentType left, ComponentType right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ComponentType left, ComponentType right)
        {
            return !object.Equals(left, right);
        }
    }
}
