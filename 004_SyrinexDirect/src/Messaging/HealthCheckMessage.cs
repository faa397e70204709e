/*
 * Reports a client's state under its client id and IP address: the ids of messages processed and
 * transmitted, runs in progress, run records awaiting upload or already transmitted, and deposit
 * status details as XML.
 */
using System;

using Syrinex.Direct.Common;
using System.Xml;

namespace Syrinex.Direct.Messaging
{
    public class HealthCheckMessage : Message
    {
        public const int HealthCheckInterval = 900;

        public System.Guid[] MessagesProcessed;

        public System.Guid[] MessagesTransmitted;

        public System.Guid[] RunsInProcess;

        public RunRecord[] RunsAwaitingUpload;

        public TransmittedRunRecord[] RunsTransmitted;
        public XmlNode DepositStatusDetails;
        public HealthCheckMessage() { }

        public Guid ClientId { get; set; }

        public string IPAddress { get; set; }
    }
}
