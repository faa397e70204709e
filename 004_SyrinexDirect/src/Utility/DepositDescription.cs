using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// A deposit and the description its user gave it, as the deposit service lists them by date.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class DepositDescription
    {
        public Guid DepositId { get; set; }
        public string Description { get; set; }
    }
}
