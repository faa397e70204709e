/*
 * Merchant user roles as bit flags, so one value can hold several roles; Description gives each a
 * display name.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable,Flags, XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum MerchantRoles
    {
        [Description("None")]None = 0,
        /// <summary>
        /// Each role owns one bit: Supervisor plus Reviewer is 2 | 4 = 6, and a check tests (value
        /// &amp; MerchantReviewer) != 0.
        /// </summary>
        [Description("Administrator")]MerchantAdministrator = 1,
        [Description("Supervisor")]MerchantSupervisor = 2,
        [Description("Reviewer")]MerchantReviewer = 4,
        [Description("Depositor")]MerchantDepositor = 8,
        [Description("Operator")]MerchantOperator = 16,
        [Description("Approver")]MerchantApprover = 32,
        [Description("Assessor")]MerchantAssessor = 64,
        [Description("Deposit Manager")]DepositManager = 128,
        [Description("File Upload")]MerchantDepositFileUpload = 256
    }
}
