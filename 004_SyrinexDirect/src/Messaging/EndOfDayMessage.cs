/*
 * Carries end-of-day data as a raw XML node, together with the processing date it applies to, on
 * top of the common message fields.
 */
using System;
using System.Xml;

namespace Syrinex.Direct.Messaging
{
    public class EndOfDayMessage : Message
    {
        private XmlNode _clientContent;
        private DateTime _processingDate;

        public EndOfDayMessage()
        {
        }

        /// <summary>
        /// Keeps the node reference as given; ProcessingDate stays at its default until it is set.
        /// </summary>
        public EndOfDayMessage(XmlNode clientContent)
        {
            this._clientContent = clientContent;
        }


        public XmlNode ClientContent
        {
            get { return _clientContent; }
            set { _clientContent = value; }
        }

        public DateTime ProcessingDate
        {
            get { return _processingDate; }
            set { _processingDate = value; }
        }
    }
}
