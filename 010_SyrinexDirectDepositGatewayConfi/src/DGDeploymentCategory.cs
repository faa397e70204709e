/*
 * Names the two deployment kinds as string constants. All lists them in order, Direct Branch then
 * Direct Merchant, for callers that enumerate or check them.
 */
using System.Xml.Serialization;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// List of deployments available for Direct Gateway
    /// </summary> 
    public static class DGDeploymentCategory
    {
        public const string DirectBranch = "Direct Branch";
        public const string DirectMerchant = "Direct Merchant";

        public static readonly string[] All = new string[] { DirectBranch, DirectMerchant };
    }
}
