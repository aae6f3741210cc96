/*
 * Immutable download result: a status value plus an optional message, empty by default, and a
 * code, zero by default.
 */
using Torritix.GUI.Core.Constants;

namespace Torritix.GUI.Core.Extensions
{

    public class DownloadStatus
    {
        public DownloadStatus(DownloadStatusValue status, string message = "", int code = 0)
        {
            Status = status;
            Message = message;
            Code = code;
        }

        public DownloadStatusValue Status { get; private set; }
        public string Message { get; private set; }
        public int Code { get; private set; }
    }
}
