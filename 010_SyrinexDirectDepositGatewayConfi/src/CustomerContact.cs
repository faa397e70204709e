/*
 * Holds one customer contact record as a serializable configuration object: an identifier, a
 * description, three email recipient lists, and phone and fax strings. All of these are plain
 * read-write properties with no validation.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable()]
    [XmlType(Namespace = "http://schemas.deposit.example/direct/depositgateway/config")]
    public class CustomerContact : ConfigurationObjectBase
    {
        /// <summary>
        /// Stays Guid.Empty until a caller assigns an identifier.
        /// </summary>
        private Guid _customerContactId = Guid.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// The string fields default to empty strings, but the three email lists start as null and
        /// stay null until a setter assigns them, so readers must check before enumerating.
        /// </summary>
        private List<string> _emailTo;
        private List<string> _emailCc;
        private List<string> _emailBcc;
        private string _phone = string.Empty;
        private string _fax = string.Empty;

        public CustomerContact()
        {
        }

        /// <summary>
        /// Passes the state on to the base constructor, while the public constructor leaves the
        /// base type at its default.
        /// </summary>
        internal CustomerContact(ObjectState state)
            : base(state)
        {
        }


        public Guid CustomerContactId
        {
            get { return _customerContactId; }
            set { _customerContactId = value; }
        }

 
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public List<string> EmailTo
        {
            get { return _emailTo; }
            set { _emailTo = value; }
        }

        public List<string> EmailCc
        {
            get { return _emailCc; }
            set { _emailCc = value; }
        }

        public List<string> EmailBcc
        {
            get { return _emailBcc; }
            set { _emailBcc = value; }
        }

        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        public string Fax
        {
            get { return _fax; }
            set { _fax = value; }
        }

    }
}
