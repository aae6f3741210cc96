/*
 * Storage contract the XML store fulfils: load or create and save the event list, watch the file,
 * and report file changes through DataModified.
 */
using System;
using System.Collections.Generic;

namespace Torritix.Obviria.Scheduler.Storage
{
    internal interface IEventStore : IDisposable
    {
        void Save(List<IScheduledEvent> listToSave);
        List<IScheduledEvent> LoadOrCreate(List<IScheduledEvent> currentEventList);
        bool SetFileWatcher();

        event EventHandler DataModified;
    }
}
