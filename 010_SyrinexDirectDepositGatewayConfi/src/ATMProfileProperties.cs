/*
 * Holds the detailed settings of an ATM profile and converts itself to XML. These are names, four
 * ticket strings, the vendor and the transaction code associations. The default constructor
 * allocates a vendor and an empty association collection. The copy constructor rebuilds both the
 * collection and the vendor, while Clone rebuilds only the vendor and shares everything else with
 * the original. VendorName reads and writes through to the vendor object and has no field of its
 * own. WriteConfigToXML serializes the whole object through XmlFactory and reports failure as an
 * empty string.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;



namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = ConfigNamespace.Value)]

    public class ATMProfileProperties : System.ICloneable
    {
        /// <summary>
        /// No public property exposes profileName, and XmlSerializer handles only public members,
        /// so this value never appears in the XML output.
        /// </summary>
        private string profileName      = string.Empty;
        private string depositGroupName = string.Empty; 

        /// <summary>
        /// These two ticket fields start null, unlike the withdrawal and cash-out tickets after
        /// them, which start empty.
        /// </summary>
        private string virtualItemDepTkt;
        private string virtualItemCashTkt;
        private string virtualItemCashOutTkt = string.Empty;
        private string virtualItemWithdrawalTkt = string.Empty;

        private ATMVendor               vendorProperties;
        private TransactionCodeAssociationCollection    codeAssociationCollection;
        private string captureProfileName = string.Empty;

        #region Constructors

        public ATMProfileProperties()
        {
            this.vendorProperties = new ATMVendor();
            // Assigns through the property rather than the field; the result is the same because
            // the setter only stores the value.
            this.TransactionCodeAssociationCollection   = new TransactionCodeAssociationCollection ();
        }

        /// <summary>
        /// Strings are copied by reference, which is enough because .NET strings are immutable; the
        /// collection and vendor are new instances built by their own copy constructors. A null
        /// copy throws NullReferenceException on the first assignment.
        /// </summary>
        public ATMProfileProperties( ATMProfileProperties copy )
        {
            depositGroupName            = copy.depositGroupName; 
            virtualItemCashTkt          = copy.virtualItemCashTkt;
            virtualItemDepTkt           = copy.virtualItemDepTkt;
            virtualItemCashOutTkt       = copy.virtualItemCashOutTkt;
            virtualItemWithdrawalTkt    = copy.virtualItemWithdrawalTkt;
            captureProfileName          = copy.captureProfileName;
            codeAssociationCollection   = new TransactionCodeAssociationCollection ( copy.codeAssociationCollection );
            vendorProperties            = new ATMVendor ( copy.vendorProperties );
        }

        #endregion
        #region Properties

        #region VendorName
        /// <summary>
        /// Passes straight through to the vendor object, so both get and set throw
        /// NullReferenceException if Vendor has been set to null.
        /// </summary>
        public string VendorName
        {
            get
            {
                return(vendorProperties.VendorName);
            }
            set
            {
                vendorProperties.VendorName = value;
            }
        }
        #endregion
        #region Vendor
        public ATMVendor Vendor
        {
            get
            {
                return(vendorProperties);
            }
            set
            {
                vendorProperties = value;
            }
        }
        #endregion

        #region TransactionCodeAssociationCollection
        /// <summary>
        /// The property and its type share the name TransactionCodeAssociationCollection, which C#
        /// allows; in the default constructor, the name after new resolves to the type.
        /// </summary>
        public TransactionCodeAssociationCollection TransactionCodeAssociationCollection
        {
            get
            {
                return(codeAssociationCollection);
            }
            set
            {
                codeAssociationCollection = value;
            }
        }
        #endregion
        #region DepositGroupName
        public string DepositGroupName
        {
            get
            {
                return(depositGroupName);
            }
            set
            {
                depositGroupName = value;
            }
        }
        #endregion
        #region CaptureProfileName
        public string CaptureProfileName
        {
            get
            {
                return(captureProfileName);
            }
            set
            {
                captureProfileName = value;
            }
        }
        #endregion

        #region VIDepositTicket

        public string VIDepositTicket
        {
            get
            {
                return(virtualItemDepTkt);
            }
            set
            {
                virtualItemDepTkt = value;
            }
        }
        #endregion
        #region VICashInTicket
        public string VICashInTicket
        {
            get
            {
                return(virtualItemCashTkt);
            }
            set
            {
                virtualItemCashTkt = value;
            }
        }
        
        #endregion

        #region VICashOutTicket

        public string VICashOutTicket
        {
            get
            {
                return(virtualItemCashOutTkt);
            }
            set
            {
                virtualItemCashOutTkt = value;
            }
        }
        #endregion

        #region VIWithdrawalTicket

        public string VIWithdrawalTicket
        {
            get
            {
                return(virtualItemWithdrawalTkt);
            }
            set
            {
                virtualItemWithdrawalTkt = value;
            }
        }

        #endregion

        #endregion

        #region Methods 

        /// <summary>
        /// Any exception during serialization is written to Trace under the category Debug and then
        /// swallowed, so an empty string is the only failure signal a caller gets.
        /// </summary>
        public string WriteConfigToXML()
        {
            try
            {
                return(Direct.Utility.XmlFactory.ToXmlString<ATMProfileProperties>(this));
            }
            catch( Exception exc )
            {
                System.Diagnostics.Trace.WriteLine(exc.ToString(), "Debug");
                return(string.Empty);
            }
        }

        #endregion


        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the strings and the
        /// TransactionCodeAssociationCollection stay shared with the original.
        /// </summary>
        public object Clone()
        {
            ATMProfileProperties cloned = this.MemberwiseClone() as ATMProfileProperties;
            cloned.vendorProperties = new ATMVendor();
            cloned.vendorProperties.ClearAll();
            // The clone keeps whatever this.Vendor.Clone() returns. That requires Vendor to be
            // non-null, and the as cast leaves null if the result is not an ATMVendor.
            cloned.vendorProperties = this.Vendor.Clone() as ATMVendor;
            return (cloned);
        }
    }
}
