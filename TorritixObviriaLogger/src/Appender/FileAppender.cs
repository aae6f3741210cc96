using System.IO;
using System.Text;

namespace Torritix.Obviria.Logger.Appender
{
    /// <summary>
    /// Writes events to a file, each line through at once, so nothing is lost when the process
    /// ends with Environment.Exit.
    /// </summary>
    public class FileAppender : LogAppender
    {
        #region Locals
        private bool _started;
        #endregion

        public string File { get; set; }

        /// <summary>
        /// False truncates the file at the first event of the process.
        /// </summary>
        public bool AppendToFile { get; set; } = true;

        public LockingModelBase LockingModel { get; set; } = new InterProcessLock();

        protected override void Append(string text)
        {
            var mode = AppendToFile || _started ? FileMode.Append : FileMode.Create;
            _started = true;
            LockingModel.Write(File, mode, text + System.Environment.NewLine);
        }

        /// <summary>
        /// How the file is opened for each write.
        /// </summary>
        public abstract class LockingModelBase
        {
            public abstract void Write(string path, FileMode mode, string text);
        }

        /// <summary>
        /// Opens the file for each write and holds a lock on it while writing, so that several
        /// processes can share one log file.
        /// </summary>
        public class InterProcessLock : LockingModelBase
        {
            public override void Write(string path, FileMode mode, string text)
            {
                var bytes = new UTF8Encoding(false).GetBytes(text);
                for (var attempt = 0; ; attempt++)
                {
                    try
                    {
                        using (var stream = new FileStream(path, mode, FileAccess.Write, FileShare.ReadWrite))
                        {
                            stream.Lock(0, 1);
                            try
                            {
                                stream.Seek(0, SeekOrigin.End);
                                stream.Write(bytes, 0, bytes.Length);
                                stream.Flush();
                            }
                            finally
                            {
                                stream.Unlock(0, 1);
                            }
                        }
                        return;
                    }
                    catch (IOException) when (attempt < 50)
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                }
            }
        }
    }
}
