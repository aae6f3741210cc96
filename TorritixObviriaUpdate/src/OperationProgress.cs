/*
 * One snapshot of a running operation's progress, as GetOperationProgress returns it. Values are
 * set only by the constructor or the serializer.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Progress of a service operation.
    /// </summary>
    [Serializable]
    [DataContract(Name = "OperationProgress")]
    public class OperationProgress
    {
        /// <summary>
        /// Stage the operation is in.
        /// </summary>
        [DataMember(Name = "Stage")]
        public ProgressStage Stage { get; protected set; }

        /// <summary>
        /// Completion of the current stage, 0 to 1.
        /// </summary>
        [DataMember(Name = "StageCompletion")]
        public float StageCompletion { get; protected set; }

        /// <summary>
        /// Number of the item being worked on, from 1.
        /// </summary>
        [DataMember(Name = "CurrentItem")]
        public int CurrentItem { get; protected set; }

        /// <summary>
        /// Number of items in the stage.
        /// </summary>
        [DataMember(Name = "TotalItem")]
        public int TotalItem { get; protected set; }

        /// <summary>
        /// Name of the item being worked on.
        /// </summary>
        [DataMember(Name = "ItemName")]
        public string ItemName { get; protected set; }

        /// <summary>
        /// Bytes downloaded so far.
        /// </summary>
        [DataMember(Name = "BytesDownloaded")]
        public long BytesDownloaded { get; protected set; }

        /// <summary>
        /// Bytes to download in all.
        /// </summary>
        [DataMember(Name = "TotalBytesToDownload")]
        public long TotalBytesToDownload { get; protected set; }

        /// <summary>
        /// The operation has ended and its result is ready.
        /// </summary>
        [DataMember(Name = "IsCompleted")]
        public bool IsCompleted { get; protected set; }

        /// <summary>
        /// The operation has ended with an error.
        /// </summary>
        [DataMember(Name = "IsFaulted")]
        public bool IsFaulted { get; protected set; }

        /// <summary>
        /// A cancellation has been asked for and the operation is winding down.
        /// </summary>
        [DataMember(Name = "IsCancellationRequested")]
        public bool IsCancellationRequested { get; protected set; }

        /// <summary>
        /// The operation has ended by cancellation.
        /// </summary>
        [DataMember(Name = "IsCanceled")]
        public bool IsCanceled { get; protected set; }

        public OperationProgress(ProgressStage stage, float stageCompletion, int currentItem, int totalItem, string itemName,
            long bytesDownloaded, long totalBytesToDownload, bool isCompleted, bool isFaulted, bool isCancellationRequested, bool isCanceled)
        {
            Stage = stage;
            StageCompletion = stageCompletion;
            CurrentItem = currentItem;
            TotalItem = totalItem;
            ItemName = itemName;
            BytesDownloaded = bytesDownloaded;
            TotalBytesToDownload = totalBytesToDownload;
            IsCompleted = isCompleted;
            IsFaulted = isFaulted;
            IsCancellationRequested = isCancellationRequested;
            IsCanceled = isCanceled;
        }
    }
}
