/*
 * Exposes the generated deposit web-service proxy through the IDGDeposit interface without adding
 * members.
 */
using Syrinex.Direct.DepositGateway.Services.DGDeposit;

namespace Syrinex.Direct.DepositGateway.Services.Clients
{
    public class DGDepositWS : DGDepositWebService, IDGDeposit { }
}
