/*
 * Dashboard roles at ASP level, numbered from 0 in order; ASPMonitor is 0 and the default,
 * ASPLimitedMerchantCSR is 4.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Control Dashboard User Role
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum DashboardASPRoles
    {
        ASPMonitor = 0,
        ASPMerchantCSR,
        ASPBranchCSR,
        ASPReportUser,
        ASPLimitedMerchantCSR
    }
}
