/*
 * Holds a flattened view of an ATM profile together with related configuration. It has the
 * profile's Guid links, capture profile and profile names, four ticket strings, Id1 to Id4 and
 * IdName1 to IdName4, and references to a DeviceConfiguration, an ApprovalProfile and a
 * TransactionCodeAssociationCollection. Several members have the same names and types as members
 * of ATMProfile and ATMProfileProperties, but this is a separate type, and nothing here copies
 * values to or from those classes. Every member is a plain get/set property. Strings and Guids
 * start empty, and the three object references stay null until set, because the only constructor
 * leaves them untouched.
 */
using System;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = ConfigNamespace.Value)]
    public class ATMProfilesWithProperties : ConfigurationObjectBase
    {
        /// <summary>
        /// No constructor allocates these three references, so callers must assign them before
        /// dereferencing them.
        /// </summary>
        private DeviceConfiguration _captureProfileConfig;
        private ApprovalProfile _approvalProfileConfig;
        private TransactionCodeAssociationCollection _transactionCodeAssociationCollection;

        /// <summary>
        /// Guid.Empty marks an unassigned link; nothing here checks that a set value names an
        /// existing profile, group, vendor or institution.
        /// </summary>
        private Guid _atmProfileID = Guid.Empty;
        private Guid _institutionID = Guid.Empty;
        private Guid _depositGroupID = Guid.Empty;
        private Guid _vendorID = Guid.Empty;

        private String _captureProfileName = String.Empty;
        /// <summary>
        /// All four ticket strings here start empty, whereas in ATMProfileProperties the deposit
        /// and cash-in tickets start null.
        /// </summary>
        private String _viCashInTicket = String.Empty;
        private String _viDepositTicket = String.Empty;
        private String _viCashOutTicket = String.Empty;
        private String _viWithdrawalTicket = String.Empty;
        private String _profileName = String.Empty;

        /// <summary>
        /// Id1 to Id4 and IdName1 to IdName4 are eight independent strings with no logic between
        /// them; any pairing by number is up to callers.
        /// </summary>
        private String _id1 = String.Empty;
        private String _id2 = String.Empty;
        private String _id3 = String.Empty;
        private String _id4 = String.Empty;

        private String _idName1 = String.Empty;
        private String _idName2 = String.Empty;
        private String _idName3 = String.Empty;
        private String _idName4 = String.Empty;

        #region Constructors

        /// <summary>
        /// Leaves every field at its initializer; base-class setup comes from the implicit
        /// parameterless base constructor.
        /// </summary>
        public ATMProfilesWithProperties()
        {
        }
        #endregion
        #region Properties

        #region ATMProfileID


        public Guid ATMProfileID
        {
            get
            {
                return (_atmProfileID);
            }
            set
            {
                _atmProfileID = value;
            }
        }

        #endregion
        #region DepositGroupID

        public Guid DepositGroupID
        {
            get
            {
                return (_depositGroupID);
            }
            set
            {
                _depositGroupID = value;
            }
        }
        #endregion
        #region CaptureProfileName

        public string CaptureProfileName
        {
            get
            {
                return _captureProfileName;
            }
            set
            {
                _captureProfileName = value;
            }
        }
        #endregion

        #region ProfileName

        /// <summary>
        /// Independent of CaptureProfileName; setting one does not change the other.
        /// </summary>
        public string ProfileName 
        {
            get
            {
                return _profileName;
            }
            set
            {
                _profileName = value;
            }
        }

        #endregion
        #region VendorID

        public Guid VendorID
        {
            get
            {
                return _vendorID;
            }
            set
            {
                _vendorID = value;
            }
        }
        #endregion
        #region InstitutionID

        public Guid InstitutionID
        {
            get
            {
                return _institutionID;
            }
            set
            {
                _institutionID = value;
            }
        }
        #endregion

        #region VICashInTicket
        public string VICashInTicket
        {
            get
            {
                return _viCashInTicket;
            }
            set
            {
                _viCashInTicket = value;
            }
        }

        #endregion

        #region VIDepositTicket

        public string VIDepositTicket
        {
            get
            {
                return _viDepositTicket;
            }
            set
            {
                _viDepositTicket = value;
            }
        }
        #endregion

        #region VICashOutTicket

        public string VICashOutTicket
        {
            get
            {
                return _viCashOutTicket;
            }
            set
            {
                _viCashOutTicket = value;
            }
        }
        #endregion

        #region VIWithDrawalTicket

        /// <summary>
        /// This property is spelled VIWithDrawalTicket with a capital D, while ATMProfileProperties
        /// uses VIWithdrawalTicket. XmlSerializer takes element names from property names by
        /// default, so neither type reads the other's element for this value.
        /// </summary>
        public string VIWithDrawalTicket
        {
            get
            {
                return _viWithdrawalTicket;
            }
            set
            {
                _viWithdrawalTicket = value;
            }
        }

        #endregion


        #region Id1
        public string Id1
        {
            get
            {
                return _id1;
            }
            set
            {
                _id1 = value;
            }
        }
        #endregion
        #region Id2
        public string Id2
        {
            get
            {
                return _id2;
            }
            set
            {
                _id2 = value;
            }
        }
        #endregion
        #region Id3
        public string Id3
        {
            get
            {
                return _id3;
            }
            set
            {
                _id3 = value;
            }
        }
        #endregion
        #region Id4
        public string Id4
        {
            get
            {
                return _id4;
            }
            set
            {
                _id4 = value;
            }
        }
        #endregion
        #region IdName1
        public string IdName1
        {
            get
            {
                return _idName1;
            }
            set
            {
                _idName1 = value;
            }
        }
        #endregion
        #region IdName2
        public string IdName2
        {
            get
            {
                return _idName2;
            }
            set
            {
                _idName2 = value;
            }
        }
        #endregion
        #region IdName3
        public string IdName3
        {
            get
            {
                return _idName3;
            }
            set
            {
                _idName3 = value;
            }
        }
        #endregion
        #region IdName4

        public string IdName4
        {
            get
            {
                return _idName4;
            }
            set
            {
                _idName4 = value;
            }
        }
        #endregion

        #region ApprovalProfileConfig
        /// <summary>
        /// The setter stores the given instance without copying, so changes made through it are
        /// seen by every holder of that ApprovalProfile.
        /// </summary>
        public ApprovalProfile  ApprovalProfileConfig
        {
            get
            {
                return(_approvalProfileConfig);
            }
            set
            {
                this._approvalProfileConfig = value;
            }
        }
        #endregion
        #region CaptureProfile
        /// <summary>
        /// Holds a DeviceConfiguration object; nothing ties it to the CaptureProfileName string.
        /// </summary>
        public DeviceConfiguration CaptureProfileConfig
        {
            get
            {
                return(_captureProfileConfig);
            }
            set
            {
                _captureProfileConfig = value;
            }
        }
        #endregion



        #region TransactionCodeAssociationCollection
        /// <summary>
        /// Stored by reference; unlike ATMProfileProperties, this class does not create an empty
        /// collection, so the getter returns null until a value is assigned.
        /// </summary>
        public TransactionCodeAssociationCollection TransactionCodeAssociationCollection
        {
            get
            {
                return(_transactionCodeAssociationCollection);
            }
            set
            {
                _transactionCodeAssociationCollection = value;
            }
        }
        #endregion

        #endregion
    }
}
