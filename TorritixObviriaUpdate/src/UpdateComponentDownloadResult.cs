/*
 * Pairs one update package with the result code of its download, as a data contract whose values
 * are set only at construction or by the serializer.
 */
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Download operation on one update component part of applicable update list.
    /// It reflects the result code of the download and also the download component (metadata of the downloaded unit)
    /// </summary>
    [DataContract(Name = "UpdateComponentDownloadResult")]
    public class UpdateComponentDownloadResult
    {
        [DataMemberAttribute(Name = "Code")]
        public DownloadResultCode Code { get; protected set; }

        [DataMemberAttribute(Name = "UpdateComponent")]
        public TorritixUpdatePackageInfo UpdateComponent { get; protected set; }

        /// <summary>
        /// Both values are stored as passed, and the package info is kept by reference.
        /// </summary>
        public UpdateComponentDownloadResult(DownloadResultCode code, TorritixUpdatePackageInfo updateComponent)
        {
            Code = code;
            UpdateComponent = updateComponent;
        }
    }
}
