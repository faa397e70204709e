/*
 * Carries one user's named profile property and its value as strings in an XML-serializable form.
 * Unknown child elements land in ExtendedElements and are written back.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Syrinex.Membership.Common
{
    [XmlType(Namespace = "http://schemas.solnero.com/security/profile")]
    public class UserProfileProperty
    {
        #region Private Members

        /// <summary>
        /// Fields start empty rather than null, so a value left unset serializes as an empty
        /// string.
        /// </summary>
        private string _userName = String.Empty;
        private string _profileProperty = String.Empty;
        private string _profilePropertyValue = String.Empty;
        private XmlAttribute[] _extendedAttributes = new XmlAttribute[0];
        private XmlElement[] _extendedElements = new XmlElement[0];

        #endregion

        public UserProfileProperty()
        {
        }

        /// <summary>
        /// Values are stored as given, so nulls passed here replace the empty defaults.
        /// </summary>
        public UserProfileProperty(string userName, string property, string propertyValue)
        {
            _userName = userName;
            _profileProperty = property;
            _profilePropertyValue = propertyValue;
        }

        #region Public Properties

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string ProfileProperty
        {
            get { return _profileProperty; }
            set { _profileProperty = value; }
        }

        public string ProfilePropertyValue
        {
            get { return _profilePropertyValue; }
            set { _profilePropertyValue = value; }
        }
        #endregion

        #region Collections

        /// <summary>
        /// Absorbs unknown XML attributes so a newer schema still deserializes; they are kept
        /// and written back.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] ExtendedAttributes
        {
            get { return _extendedAttributes; }
            set { _extendedAttributes = value; }
        }

        /// <summary>
        /// Gathers unknown child elements the same way ExtendedAttributes gathers attributes, so
        /// they survive a read and write.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] ExtendedElements
        {
            get { return _extendedElements; }
            set { _extendedElements = value; }
        }

        #endregion
    }
}
