/*
 * An XML-serializable batch of capture items submitted for merchant approval, with its own id,
 * time and deposit. The item count is derived from the Items list.
 */
namespace Syrinex.Direct.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [Serializable()]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class MerchantApprovalSubmission
    {
        #region Declarations

        /// <summary>
        /// Each new instance gets a fresh id and the local time; deserialization then replaces them
        /// through the setters.
        /// </summary>
        private Guid _submissionId = Guid.NewGuid();
        private DateTime _submissionDate = DateTime.Now;
        private MerchantTransmission _merchantDeposit;
        private List<CaptureItemBase> _items = new List<CaptureItemBase>();

        #endregion Declarations

        #region Constructors

        public MerchantApprovalSubmission()
        {

        }

        #endregion Constructors

        #region Properties

        public Guid SubmissionId
        {
            get { return _submissionId; }
            set { _submissionId = value; }
        }
        public DateTime SubmissionDate
        {
            get { return _submissionDate; }
            set { _submissionDate = value; }
        }
        public int SubmissionItemCount
        {
            get { return _items.Count; }
            // A value read from XML is discarded, so the count always reflects Items.
            set { } //for serialization to work you'll need a setter
        }

        public MerchantTransmission MerchantDeposit
        {
            get { return _merchantDeposit; }
            set { _merchantDeposit = value; }
        }
        /// <summary>
        /// Registering the derived types lets Items hold PhysicalItem and VirtualItem objects and
        /// serialize each under its own element name.
        /// </summary>
        [XmlArray("Items")]
        [XmlArrayItem(typeof(CaptureItemBase))]
        [XmlArrayItem(typeof(PhysicalItem))]
        [XmlArrayItem(typeof(VirtualItem))]
        public List<CaptureItemBase> Items
        {
            get { return _items; }
            // Items can be replaced with any list; setting it to null makes SubmissionItemCount
            // throw.
            set { _items = value; }
        }

        #endregion Properties
    }
}
