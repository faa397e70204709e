/*
 * Describes a move from one institution and group pair to another, with MerchantMoveDetails adding
 * the settings for merchant moves. The base class holds the four source and destination ids. The
 * derived class adds naming, ticket, account, transaction code, serial, conversion and routing
 * settings, plus a clone.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    #region MoveDetails

    /// <summary>
    /// XmlInclude lets XmlSerializer write and read a MerchantMoveDetails instance held in a member
    /// typed as MoveDetails, such as MoveLog.Details.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    [XmlInclude(typeof(MerchantMoveDetails))]
    public class MoveDetails
    {
        public Guid SourceInstitutionId { get; set; }

        public Guid SourceGroupId { get; set; }

        public Guid DestinationInstitutionId { get; set; }

        public Guid DestinationGroupId { get; set; }

    }

    #endregion

    #region MerchantMoveDetails

    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class MerchantMoveDetails : MoveDetails, ICloneable
    {
        public bool AllowDuplicateMerchantNames { get; set; }

        public string VirtualBatchTicketType { get; set; }

        public string VirtualDepositTicketType { get; set; }

        public string AccountField { get; set; }

        public string TranCode { get; set; }

        public string Serial { get; set; }

        public AccountConversionOption AccountConversionOption { get; set; }

        public InstitutionRoutingNumber RoutingNumber { get; set; }

        public object Clone()
        {
            MerchantMoveDetails c = new MerchantMoveDetails();
            c.SourceGroupId = SourceGroupId;
            c.SourceInstitutionId = SourceInstitutionId;
            c.DestinationGroupId = DestinationGroupId;
            c.DestinationInstitutionId = DestinationInstitutionId;
            c.AllowDuplicateMerchantNames = AllowDuplicateMerchantNames;
            c.VirtualBatchTicketType = VirtualBatchTicketType;
            c.VirtualDepositTicketType = VirtualDepositTicketType;
            c.AccountField = AccountField;
            c.TranCode = TranCode;
            c.Serial = Serial;
            c.AccountConversionOption = this.AccountConversionOption;
            // The routing number is cloned only when present, so a null source leaves the copy's
            // property null. AccountConversionOption and the strings are assigned directly rather
            // than cloned.
            if (RoutingNumber != null)
            {
                c.RoutingNumber = RoutingNumber.Clone() as InstitutionRoutingNumber;
            }

            return c;
        }
    }

    #endregion
}
