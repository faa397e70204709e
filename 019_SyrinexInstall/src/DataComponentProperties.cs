/*
 * Component properties for a database component: the schema version in a DBVersion element and the
 * SQL scripts as Script items, both non-null from the start. DataProperties is the type name
 * written for this subclass where a ComponentProperties is expected.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    [XmlType("DataProperties")]
    public class DataComponentProperties : ComponentProperties
    {
        private DBVersionInfo _version = new DBVersionInfo();
        private List<Script> _sqlScripts = new List<Script>();

        public DataComponentProperties() : base() { }

        [XmlElement("DBVersion")]
        public DBVersionInfo Version
        {
            get { return _version; }
            set { _version = value; }
        }

        [XmlArrayItem("Script", IsNullable = false)]
        public List<Script> SqlScripts
        {
            get { return _sqlScripts; }
            set { _sqlScripts = value; }
        }
    }
}
