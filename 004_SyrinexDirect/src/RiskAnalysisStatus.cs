/*
 * Flag bits for a risk analysis's progress and verdict, so one value can hold several; for
 * example, Completed|Passed is 0x24.
 */
using System;

namespace Syrinex.Direct
{
    [Serializable, Flags, System.Xml.Serialization.XmlType(Namespace=DirectNamespace.Direct)]
    public enum RiskAnalysisStatus
    {
        None        = 0x0000,
        Requested   = 0x0001,
        Processed   = 0x0002,
        Completed   = 0x0004,
        Error       = 0x0008,
        Exception   = 0x0010,
        Passed      = 0x0020,
        Caution = 0x0040,
        Failed = 0x0080
    }
}
