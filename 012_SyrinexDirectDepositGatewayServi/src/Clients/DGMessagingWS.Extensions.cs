/*
 * Lets callers pass a MessageTransmission object directly: it is serialized to XML with ToXml and
 * sent through the string-based TransmitMessage on the messaging service.
 */
using Syrinex.Direct.DepositGateway.Services.DGMessaging;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Services.Clients
{
    public static class MessagingExtensions 
    {
        public static MessageSubmissionStatus TransmitMessage(this IDGMessaging svc, MessageTransmission transmission)
        {
            return svc.TransmitMessage(transmission.ToXml<MessageTransmission>());
        }
    }
}
