/*
 * Wraps one message for transport, together with the time it was sent and the capture server name.
 * The XmlElement attributes list each message subclass the serializer may meet in Content, each
 * written under its own element name. The base Message comes last and covers plain messages.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    public class MessageTransmission
    {
        private Message _content;
        /// <summary>
        /// MinValue means the message has not been sent yet; IsUploaded and
        /// MessageEngine.TransmitMessage both test for it.
        /// </summary>
        protected DateTime _transmissionDate = DateTime.MinValue;
        protected string _CaptureServerName = string.Empty;

        public MessageTransmission()
        {
        }

        public MessageTransmission(Message message)
            : this()
        {
            this.Content = message;
        }

        /// <summary>
        /// Keeps a send time that is already known, since MessageEngine stamps only a date that is
        /// still MinValue.
        /// </summary>
        public MessageTransmission(Message message, DateTime transmissionDate)
            : this(message)
        {
            _transmissionDate = transmissionDate;
        }

		public string CaptureServerName
		{
			get { return _CaptureServerName; }
			set { _CaptureServerName = value; }
		}

        public DateTime TransmissionDate
        {
            get { return _transmissionDate; }
            set { _transmissionDate = value; }
        }


        [XmlElement(typeof(RescanMessage)),
        XmlElement(typeof(RescanRequestCompleteMessage)),
        XmlElement(typeof(RescanRequestRejectMessage)),
        XmlElement(typeof(RescanRequest)),

        XmlElement(typeof(ImageRetransmitRequestCompleteMessage)),
        XmlElement(typeof(ImageRetransmitRequestRejectMessage)),
        XmlElement(typeof(ImageRetransmitRequest)),

        XmlElement(typeof(ApprovalAuditMessage)),

        XmlElement(typeof(StageUpdateMessage)),
        XmlElement(typeof(StatusUpdateMessage)),
        XmlElement(typeof(HealthCheckMessage)),

        XmlElement(typeof(RunRetransmitRequestCompleteMessage)),
        XmlElement(typeof(RunRetransmitRequestRejectMessage)),
        XmlElement(typeof(RunRetransmitRequest)),

        XmlElement(typeof(Message)),

        ]
        public Message Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// True once any transmission date is set, for example when MessageEngine accepts the
        /// message.
        /// </summary>
        public bool IsUploaded
        {
            get { return this.TransmissionDate != DateTime.MinValue; }
        }
    }
}
