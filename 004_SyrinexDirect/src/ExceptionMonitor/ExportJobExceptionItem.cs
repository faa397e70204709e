/*
 * Carries one export job row for the exception monitor: its id, configuration name and format,
 * start and end times, and deposit and item counts. Unlike the other exception items it does not
 * implement IInstitutionName and has no institution field. Its public read/write properties let
 * the XmlType and Serializable attributes round-trip it.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Summary description for ExportJobExceptionItem.
    /// </summary>
    /// <revisions>
    ///     2006.1: SR081 : Configurable Column Sort Sequence
    /// </revisions>
    [XmlType(Namespace = "http://schemas.solnero.com/direct/exceptionmonitor")]
    [Serializable]
    public class ExportJobExceptionItem
    {
        private Guid _exportId = Guid.Empty;

        private string _configName = string.Empty;

        private string _exportFormat = string.Empty;

        /// <summary>
        /// The times are kept as text, so this class does no date parsing or format check.
        /// </summary>
        private string _startTime = string.Empty;

        private string _endTime = string.Empty;

        /// <summary>
        /// The counts are long and start at zero; nothing here keeps them non-negative.
        /// </summary>
        private long _depositCount;

        private long _itemCount;

        public Guid ExportId
        {
            get { return _exportId; }
            set { _exportId = value; }
        }

        public string ConfigName
        {
            get { return _configName; }
            set { _configName = value; }
        }

        public string ExportFormat
        {
            get { return _exportFormat; }
            set { _exportFormat = value; }
        }

        public string StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public string EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        public long DepositCount
        {
            get { return _depositCount; }
            set { _depositCount = value; }
        }

        public long ItemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }
    }
}
