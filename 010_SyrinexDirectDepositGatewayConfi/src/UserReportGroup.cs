using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// A report group (merchant or branch group) whose reports a user receives.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class UserReportGroup
    {
        public string Username { get; set; } = string.Empty;
        public Guid ClientGroupId { get; set; } = Guid.Empty;
        public string ClientGroupName { get; set; } = string.Empty;
        public string ClientGroupType { get; set; } = string.Empty;
    }

    /// <summary>
    /// How often, when and where a user's merchant reports are e-mailed; only the time of day of SendTime counts.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class UserReportEmailPreferences
    {
        public string Username { get; set; } = string.Empty;
        public string MerchantName { get; set; } = string.Empty;
        public string UserEmail { get; set; } = string.Empty;
        public DateTime SendTime { get; set; }
        public ReportEmailFrequency EmailFrequency { get; set; } = ReportEmailFrequency.None;
        public ReportType ReportType { get; set; }
    }
}
