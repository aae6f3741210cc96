/*
 * One software product that an ISV certifies: an id, a name, and either a specific version or the
 * AllVersions flag. Equality and hashing both use all four fields.
 */
using System.Runtime.Serialization;
using System;

namespace Torritix.Obviria.Update
{
    [DataContract(Name = "ISVProduct")]
    [Serializable]
    public class ISVProduct
    {
        [DataMemberAttribute(Name = "ProductID")]
        public uint ProductID { get; protected set; }

        [DataMemberAttribute(Name = "Name")]
        public string Name { get; protected set; }

        /// <summary>
        /// Its setter is private, unlike the others, so derived types cannot change it after
        /// construction.
        /// </summary>
        [DataMemberAttribute(Name = "AllVersions")]
        public bool AllVersions { get; private set; }

        [DataMemberAttribute(Name = "Version")]
        public string Version { get; protected set; }

        public ISVProduct() { }

        /// <summary>
        /// Version defaults to an empty string rather than null when only the flag matters.
        /// </summary>
        public ISVProduct(uint productID, string name, bool allVersions, string version = "")
        {
            ProductID = productID;
            Name = name;
            AllVersions = allVersions;
            Version = version;
        }

        public override int GetHashCode()
        {
            return TorritixUpdatePackageInfo.CombineHashCode(ProductID, Name, AllVersions, Version);
        }

        public override bool Equals(object obj)
        {
            ISVProduct other = obj as ISVProduct;

            if (obj == this) return true;
            if (other == null) return false;

            // Strings are compared by ordinal value, so names or versions that differ only in case
            // are unequal.
            return ((other.ProductID == ProductID) &&
                    (other.Name == Name) &&
                    (other.AllVersions == AllVersions) &&
                    (other.Version == Version));
        }
    }
}
