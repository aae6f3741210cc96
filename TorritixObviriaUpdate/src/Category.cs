/*
 * Device category of an update package (audio, chipset, input, network, storage, video, ...), with
 * value equality on its code like ComponentType.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Device category of an update package: a code and a display name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Category")]
    public class Category
    {
        public static readonly Category Audio = new Category("Audio", "Audio");
        public static readonly Category Chipset = new Category("Chipset", "Chipset");
        public static readonly Category Input = new Category("Input", "Input");
        public static readonly Category Network = new Category("Network", "Network");
        public static readonly Category Storage = new Category("Storage", "Storage");
        public static readonly Category Video = new Category("Video", "Video");

        /// <summary>
        /// Code of the category; equality compares it alone.
        /// </summary>
        [DataMember(Name = "Value")]
        public string Value { get; protected set; }

        /// <summary>
        /// Display name of the category.
        /// </summary>
        [DataMember(Name = "Name")]
        public string Name { get; protected set; }

        public Category(string value, string name)
        {
            Value = value;
            Name = name;
        }

        public override bool Equals(object obj)
        {
            Category other = obj as Category;
            return (other != null) && (other.Value == Value);
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : Value.GetHashCode();
        }

        public static bool operator ==(Category left, Category right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(Category left, Category right)
        {
            return !object.Equals(left, right);
        }
    }
}
