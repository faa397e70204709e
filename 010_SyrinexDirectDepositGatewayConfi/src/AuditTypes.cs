/*
 * Holds one audit type as an integer id, an audit type name and a client type name, with XML
 * serialization in the shared configuration namespace and a debugger display showing all three
 * values.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	/// <summary>
	/// A singular audit type
	/// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.imaging.example/direct/depositgateway/config")]
    [DebuggerDisplay("AuditTypeId={AuditTypeId} AuditTypeName={AuditTypeName} ClientTypeName={ClientTypeName}")]
    public class AuditTypes
    {
       private int _auditTypeId;
       public int AuditTypeId
       {
           get { return _auditTypeId; }
           set { _auditTypeId = value; }
       }

       public string AuditTypeName
       {
           get { return _auditTypeName; }
           set { _auditTypeName = value; }
       }

       public string ClientTypeName
       {
           get { return _clientTypeName; }
           set { _clientTypeName = value; }
       }

       /// <summary>
       /// Both names start as empty strings rather than null.
       /// </summary>
       string _auditTypeName = string.Empty;
       string _clientTypeName = string.Empty;
    }
}
