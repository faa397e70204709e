/*
 * Records one audit entry for a capture run: the user, engine name, time, processing stage and
 * client application. A new entry is timestamped when it is built. Next picks a Branch entry's
 * action from the run's latest audit entry. Entries are cloned shallowly, as CaptureRun.CopyFrom
 * does with its audit list.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    /// <summary>
    /// XmlInclude lets the serializer read and write ItemFieldAudit objects where a CaptureRunAudit
    /// is expected, such as in CaptureRun.AuditData.
    /// </summary>
    [Serializable, XmlType(Namespace = DirectNamespace.Direct),
        XmlInclude(typeof(ItemFieldAudit))]
    public class CaptureRunAudit : ICloneable
    {
        public string UserName
        {
            get;
            set;
        }

        public string CaptureEngineName
        {
            get;
            set;
        }

        public DateTime Time
        {
            get;
            set;
        }

        public ProcessingStage Action
        {
            get;
            set;
        }

        public DirectClientApplication Application
        {
            get;
            set;
        }

        public CaptureRunAudit()
        {
            // Local time at construction; deserialization then overwrites it with the stored
            // value.
            Time = DateTime.Now;
        }

        public object Clone()
        {
            // A shallow copy: the new entry shares any reference-typed property values with this
            // one.
            return MemberwiseClone();
        }

        /// <summary>
        /// Builds the entry but doesn't add it to the run and leaves UserName and CaptureEngineName
        /// unset. The action is Imported when the run's last entry was Extracted, and Engine
        /// otherwise, including when the run has no entries.
        /// </summary>
        public static CaptureRunAudit Next(CaptureRun captureRun)
        {
            CaptureRunAudit audit = new CaptureRunAudit();
            audit.Application = DirectClientApplication.Branch;
            if( captureRun.AuditData.Count > 0 && captureRun.AuditData[ captureRun.AuditData.Count - 1 ].Action == ProcessingStage.Extracted)
                audit.Action = ProcessingStage.Imported;
            else
                audit.Action = ProcessingStage.Engine;
            return audit;
        }
    }
}
