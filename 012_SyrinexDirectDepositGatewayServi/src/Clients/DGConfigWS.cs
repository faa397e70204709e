/*
 * Exposes the generated configuration web-service proxy through the IDGConfig interface without
 * adding members.
 */
using Syrinex.Direct.DepositGateway.Services.DGConfig;

namespace Syrinex.Direct.DepositGateway.Services.Clients
{
    public class DGConfigWS : DGConfigWebService, IDGConfig  { }
}
