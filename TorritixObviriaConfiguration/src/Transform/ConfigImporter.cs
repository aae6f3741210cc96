/*
 * Abstract source that yields settings from a stream as ImportItem objects through Read.
 * ResetStream lets ConfigManager.Import read the same input again for each extra provider. Dispose
 * also disposes the stream.
 */
using System;
using System.Xml.XPath;
using System.IO;
using System.Resources;
using System.Diagnostics.Contracts;

namespace Torritix.Obviria.Configuration.Transform
{
    public abstract class ConfigImporter
    {
        internal abstract ImportItem Read();
        internal abstract void ResetStream();

        public Stream Stream { get; }

        internal ConfigImporter(Stream inStream)
        {
            Stream = inStream;
        }
        ~ConfigImporter()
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
