/*
 * Holds one deposit submitted after end of day: the institution, group and branch, the deposit id,
 * the time the deposit was submitted and the end-of-day time recorded with it. It is a
 * serializable data holder with public read/write properties. Nothing here checks that the
 * submitted time falls after the end-of-day time.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Summary description for SubmittedDepositsAfterEODExceptionItem.
    /// </summary>
    /// <revisions>
    ///     2006.1: SR081 : Configurable Column Sort Sequence
    /// </revisions>
    [XmlType(Namespace = "http://schemas.solnero.com/direct/exceptionmonitor")]
    [Serializable]
    public class SubmittedDepositsAfterEODExceptionItem : IInstitutionName
    {
        private string _institution = string.Empty;

        private string _group = string.Empty;

        private string _branch = string.Empty;

        /// <summary>
        /// The id stays Guid.Empty until a deposit id is set.
        /// </summary>
        private Guid _depositId = Guid.Empty;

        /// <summary>
        /// Both times start at DateTime.MinValue and keep that value until assigned.
        /// </summary>
        private DateTime _submittedTime = DateTime.MinValue;

        private DateTime _endOfDayTime = DateTime.MinValue;


        public string Institution
        {
            get { return _institution; }
            set { _institution = value; }
        }

        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        public string Branch
        {
            get { return _branch; }
            set { _branch = value; }
        }

        public Guid DepositId
        {
            get { return _depositId; }
            set { _depositId = value; }
        }

        public DateTime SubmittedTime
        {
            get { return _submittedTime; }
            set { _submittedTime = value; }
        }


        public DateTime EndOfDayTime
        {
            get { return _endOfDayTime; }
            set { _endOfDayTime = value; }
        }
    }
}
