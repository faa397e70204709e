/*
 * Pairs any serialized value with a Version string; ApprovalProfile writes its criteria inside one
 * and reads back only Content.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = ConfigNamespace.Value)]
    [System.Diagnostics.DebuggerDisplay("Content={Content} Version={Version}")]
    public class SerializationContainer<T>
    {
        public T Content { get; set; }
        public String Version { get; set; }
    }
}
