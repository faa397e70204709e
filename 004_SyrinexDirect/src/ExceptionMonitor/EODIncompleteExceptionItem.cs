/*
 * Holds one row of end-of-day incomplete exception data, naming the institution, group and branch
 * involved; the XmlType and Serializable attributes let it travel through XML and binary
 * serialization, which is why each field has a public read/write property.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Summary description for EODIncompleteExceptionItem.
    /// </summary>
    /// <revisions>
    ///     2006.1: SR081 : Configurable Column Sort Sequence
    /// </revisions>
    [XmlType(Namespace = "http://schemas.solnero.com/direct/exceptionmonitor")]
    [Serializable]
    public class EODIncompleteExceptionItem : IInstitutionName
    {
        // Custom items.
        private string _institution = string.Empty;

        /// <summary>
        /// Starts as an empty string, like the other two fields, so a reader of an item that was
        /// never filled gets an empty string rather than null.
        /// </summary>
        private string _group = string.Empty;

        private string _branch = string.Empty;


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
    }
}
