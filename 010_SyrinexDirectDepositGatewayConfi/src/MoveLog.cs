/*
 * Records one move run: the entry type, the source and destination names, the move details, the
 * moved entries, dates, a restored flag, and total and success counts. Details can be read from
 * and written to XML only for merchant moves.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class MoveLog
    {
        #region Data Members

        private int _moveId;

        #endregion Data Members

        #region Properties

        public int MoveId
        {
            get { return _moveId; }
            set { _moveId = value; }
        }

        public ConfigObjectType ListEntryType { get; set; }

        public string SourceInstitutionName { get; set; }

        public string SourceGroupName { get; set; }

        public string DestinationInstitutionName { get; set; }

        public string DestinationGroupName { get; set; }

        public MoveDetails Details { get; set; }

        public List<MoveListEntry> EntryList { get; set; }

        public DateTime MoveDate { get; set; }

        public bool WasRestored { get; set; }

        public DateTime? RestoreDate { get; set; }

        public int Total { get; set; }

        public int Success { get; set; }

        #endregion Properties

        #region Public Method

        public void ReadDetailsFromXml(string xml, ConfigObjectType entryType)
        {
            // Only merchant details can be read. Any other entry type throws a plain Exception
            // with the message "Unsupported Entity type" and leaves Details unchanged.
            if (entryType == ConfigObjectType.Merchant)
            {
                Details = Utility.XmlFactory.FromXmlString<MerchantMoveDetails>(xml);
            }
            else
            {
                throw new Exception("Unsupported Entity type");
            }
        }

        public string WriteDetailsToXml(ConfigObjectType entryType)
        {
            // Merchant details are written as MerchantMoveDetails. For any other entry type this
            // returns an empty string rather than throwing, unlike ReadDetailsFromXml.
            if (entryType == ConfigObjectType.Merchant)
            {
                return Utility.XmlFactory.ToXmlString<MerchantMoveDetails>(Details);
            }
            return string.Empty;
        }

        #endregion Public Method
    }
}
