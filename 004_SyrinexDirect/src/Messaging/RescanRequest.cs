/*
 * Asks for an item to be rescanned, keeping the item and the instructions in an internal content
 * object that starts with default instructions. Equality and hashing go by message Id only.
 */
using System;
using System.Xml.Serialization;

using Syrinex.Direct.Common;

namespace Syrinex.Direct.Messaging
{
    public class RescanRequest : Message
    {
        private RescanRequestContent _content = new RescanRequestContent();

        private DateTime _processingDate = DateTime.MinValue;

        public RescanRequest()
        {
        }

        /// <summary>
        /// The XmlElement attributes let the item serialize as either a physical or a virtual item.
        /// </summary>
        [XmlElement(typeof(PhysicalItem)),
        XmlElement(typeof(VirtualItem))]
        public CaptureItemBase Item
        {
            get { return _content.Item; }
            set { _content.Item = value; }
        }

        public DateTime ProcessingDate
        {
            get { return _processingDate; }
            set { _processingDate = value; }
        }

        public string Instructions
        {
            get { return _content.Instructions; }
            set { _content.Instructions = value; }
        }

        public override bool Equals(object obj)
        {
            // Two requests with the same Id are equal even if their other fields differ.
            return obj is RescanRequest && this.Id == (obj as RescanRequest).Id;
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }
    }
}
