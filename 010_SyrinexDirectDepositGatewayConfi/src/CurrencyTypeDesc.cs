/*
 * Supported currencies; each Description attribute supplies the label shown alongside the code.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public enum CurrencyTypeDesc
    {
        [Description("USD - US Dollars")] USD,
        [Description("CAD - Canadian Dollars")] CAD
    }
}
