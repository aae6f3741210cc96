/*
 * Stand-in for one operation of the Torritix client management service (a scan, an apply, a driver
 * restore): its progress as the worker reports it, its cancellation, and its result or error as
 * GetOperationResult delivers them.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using System;
    using System.ServiceModel;
    using System.Threading;
    using Torritix.Obviria.Update;

    /// <summary>
    /// One operation of the stand-in service.
    /// </summary>
    internal sealed class StandInOperation
    {
        #region Fields

        private readonly object _Lock = new object();
        private readonly CancellationTokenSource _Cancellation = new CancellationTokenSource();

        private ProgressStage _Stage = ProgressStage.NotStarted;
        private float _StageCompletion;
        private int _CurrentItem;
        private int _TotalItem;
        private string _ItemName;
        private bool _IsReportRead = true;
        private long _BytesDownloaded;
        private long _TotalBytesToDownload;
        private bool _IsEnded;
        private OperationResult _Result;
        private Exception _Error;

        #endregion

        #region Properties

        /// <summary>
        /// The operation identifier handed to the client.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();

        /// <summary>
        /// Whether the operation has ended (completed, faulted or canceled).
        /// </summary>
        public bool IsEnded
        {
            get
            {
                lock (_Lock)
                {
                    return _IsEnded;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reports the stage the worker is in and how far it is. A report waits until the client
        /// has read the one before it (or cancellation was asked), so that its polling, however
        /// slow, sees every stage.
        /// </summary>
        public void Report(ProgressStage stage, float stageCompletion = 0, int currentItem = 0, int totalItem = 0, string itemName = null)
        {
            lock (_Lock)
            {
                while (!_IsReportRead && !_Cancellation.IsCancellationRequested)
                {
                    Monitor.Wait(_Lock);
                }

                _IsReportRead = false;
                _Stage = stage;
                _StageCompletion = stageCompletion;
                _CurrentItem = currentItem;
                _TotalItem = totalItem;
                _ItemName = itemName;
            }
        }

        /// <summary>
        /// Reports the bytes downloaded so far.
        /// </summary>
        public void ReportBytes(long bytesDownloaded, long totalBytesToDownload)
        {
            lock (_Lock)
            {
                _BytesDownloaded = bytesDownloaded;
                _TotalBytesToDownload = totalBytesToDownload;
            }
        }

        /// <summary>
        /// Ends the worker with OperationCanceledException once cancellation was asked.
        /// </summary>
        public void ThrowIfCanceled()
        {
            _Cancellation.Token.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Asks the running operation to cancel; it ends canceled whatever the worker does.
        /// </summary>
        public void Cancel()
        {
            lock (_Lock)
            {
                if (!_IsEnded)
                {
                    _Cancellation.Cancel();
                    Monitor.PulseAll(_Lock);
                }
            }
        }

        /// <summary>
        /// Ends the operation with the worker's result or error. A canceled operation ends with
        /// UpdateOperationCancellationException; any other error as the fault WCF delivers.
        /// </summary>
        public void End(OperationResult result, Exception error)
        {
            lock (_Lock)
            {
                if (_Cancellation.IsCancellationRequested)
                {
                    _Error = new UpdateOperationCancellationException();
                }
                else if (error != null)
                {
                    _Error = ToFault(error);
                }
                else
                {
                    _Result = result;
                }

                _IsEnded = true;
            }
        }

        /// <summary>
        /// The progress snapshot.
        /// </summary>
        public OperationProgress GetProgress()
        {
            lock (_Lock)
            {
                _IsReportRead = true;
                Monitor.PulseAll(_Lock);
                return new OperationProgress(_Stage, _StageCompletion, _CurrentItem, _TotalItem, _ItemName, _BytesDownloaded, _TotalBytesToDownload,
                    _IsEnded && _Error == null, _IsEnded && _Error is FaultException, _Cancellation.IsCancellationRequested, _IsEnded && _Error is UpdateOperationCancellationException);
            }
        }

        /// <summary>
        /// The result; throws the operation's error instead when it has one.
        /// </summary>
        public OperationResult GetResult()
        {
            lock (_Lock)
            {
                if (_Error != null)
                {
                    throw _Error;
                }

                return _Result;
            }
        }

        /// <summary>
        /// The error as WCF delivers a service exception to the client.
        /// </summary>
        public static Exception ToFault(Exception error)
        {
            return error is UpdateOperationCancellationException ? error : new FaultException<ExceptionDetail>(new ExceptionDetail(error), error.Message);
        }

        #endregion
    }
}
