/*
 * Serializable property name paired with its old and current string values.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    [Serializable]
    [XmlType(Namespace = DirectNamespace.Direct)]
    public class AuditProperty
    {
        public String OldValue { get; set; }
        public String CurrentValue { get; set; }
        public String Name { get; set; }
    }
}
