/*
 * Carries one PWord email request as plain data: the user name, an encrypted PWord, a user scope,
 * a scope instance id and an operation type, with no logic or defaults.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
    public class PWordEmailRequest
    {
        public string EncryptedPWord { get; set; }
        public string Username { get; set; }
        public UserScope Scope { get; set; }
        public PwordOperationType Operation { get; set; }
        public Guid ScopeInstanceId { get; set; }
    }  
}
