using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Common
{
    /// <summary>
    /// Wrapper for the credentials that are used to give access to the Direct system
    /// </summary>
    [DebuggerDisplay("Identifier={Identifier} Client={Client} Versions={Versions} IsApiUser={IsApiUser} TellerId={TellerId}")]
    public class UserCredentials
    {
        private string _identifier = string.Empty;
        private string _password = string.Empty;
        private string _tellerId = string.Empty;
        private string _windowsUserName = string.Empty;
        private bool _isApiUser;

        /// <summary>
        /// Elements and attributes the class does not map are kept here on XML deserialization, so
        /// they survive a round trip instead of being dropped.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] UnknownElements;
        [XmlAnyAttribute]
        public XmlAttribute[] UnknownAttributes;

        public UserCredentials()
        {
            // Sets the default origin; an origin attribute in incoming XML overwrites it.
            Client = DirectClientApplication.DepositGatewayWebServices;
        }

        public string WindowsUserName
        {
            get { return _windowsUserName; }
            // Null is stored as an empty string, so this property and the other string properties
            // never return null.
            set { _windowsUserName = value ?? string.Empty; }
        }

        public string TellerId
        {
            get { return _tellerId; }
            set { _tellerId = value ?? string.Empty; }
        }

        public string Identifier
        {
            get { return _identifier; }
            set { _identifier = value ?? string.Empty; }
        }

        public String Password
        {
            get { return _password; }
            set { _password = value ?? string.Empty; }
        }

        public bool IsApiUser
        {
            get { return _isApiUser;  }
            set { _isApiUser = value; }
        }

        [XmlAttribute("origin")]
        public DirectClientApplication Client { get; set; }

        [XmlArrayItem("version")]
        public GenericPair<string, string>[] Versions { get; set; }
        /// <summary>
        /// A null Versions array yields an empty sequence. Each value is parsed only as the caller
        /// enumerates.
        /// </summary>
        public IEnumerable<KeyValuePair<string, Version>> TryGetVersions()
        {
            var pairs = Versions ?? new GenericPair<string, string>[0];
            foreach (var p in pairs)
            {
                yield return new KeyValuePair<string, Version>(p.Key, TryGetVersion(p.Value));
            }
        }

        private Version TryGetVersion(string version)
        {
            try
            {
                return new Version(version);
            }
            catch (Exception)
            {
                return new Version(0, 0, 0, 0);
            }
        }


        public Version TryGetProductVersion()
        {
            var version = (from v in TryGetVersions()
                           where v.Key.Contains("Syrinex.Direct") && v.Value != null && v.Value.Major > 0
                           select v.Value).FirstOrDefault();
            return version ?? new Version("0.0.0.0");
        }
    }
}
