/*
 * Holds six limits as strings, covering deposits and items at institution, group and merchant
 * level, each defaulting to "99", and serialises itself to an XML string. It derives from
 * XmlExtendable and carries a TypeConverter attribute for expandable display in property editors.
 * Nothing here parses the values, so any text is kept exactly as given, including non-numeric text
 * or null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex.ComponentModel;
using System.Runtime.InteropServices;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [ComVisible(false)]
    [TypeConverter(typeof(UntitledExpandableObjectConverter))]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class CustomFieldLimits : XmlExtendable
    {
        #region " Data Members"

        /// <summary>
        /// Each field starts at "99", and the constructor assigns "99" again through the
        /// properties, so a new instance reads "99" for all six limits whichever path is taken.
        /// </summary>
        string _institutionDepositLimit = "99";
        string _institutionItemLimit = "99";
        string _groupDepositLimit = "99";
        string _groupItemLimit = "99";
        string _merchantDepositLimit = "99";
        string _merchantItemLimit = "99";

        #endregion

        #region " Constructors "
        public CustomFieldLimits()
        {
            InstitutionDepositLimit = "99";
            InstitutionItemLimit = "99";
            GroupDepositLimit = "99";
            GroupItemLimit = "99";
            MerchantDepositLimit = "99";
            MerchantItemLimit = "99";
        }
        #endregion
        #region "Properties"

        public string InstitutionDepositLimit
        {
            get { return _institutionDepositLimit; }
            set { _institutionDepositLimit = value; }
        }

        public string InstitutionItemLimit
        {
            get { return _institutionItemLimit; }
            set { _institutionItemLimit = value; }
        }

        public string GroupDepositLimit
        {
            get { return _groupDepositLimit; }
            set { _groupDepositLimit = value; }
        }

        public string GroupItemLimit
        {
            get { return _groupItemLimit; }
            set { _groupItemLimit = value; }
        }

        public string MerchantDepositLimit
        {
            get { return _merchantDepositLimit; }
            set { _merchantDepositLimit = value; }
        }

        public string MerchantItemLimit
        {
            get { return _merchantItemLimit; }
            set { _merchantItemLimit = value; }
        }
        #endregion

        #region " Public Methods "
        /// <summary>
        /// Serialize Configurations to XML
        /// </summary>
        public string WriteConfigToXml()
        {
            // Any exception from serialisation is written to the trace output and swallowed.
            // Callers get an empty string instead of an exception, so an empty result means the
            // write failed.
            try
            {
                return XmlFactory.ToXmlString(this);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return string.Empty;
            }
        }
        #endregion
    }
}
