/*
 * Extension methods that send branch end-of-day and health check messages through an IDGMessaging
 * service, choosing the payload or the service call from the input.
 */
using System;
using System.Xml;

using Syrinex.Direct.DepositGateway.Services.Clients;
using Syrinex.Direct.DepositGateway.Services.DGMessaging;
using Syrinex.Direct.DepositGateway.Common;

namespace Syrinex.Direct.DepositGateway.Services.BranchProxy
{
    public static class BranchProxyUtil
    {
        public static void TransmitEndOfDayMessage(this IDGMessaging service, Guid branchId, XmlNode doc)
        {
            BranchEndOfDayMessage eodMessage = new BranchEndOfDayMessage();
            eodMessage.BranchId = branchId;
            const string BranchIdXpath = "/Message/BranchId";
            // The raw XML becomes the message body only when the document has no /Message/BranchId
            // node; otherwise the body stays unset.
            if (doc.SelectSingleNode(BranchIdXpath) == null)
            {
                eodMessage.MessageBody = doc.InnerXml;
            }
            const string ProcessingDateXpath = "/Message/Content/EndOfDaySummary/ProcessingDate";
            var processingDateNode = doc.SelectSingleNode(ProcessingDateXpath);
            // Without a processing date nothing is sent at all, and DateTime.Parse throws on text
            // it cannot read.
            if (processingDateNode != null)
            {
                eodMessage.ProcessingDate = DateTime.Parse(processingDateNode.InnerText);
                service.TransmitEndOfDayMessage(eodMessage);
            }
        }

        public static void TransmitHealthCheck(this IDGMessaging service, BranchHealthCheckMessage branchHealthCheck, DirectClientApplication origin)
        {
            // Health checks from the branch capture client go to the client-specific call; every
            // other origin uses the general one.
            if (origin == DirectClientApplication.DirectBranchCaptureClient)
            {
                service.TransmitClientHealthCheckMessage(branchHealthCheck);
            }
            else
            {
                service.TransmitHealthCheckMessage(branchHealthCheck);
            }
        }
    }
}
