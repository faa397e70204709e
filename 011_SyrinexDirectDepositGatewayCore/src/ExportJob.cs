/*
 * Records one export run: start time and optional stop time, free-text status and exit status, the
 * configuration id and name it ran under, the item count and a processing date. Properties are
 * plain field accessors. The seven-argument constructor fills the run details but not ExportId or
 * ProcessingDate. As a result ExportId stays Guid.Empty and ProcessingDate holds the local time at
 * which the object was built.
 */
#region Using Directives
using System;
using System.Xml.Serialization;
using System.Xml.Xsl;

using Syrinex.Direct.DepositGateway;
#endregion

namespace Syrinex.Direct.DepositGateway.Core
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/core")]
	public class ExportJob
	{
        #region Members

        private Guid _exportId = Guid.Empty;
		private DateTime _start;
		/// <summary>
		/// Null when no stop time is set; the seven-argument constructor takes a non-nullable
		/// DateTime, so it always stores a value.
		/// </summary>
		private DateTime? _stop;
        private string _status = string.Empty;
		private Guid _exportConfigId = Guid.Empty;
        private string _exportConfigName = string.Empty;
        private string _exitStatus = string.Empty;
        private int _itemCount;
        /// <summary>
        /// DateTime.Now is read during construction, giving local date and time rather than a
        /// date-only value, until a setter replaces it.
        /// </summary>
        private DateTime _processingDate = DateTime.Now;
        #endregion
        #region Properties

        public Guid ExportId
        {
            get { return _exportId; }
            set { _exportId = value; }
        }

        public DateTime Start
        {
            get { return _start; }
            set { _start = value; }
        }

        public DateTime? Stop
        {
            get { return _stop; }
            set { _stop = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public Guid ExportConfigId
        {
            get
            {
                return _exportConfigId;
            }
            set
            {
                _exportConfigId = value;
            }
        }
                
        public string ExportConfigName
        {
            get 
            {
                return _exportConfigName;
            }
            set 
            {
                _exportConfigName = value;
            }
        }

        public string ExitStatus
        {
            get { return _exitStatus; }
            set { _exitStatus = value; }
        }

        public int ItemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }

        public DateTime ProcessingDate
        {
            get{ return _processingDate; }
            set{ _processingDate = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Keeps the initializers, so ProcessingDate is the construction time, Stop is null and
        /// ExportId is Guid.Empty; XmlSerializer needs this constructor.
        /// </summary>
        public ExportJob()
        {
        }

        public ExportJob(
            DateTime start,
            DateTime stop,
            string status,
            Guid exportConfigId,
            string exportConfigName,
            string exitStatus,
            int itemCount)
        {
            _start = start;
            _stop = stop;
            _status = status;
            _exportConfigId = exportConfigId;
            _exportConfigName = exportConfigName;
            _exitStatus = exitStatus;
            _itemCount = itemCount;
        }


        
        #endregion
    }
}
