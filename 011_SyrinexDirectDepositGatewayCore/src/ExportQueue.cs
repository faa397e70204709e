/*
 * Keeps a list of queued exports guarded by one lock object, with add, remove, count, index lookup
 * and an existence check by export job id. Each method holds the lock only for its own call. A
 * GetCount followed by GetQueuedExport is therefore two separate steps, and the list may change
 * between them.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
#endregion

namespace Syrinex.Direct.DepositGateway.Core

{
    public class ExportQueue
    {
        #region Members

        List<QueuedExport> queuedExports = new List<QueuedExport>();
        object syncLock = new object();

        #endregion
        #region Properties

        public List<QueuedExport> QueuedExports
        {
            get
            {
                lock (syncLock)
                {
                    return queuedExports;
                }
            }
        }
        #endregion
        #region Methods

        public void Add(QueuedExport export)
        {
            lock (syncLock)
            {
                // The property getter locks syncLock again; Monitor locks are re-entrant, so the
                // nested lock on the same thread does not block.
                QueuedExports.Add(export);
            }
        }

        public void Remove(QueuedExport export)
        {
            lock (syncLock)
            {
                // List.Remove drops the first equal entry, and its false result for a missing
                // export is discarded, so removing an absent item does nothing.
                QueuedExports.Remove(export);
            }
        }

        public int GetCount()
        {
            lock (syncLock)
            {
                return QueuedExports.Count;
            }
        }

        public QueuedExport GetQueuedExport(int index)
        {
            lock (syncLock)
            {
                // An index outside zero to count minus one throws ArgumentOutOfRangeException.
                return QueuedExports[index];
            }
        }

        public bool Exists(Guid exportJobId)
        {
            lock (syncLock)
            {
                // Matches on ExportJobId alone, so any queued entry carrying that id counts
                // regardless of its other fields.
                if (QueuedExports.Exists(e => e.ExportJobId == exportJobId))
                {
                    return true;
                }
                return false;
            }
        }
        #endregion
    }
}
