/*
 * Abstract sink for exported settings, driven in a fixed order. Start comes first, then nested
 * EnterScope and ExitScope pairs around Add or AddDefault calls, then Finish. The exporter owns
 * the stream it is given and disposes it on Dispose.
 */
using System;
using System.IO;

namespace Torritix.Obviria.Configuration.Transform
{
    public abstract class ConfigExporter : IDisposable
    {
        internal abstract void Start();
        internal abstract void EnterScope(String scopeName, String version = null);

        internal abstract void Add(String propertyName, Type propertyType, object propertyValue);
        internal abstract void AddDefault(String propertyName);

        internal abstract void ExitScope(String scopeName);
        internal abstract void Finish();

        public Stream Stream { get; }

        internal ConfigExporter(Stream outStream)
        {
            Stream = outStream;
        }

        /// <summary>
        /// The finalizer passes false, so it never touches the stream.
        /// </summary>
        ~ConfigExporter()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Stream.Dispose();
            }
        }
    }

}
