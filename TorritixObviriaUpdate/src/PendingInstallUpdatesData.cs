/*
 * Reports the updates waiting to be installed for an application, along with the catalog source
 * they came from, on top of OperationResult. The pending updates travel as a full list of package
 * infos, so their count is the list's Count.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Contains result of a check on the number of updates pending installation
    /// </summary>
    [Serializable]
    [DataContract(Name = "PendingInstallUpdatesData")]
    public class PendingInstallUpdatesData : OperationResult
    {
        /// <summary>
        /// Application information.
        /// </summary>
        [DataMemberAttribute(Name = "ApplicationInfo")]
        public ApplicationInfo ApplicationInfo { get; protected set; }

        /// <summary>
        /// Source where applicable updates are located
        /// </summary>
        [DataMember(Name = "CatalogSource")]
        public Uri CatalogSource { get; protected set; }


        /// <summary>
        /// Count of updates pending installation
        /// </summary>
        [DataMemberAttribute(Name = "PendingInstallUpdates")]
        public List<TorritixUpdatePackageInfo> PendingInstallUpdates { get; protected set; }

        public PendingInstallUpdatesData()
            : base()
        {
        }

        /// <summary>
        /// catalogUri is optional and defaults to null, which leaves CatalogSource unset when the
        /// caller does not know the source. The base parameterless constructor runs implicitly.
        /// </summary>
        public PendingInstallUpdatesData(ApplicationInfo applicationInfo, 
                                         List<TorritixUpdatePackageInfo> pendingInstallUpdates, 
                                         Uri catalogUri = null)
        {
            ApplicationInfo = applicationInfo;
            // The list is kept by reference and not copied.
            PendingInstallUpdates = pendingInstallUpdates;
            CatalogSource = catalogUri;
        }
    }
}
