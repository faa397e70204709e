/*
 * Dashboard roles at FI level, numbered in sequence rather than as flags, so one value names one
 * role; FIAdministrator is 0 and the default, FIBranchUserAdmin is 7.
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
    public enum DashboardFIRoles
    {
        FIAdministrator = 0,
        FIMerchantCSR,
        FIBranchCSR,
        FIReportUser,
        FILimitedMerchantCSR,
        FILimitedBranchCSR,
        FIMerchantUserAdmin,
        FIBranchUserAdmin
    }
}
