/*
 * Describes one idle active run for the exception monitor: the institution, group and branch, the
 * deposit id, the creation time and the minutes elapsed. It is a plain serializable data holder.
 * The elapsed minutes are stored as set and are not computed from CreationTime here.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Summary description for IdleActiveRunsExceptionItem.
    /// </summary>
    /// <revisions>
    ///		2005.1 SR028: Exception Monitor - Idle Active Runs.
    ///     2006.1: SR081 : Configurable Column Sort Sequence
    /// </revisions>
    [XmlType(Namespace = "http://schemas.solnero.com/direct/exceptionmonitor")]
    [Serializable]
    public class IdleActiveRunsExceptionItem : IInstitutionName
    {
        // Custom elements.
        private string _institution = string.Empty;

        private string _group = string.Empty;

        private string _branch = string.Empty;

        /// <summary>
        /// The id stays Guid.Empty until a deposit id is assigned.
        /// </summary>
        private Guid _depositId = Guid.Empty;

        /// <summary>
        /// The creation time starts at DateTime.MinValue and stays there until a value is assigned.
        /// </summary>
        private DateTime _creationTime = DateTime.MinValue;

        private int _minutesElapsed;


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

        public DateTime CreationTime
        {
            get { return _creationTime; }
            set { _creationTime = value; }
        }


        public int MinutesElapsed
        {
            get { return _minutesElapsed; }
            set { _minutesElapsed = value; }
        }
    }
}
