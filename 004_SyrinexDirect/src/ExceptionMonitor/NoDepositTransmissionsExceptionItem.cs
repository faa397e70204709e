/*
 * Holds one row for the no deposit transmissions exception: the institution, group and branch, and
 * the minutes elapsed. It is a serializable data holder with public read/write properties.
 * MinutesElapsed starts at 0 and is stored as given, with no range check.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Summary description for NoDepositTransmissionsExceptionItem.
    /// </summary>
    /// <revisions>
    ///     2006.1: SR081 : Configurable Column Sort Sequence
    /// </revisions>
    [XmlType(Namespace = "http://schemas.solnero.com/direct/exceptionmonitor")]
    [Serializable]
    public class NoDepositTransmissionsExceptionItem : IInstitutionName
    {
        // Custom elements.
        private string _institution = string.Empty;

        /// <summary>
        /// All three name fields start as empty strings rather than null.
        /// </summary>
        private string _group = string.Empty;

        private string _branch = string.Empty;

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

        public int MinutesElapsed
        {
            get { return _minutesElapsed; }
            set { _minutesElapsed = value; }
        }
    }
}
