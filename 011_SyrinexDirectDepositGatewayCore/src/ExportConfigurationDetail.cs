/*
 * Abstract, memberless base type that ExportConfiguration holds as its format-specific detail,
 * with IV and X937 subclasses.
 */
#region Using Directives
using System.Xml.Serialization;

using Syrinex.Direct.DepositGateway;
#endregion

namespace Syrinex.Direct.DepositGateway.Core
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/core")]
    public abstract class ExportConfigurationDetail
    {
        #region Constructors

        protected ExportConfigurationDetail()
        {
        }

        #endregion
    }
}
