/*
 * Holds the outcome of a duplicate check as an XML-serializable object: a duplicate flag, the
 * request and earlier item ids, and an institution name.
 */
namespace Syrinex.Direct.Utility
{
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable()]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    [DebuggerDisplay("IsDuplicate = {IsDuplicate}, PreviousItemId = {PreviousItemId}, Institution = {Institution}")]
    public class EnterpriseDuplicateResults : ICloneable
    {
        #region Properties

        public bool IsDuplicate { get; set; }
        public Guid RequestId { get; set; }
        public Guid PreviousItemId { get; set; }
        public string Institution { get; set; }

        #endregion Properties

        #region Public Methods

        public object Clone()
        {
            // This is a shallow copy, but every field is a bool, a Guid or an immutable string, so
            // the clone shares nothing that can change.
            return this.MemberwiseClone();
        }

        #endregion Public Methods
    }
}
