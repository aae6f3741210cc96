/*
 * Immutable snapshot of download progress: the number of downloads done out of the total, and the
 * bytes received out of the total bytes, all set once through the constructor.
 */
namespace Torritix.GUI.Core.Extensions
{
    public class DownloadProgress
    {
        public DownloadProgress(int downloadCurrent, int downloadTotal, long bytesDownloaded, long bytesTotal)
        {
            CurrentDownloads = downloadCurrent;
            TotalDownloads = downloadTotal;
            DownloadedBytes = bytesDownloaded;
            TotalBytes = bytesTotal;
        }

        public int CurrentDownloads { get; private set; }
        public int TotalDownloads { get; private set; }
        public long DownloadedBytes { get; private set; }
        public long TotalBytes { get; private set; }
    }
}
