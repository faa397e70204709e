/*
 * Represents one ATM profile: Guid links to a deposit group, vendor, institution and approval
 * profile, plus a description, a capture profile name and an ATMProfileProperties object with the
 * detailed settings. The parameterless and ObjectState constructors each create a fresh
 * ATMProfileProperties, so ATMProperties is non-null until a caller assigns something else. The
 * copy constructor copies the identifiers and strings and builds a separate properties object
 * through that type's copy constructor. SetATMProfilePropertiesFromXML replaces the properties
 * object with one deserialized from an XML string.
 */
using System;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = ConfigNamespace.Value)]

    public class ATMProfile : ConfigurationObjectBase
    {
        private Guid _ATMProfileID      = Guid.Empty;
        private Guid _DepositGroupID    = Guid.Empty;
        private Guid _VendorID          = Guid.Empty;
        private Guid _InstitutionID     = Guid.Empty;

        private string _description     = string.Empty;

        /// <summary>
        /// Each constructor allocates or copies its own instance, so a new profile never shares
        /// this object with another profile unless a caller assigns one through the setter.
        /// </summary>
        private ATMProfileProperties properties;

        private Guid _approvalProfileId = Guid.Empty;

        /// <summary>
        /// Kept apart from ATMProfileProperties.CaptureProfileName; nothing in this class keeps the
        /// two values in step.
        /// </summary>
        private string _captureProfileName = string.Empty;

        #region Constructors
        public ATMProfile()
            : base()
        {
            properties = new ATMProfileProperties();
        }

        internal ATMProfile(ObjectState state)
            : base(state)
        {
            properties = new ATMProfileProperties();
        }

        /// <summary>
        /// Only the fields assigned below come from copy; any other base-class state is set up by
        /// the implicit parameterless base constructor.
        /// </summary>
        public ATMProfile(ATMProfile copy)
        {
            this._ATMProfileID = copy._ATMProfileID;
            this._DepositGroupID = copy._DepositGroupID;
            this._VendorID = copy._VendorID;
            this._InstitutionID = copy._InstitutionID;
            this._description = copy._description;
            // _name is not declared in this class, so it is inherited and copied straight from the
            // base-class field.
            this._name = copy._name;
            this._approvalProfileId = copy._approvalProfileId;
            this._captureProfileName = copy._captureProfileName;
            // Builds a separate properties object, so later edits through this profile's
            // ATMProperties do not change copy's; a null copy.properties throws
            // NullReferenceException inside that copy constructor.
            this.properties = new ATMProfileProperties(copy.properties);
        }

        #endregion
        #region Properties 

        #region Description
        public string Description
        {
            get
            {
                return (_description);
            }
            set
            {
                _description = value;
            }
        }
        #endregion
        #region ATMProfileID
        public Guid ATMProfileID
        {
            get
            {
                return(_ATMProfileID);
            }
            set
            {
                _ATMProfileID = value;
            }
        }
        #endregion
        #region DepositGroupID
        public Guid DepositGroupID
        {
            get
            {
                return(_DepositGroupID);
            }
            set
            {
                _DepositGroupID = value;
            }
        }
        #endregion
        #region VendorID
        public Guid VendorID
        {
            get
            {
                return(_VendorID);
            }
            set
            {
                _VendorID = value;
            }
        }
        #endregion
        #region InstitutionID
        public Guid InstitutionID
        {
            get
            {
                return(_InstitutionID);
            }
            set
            {
                _InstitutionID = value;
            }
        }
        #endregion
        #region ATMProperties
        /// <summary>
        /// The setter stores the reference as given, so two profiles share one properties object if
        /// a caller assigns the same instance to both.
        /// </summary>
        public ATMProfileProperties ATMProperties
        {
            get
            {
                return(properties);
            }
            set
            {
                this.properties = value;
            }
        }
        #endregion

        #region ApprovalProfileId
        public Guid ApprovalProfileId
        {
            get
            {
                return(_approvalProfileId);
            }
            set
            {
                _approvalProfileId = value;
            }
        }
        #endregion

        #region CaptureProfileName

        public string CaptureProfileName
        {
            get
            {
                return(_captureProfileName);
            }
            set
            {
                _captureProfileName = value;
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the whole properties object; references read earlier from ATMProperties still
        /// point at the old one, and any exception from XmlFactory is not caught here.
        /// </summary>
        public void SetATMProfilePropertiesFromXML ( string xml )
        {
            properties = Direct.Utility.XmlFactory.FromXmlString<ATMProfileProperties>(xml);
        }

        #endregion
    }
}
