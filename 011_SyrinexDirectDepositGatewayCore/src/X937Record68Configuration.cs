/*
 * Plain settings object for an X937 record 68, held by ExportConfigurationDetailX937. It holds a
 * CreateRecord68 switch, a user field, an owner id indicator, an owner id and its modifier, a
 * record format type and version, and a coupon export flag.
 */
#region Using Directives
using System.Xml.Serialization;

using Syrinex.Direct.DepositGateway;
#endregion

namespace Syrinex.Direct.DepositGateway.Core
{
    /// <summary>
    /// Has no constructor or XmlType attribute, so a new instance has false flags, empty strings
    /// and zero numbers; ExportConfigurationDetailX937 starts from such an instance.
    /// </summary>
    public class X937Record68Configuration
    {
        /// <summary>
        /// Off by default; the other fields are stored whatever this flag holds, since nothing here
        /// ties them to it.
        /// </summary>
        private bool _createRecord68;

        private string _userField = string.Empty;
        private int _ownerIdIndicator;
        private string _ownerId = string.Empty;
        private string _ownerIdModifier = string.Empty;        
        private string _recordFormatType = string.Empty;
        private int _formatTypeVersion;
        private bool _enableCouponExport;

        public bool CreateRecord68
        {
            get { return _createRecord68; }
            set { _createRecord68 = value; }
        }

        public string UserField
        {
            get { return _userField; }
            set { _userField = value; }
        }

        public int OwnerIdIndicator
        {
            get { return _ownerIdIndicator; }
            set { _ownerIdIndicator = value; }
        }

        public string OwnerId
        {
            get { return _ownerId; }
            set { _ownerId = value; }
        }

        public string OwnerIdModifier
        {
            get { return _ownerIdModifier; }
            set { _ownerIdModifier = value; }
        }

        public string RecordFormatType
        {
            get { return _recordFormatType; }
            set { _recordFormatType = value; }
        }

        public int FormatTypeVersion
        {
            get { return _formatTypeVersion; }
            set { _formatTypeVersion = value; }
        }

        public bool EnableCouponExport
        {
            get { return _enableCouponExport; }
            set { _enableCouponExport = value; }
        }

    }
}
