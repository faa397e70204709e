/*
 * Serializable record of one deposit audit entry. It holds the deposit's id, description and
 * total, the account, institution, source and user it came from, and the event type with its
 * details as an XML string.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    [Serializable]
    [XmlType(Namespace = DirectNamespace.Direct)]
    public class AuditDeposit
    {
        public Guid DepositId { get; set; }
        public string DepositDescription { get; set; }
        public decimal DepositTotal { get; set; }

        public string ApplicationName { get; set; }
        public Guid AccountId { get; set; }
        public Guid InstitutionId { get; set; }
        public string SourceGroup { get; set; }
        public string SourceName { get; set; }
        public string SourceLocation { get; set; }
        public string UserName { get; set; }

        public DepositAuditEvent EventType { get; set; }
        public string DetailsXml { get; set; }
    }
}
