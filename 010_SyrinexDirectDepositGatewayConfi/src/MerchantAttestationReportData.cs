/*
 * Carries one flat, XML-serializable row of merchant attestation report data, naming the
 * institution, merchant group and merchant by id and name. The start date, survey interval and
 * one-response flag are kept as strings, not parsed types.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class MerchantAttestationReportData
{
    public Guid InstitutionId { get; set; }
    public String InstitutionName { get; set; }
    public Guid MerchantGroupId { get; set; }
    public String MerchantGroupName { get; set; }
    public Guid MerchantId { get; set; }
    public String MerchantName { get; set; }
    public String MerchantDisplayName { get; set; }
    public String StartDate { get; set; }
    public String SurveyInterval { get; set; }
    public String OnlyOneResponseRequired { get; set; }
}
