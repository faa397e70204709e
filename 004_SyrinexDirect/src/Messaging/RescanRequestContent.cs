/*
 * Payload of a rescan request: the item to rescan, serializable as physical or virtual, and
 * instructions text that defaults to a fixed prompt telling the user to rescan the item and click
 * complete.
 */
using System.Xml.Serialization;

using Syrinex.Direct.Common;

namespace Syrinex.Direct.Messaging
{
    public class RescanRequestContent : MessageContent
    {
        private CaptureItemBase _item;

        private string _instructions = "Please rescan this item, details are provided below. Click the complete button after you have scanned the item.";

        [XmlElement(typeof(PhysicalItem)),
        XmlElement(typeof(VirtualItem))]
        public CaptureItemBase Item
        {
            get { return this._item; }
            set { this._item = value; }
        }

        public string Instructions
        {
            get { return _instructions; }
            set { _instructions = value; }
        }
    }
}
