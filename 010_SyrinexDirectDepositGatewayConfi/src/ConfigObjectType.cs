/*
 * Identifies which kind of configuration object a value refers to, serialized under the config XML
 * namespace; Unknown is 0, so an unset field reads as Unknown.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum ConfigObjectType
    {
        Unknown = 0,
        /// <summary>
        /// Values after Unknown count up by one in declaration order, so inserting a member shifts
        /// every later number; Institution is 1 and Tasks is 32.
        /// </summary>
        Institution,
        MerchantGroup,
        Merchant,
        MerchantAccount,
        MerchantLocation,
        BranchGroup,
        Branch,
        Scanner,
        IqaConfiguration,
        DeviceConfiguration,
        DisplayConfiguration,
        Notification,
        BranchProfile,
        Dashboard,
        DashboardNotificationGroup,
        DashboardAlertGroup,
        DashboardAlertMessage,
        DashboardMonitor,
        ATMProfile,
        ATMVendor,
        UserRole,
        ApprovalProfile,
        User,
        FIRejectReason,
        DuplicateHistory,
        DepositGroups,
        ExportConfigurations,
        ProcessingDateConfigurations,
        Packages,
        Configurations,
        Groups,
        Tasks
    }
}
