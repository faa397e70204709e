/*
 * Carries one branch health-check exception as plain properties for XML serialization: the
 * institution, group and branch names, the last health check as text, and the minutes elapsed.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Serializeable class to test
    /// </summary>
    [XmlType(Namespace="http://schemas.solnero.com/direct/exceptionmonitor")]
    [System.Serializable]
    public class BranchHealthCheckExceptionItem:IInstitutionName
    {
        /// <summary>
        /// Each string field starts empty rather than null, so getters return an empty string until
        /// something is assigned.
        /// </summary>
        private string _institution=string.Empty;

        public string Institution
        {
            get { return _institution; }
            set { _institution = value; }
        }

        private string _group = string.Empty;

        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }
        private string _branch=string.Empty;

        public string Branch
        {
            get { return _branch; }
            set { _branch = value; }
        }

        /// <summary>
        /// Kept as a string, so no date parsing or format check happens here.
        /// </summary>
        private string _lastHealthcheck=string.Empty;

        public string LastHealthcheck
        {
            get { return _lastHealthcheck; }
            set { _lastHealthcheck = value; }
        }
        /// <summary>
        /// Left at 0 until set.
        /// </summary>
        private int _minutesElapsed;

        public int MinutesElapsed
        {
            get { return _minutesElapsed; }
            set { _minutesElapsed = value; }
        }
    }
}
