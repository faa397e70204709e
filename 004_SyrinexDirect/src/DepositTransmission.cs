/*
 * Bundles one Deposit with its captured items for sending, stamping each new instance with a fresh
 * TransmissionId and the local time of creation.
 */
namespace Syrinex.Direct
{

    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Use this class for handling a deposit and its items, as in Merchant Data Service
    /// This is the data sent to the MDS server
    /// </summary>
    [XmlType(Namespace = DirectNamespace.Direct)]
    public class DepositTransmission
    {
        private Guid _transmissionId = Guid.NewGuid();
        private DateTime _tranmissionDate = DateTime.Now;
        private Deposit _deposit;
        private List<CaptureItemBase> _items = new List<CaptureItemBase>();

        public Guid TransmissionId
        {
            get { return _transmissionId; }
            set { _transmissionId = value; }
        }

        public DateTime TranmissionDate
        {
            get { return _tranmissionDate; }
            set { _tranmissionDate = value; }
        }

        /// <summary>
        /// Reports the current Items count, so it cannot disagree with the list, and throws if
        /// Items was set to null. Its empty setter lets XmlSerializer write it while ignoring any
        /// value read back.
        /// </summary>
        public int TransmissionItemCount
        {
            get { return _items.Count; }
            set { }
        }

        public Deposit Deposit
        {
            get { return _deposit; }
            set { _deposit = value; }
        }

        /// <summary>
        /// Naming the base and both derived item types lets each list entry be written and read
        /// back as its own type.
        /// </summary>
        [XmlArray("Items")]
        [XmlArrayItem(typeof(CaptureItemBase))]
        [XmlArrayItem(typeof(PhysicalItem))]
        [XmlArrayItem(typeof(VirtualItem))]
        public List<CaptureItemBase> Items
        {
            get { return _items; }
            set { _items = value; }
        }

    }
}
