/*
 * One update package as a scan returns it: the catalog's description of the package and whether
 * it matches an inventoried device. Values are set only by the constructor or the serializer.
 */
using System;
using System.Runtime.Serialization;
using Torritix.Obviria.FrameworkCore;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Update package information.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TorritixUpdatePackageInfo")]
    public class TorritixUpdatePackageInfo
    {
        /// <summary>
        /// Unique identifier of the package in the catalog.
        /// </summary>
        [DataMember(Name = "Identifier")]
        public string Identifier { get; protected set; }

        /// <summary>
        /// Release identifier shown to the user.
        /// </summary>
        [DataMember(Name = "ReleaseId")]
        public string ReleaseId { get; protected set; }

        /// <summary>
        /// Name of the package.
        /// </summary>
        [DataMember(Name = "Name")]
        public string Name { get; protected set; }

        /// <summary>
        /// Version of the package as the vendor writes it.
        /// </summary>
        [DataMember(Name = "VendorVersion")]
        public string VendorVersion { get; protected set; }

        /// <summary>
        /// Release date as the catalog writes it.
        /// </summary>
        [DataMember(Name = "ReleaseDate")]
        public string ReleaseDate { get; protected set; }

        /// <summary>
        /// Path of the package file, relative to the catalog's location.
        /// </summary>
        [DataMember(Name = "File")]
        public string File { get; protected set; }

        /// <summary>
        /// Size of the package file in bytes.
        /// </summary>
        [DataMember(Name = "FileSize")]
        public long FileSize { get; protected set; }

        /// <summary>
        /// Type of the package.
        /// </summary>
        [DataMember(Name = "ComponentType")]
        public ComponentType ComponentType { get; protected set; }

        /// <summary>
        /// How urgent the update is.
        /// </summary>
        [DataMember(Name = "Criticality")]
        public Criticality Criticality { get; protected set; }

        /// <summary>
        /// Device category the package is for.
        /// </summary>
        [DataMember(Name = "Category")]
        public Category Category { get; protected set; }

        /// <summary>
        /// The package updates a device found by the inventory.
        /// </summary>
        [DataMember(Name = "IsInventoryComponent")]
        public bool IsInventoryComponent { get; protected set; }

        /// <summary>
        /// The package needs other packages installed first.
        /// </summary>
        [DataMember(Name = "HasDependency")]
        public bool HasDependency { get; protected set; }

        /// <summary>
        /// Another package needs this one.
        /// </summary>
        [DataMember(Name = "IsDependency")]
        public bool IsDependency { get; protected set; }

        public TorritixUpdatePackageInfo(string identifier, string releaseId, string name, string vendorVersion, string releaseDate,
            string file, long fileSize, ComponentType componentType, Criticality criticality, Category category,
            bool isInventoryComponent, bool hasDependency, bool isDependency)
        {
            Identifier = identifier;
            ReleaseId = releaseId;
            Name = name;
            VendorVersion = vendorVersion;
            ReleaseDate = releaseDate;
            File = file;
            FileSize = fileSize;
            ComponentType = componentType;
            Criticality = criticality;
            Category = category;
            IsInventoryComponent = isInventoryComponent;
            HasDependency = hasDependency;
            IsDependency = isDependency;
        }

        /// <summary>
        /// Combines the hash codes of the values, in order, for a GetHashCode override.
        /// </summary>
        public static int CombineHashCode(params object[] values)
        {
            return ObjectEx.CombineHashCode(values);
        }
    }
}
