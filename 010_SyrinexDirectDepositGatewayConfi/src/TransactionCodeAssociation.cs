/*
 * Holds the transaction codes an ATM profile assigns to item types as XML-serializable objects,
 * gathered in a list that the collection wraps.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// The transaction code an ATM profile gives an item type.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class TransactionCodeAssociation
    {
        public Guid TransactionCodeAssociationId { get; set; } = Guid.Empty;
        public string ItemType { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Code { get; set; } = string.Empty;
    }

    /// <summary>
    /// The transaction code associations of an ATM profile.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class TransactionCodeAssociationCollection
    {
        public TransactionCodeAssociationCollection()
        {
        }

        public TransactionCodeAssociationCollection(TransactionCodeAssociationCollection copy)
        {
            // Makes a new list holding the same association objects: adding or removing in the
            // copy leaves the original alone, but editing an association changes both. A null copy
            // throws.
            CodeAssociationList = new List<TransactionCodeAssociation>(copy.CodeAssociationList);
        }

        public List<TransactionCodeAssociation> CodeAssociationList { get; set; } = new List<TransactionCodeAssociation>();
    }
}
