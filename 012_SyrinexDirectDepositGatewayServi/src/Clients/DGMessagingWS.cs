/*
 * Exposes the generated messaging web-service proxy through the IDGMessaging interface without
 * adding members.
 */
using Syrinex.Direct.DepositGateway.Services.DGMessaging;

namespace Syrinex.Direct.DepositGateway.Services.Clients
{
    public class DGMessagingWS : DGMessagingWebService, IDGMessaging { }
}
