/*
 * Holds the data of an institution's XAA billing export: its settings class and the class of one
 * export row. The settings class derives from ConfigurationObjectBase; XmlSerializer needs its
 * public parameterless constructor, while the internal one passes an ObjectState to the base. Each
 * row repeats the configuration id and billing organization and carries one service code with its
 * volume.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// An institution's XAA billing export settings: the organization, the start day and the service code of each billed count.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class XAABillingExportConfiguration : ConfigurationObjectBase
    {
        public XAABillingExportConfiguration()
        {
        }

        /// <summary>
        /// Passes the given ObjectState to ConfigurationObjectBase; only code in this assembly can
        /// call it.
        /// </summary>
        internal XAABillingExportConfiguration(ObjectState state)
            : base(state)
        {
        }

        /// <summary>
        /// Defaults to Guid.Empty, and every string setting defaults to empty rather than null.
        /// </summary>
        public Guid XAABillingExportConfigurationId { get; set; } = Guid.Empty;
        public string BillingOrganization { get; set; } = string.Empty;
        public string BillingStartDay { get; set; } = string.Empty;
        public string NewMerchantFeeServiceCode { get; set; } = string.Empty;
        public string ActiveMerchantsServiceCode { get; set; } = string.Empty;
        public string AccountsServiceCode { get; set; } = string.Empty;
        public string UsersServiceCode { get; set; } = string.Empty;
        public string LocationsServiceCode { get; set; } = string.Empty;
        public string DepositsServiceCode { get; set; } = string.Empty;
        public string DebitItemsServiceCode { get; set; } = string.Empty;
        public string Source { get; set; } = string.Empty;
    }

    /// <summary>
    /// One row of the XAA billing export: a volume of one service code for a merchant of an institution.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class XAABillingReportData
    {
        /// <summary>
        /// Unlike the settings, these properties have no initializers, so strings start null and
        /// Guids start as Guid.Empty.
        /// </summary>
        public Guid InstitutionId { get; set; }
        public string InstitutionName { get; set; }
        public Guid XAABillingExportConfigurationId { get; set; }
        public string SourceCode { get; set; }
        public string MerchantId { get; set; }
        public string MerchantName { get; set; }
        public string EffectiveDate { get; set; }
        public string BillingOrganization { get; set; }
        public string BillingAccount { get; set; }
        public string ServiceCodeType { get; set; }
        public string ServiceCode { get; set; }
        public int Volume { get; set; }
        public DateTime CutOffDate { get; set; }
        public DateTime MerchantLiveDate { get; set; }
    }
}
