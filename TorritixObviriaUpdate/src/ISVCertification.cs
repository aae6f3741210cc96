/*
 * Describes one independent software vendor and the products it certifies, with value equality so
 * that two instances built separately compare equal and can serve as keys. Equals and GetHashCode
 * both look at the name and at the product list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    [Serializable]
    [DataContract(Name = "ISVCertification")]
    public class ISVCertification
    {
        /// <summary>
        /// Name of the software vendor
        /// </summary>
        [DataMemberAttribute(Name = "Name")]
        public string Name { get; protected set; }
        
        /// <summary>
        /// Software products whose updates are certified for installation by the ISV on Torritix hardware. The
        /// software product is the target of the update, e.g Microsoft Windows
        /// or its Virtualization Extensions
        /// </summary>
        [DataMemberAttribute(Name = "Products")]
        public List<ISVProduct> Products { get; protected set; }

        public ISVCertification() { }
        public ISVCertification(string name, List<ISVProduct> products)
        {
            Name = name;
            Products = products;
        }
        
        public override bool Equals(object obj)
        {
            ISVCertification other = obj as ISVCertification;

            if (obj == this) return true;
            if (other == null) return false;

            // Lists of different length are unequal at once. The loop below then compares products
            // by position, so the same products in another order are unequal.
            if ((other.Name != Name) || (other.Products.Count != Products.Count)) return false;

            for(int i=0; i<Products.Count;++i)
            {
                // Fields are compared directly rather than through ISVProduct.Equals, but they are
                // the same four fields, so the results agree with it.
                if ((Products[i].Name != other.Products[i].Name) ||
                    (Products[i].ProductID != other.Products[i].ProductID) ||
                    (Products[i].Version != other.Products[i].Version) ||
                    (Products[i].AllVersions != other.Products[i].AllVersions))
                { return false; }
            }

            return true;
        }

        /// <summary>
        /// Get hash value
        /// </summary>
        /// <returns>Hash value</returns>
        public override int GetHashCode()
        {
            // The product hashes are combined first and then combined with the name, both through
            // TorritixUpdatePackageInfo.CombineHashCode.
            return TorritixUpdatePackageInfo.CombineHashCode(Name, TorritixUpdatePackageInfo.CombineHashCode(Products.ToArray()));
        }
    }
}
