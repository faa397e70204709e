/*
 * Batch and Block are CaptureGroup types that differ only in the CaptureLevel they set. Each
 * constructor also gives a new CaptureRun as ParentRun.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    [Serializable]
    [XmlType(Namespace = DirectNamespace.Direct)]
    public class Batch : CaptureGroup
    {
        public Batch()
        {
            ParentRun = new CaptureRun();
            Level = CaptureLevel.BatchLevel;
        }
    }

    [Serializable]
    [XmlType(Namespace = DirectNamespace.Direct)]
    public class Block : CaptureGroup
    {
        public Block()
        {
            ParentRun = new CaptureRun();
            Level = CaptureLevel.BlockLevel;
        }
    }
}
