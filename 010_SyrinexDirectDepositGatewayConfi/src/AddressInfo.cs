/*
 * Holds a postal address as five strings: two address lines, city, state and ZIP code, each a
 * plain get/set over a field that starts empty. No formatting or validation is applied, and unlike
 * the other configuration types here, it has no Serializable or XmlType attribute.
 */
using System;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public class AddressInfo
    {
        #region Private Members

        private String _address1 = String.Empty;
        private String _address2 = String.Empty;
        private String _city     = String.Empty;
        private String _state    = String.Empty;
        private String _zipcode  = String.Empty;

        #endregion

        #region Constructors

        public AddressInfo()
        {
        }

        #endregion

        #region Properties

        #region AddressLine1

        /// <summary>
        /// Setters accept null, so a property read back can be null even though every field starts
        /// as an empty string.
        /// </summary>
        public String AddressLine1
        {
            get
            {
                return (_address1);
            }
            set
            {
                _address1 = value;
            }
        }

        #endregion
        #region AddressLine2

        public String AddressLine2
        {
            get
            {
                return (_address2);
            }
            set
            {
                _address2 = value;
            }
        }
        #endregion
        #region City

        public String City
        {
            get
            {
                return (_city);
            }
            set
            {
                _city = value;
            }
        }
        #endregion
        #region State

        public String State
        {
            get
            {
                return(_state);
            }
            set
            {
                _state = value;
            }
        }
        #endregion
        #region ZipCode

        /// <summary>
        /// Stored as a string, so leading zeros and ZIP+4 forms are kept exactly as entered.
        /// </summary>
        public String ZipCode
        {
            get
            {
                return (_zipcode);
            }
            set
            {
                _zipcode = value;
            }
        }
        #endregion
        #endregion

    }
}
