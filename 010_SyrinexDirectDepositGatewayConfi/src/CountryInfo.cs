/*
 * Holds one country or province entry as three plain string properties, with an XML type namespace
 * set so that XmlSerializer reads and writes it under that namespace.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class CountryInfo
    {
        /// <summary>
        /// Name of country/province.
        /// </summary>
        public string Name
        {
          get
          {
            return _name;
          }
          set
          {
            _name = value;
          }
        }

        /// <summary>
        /// Alpha-2 ISO code.
        /// </summary>
        public string Code
        {
          get
          {
            return _code;
          }
          set
          {
            _code = value;
          }
        }

        public string DisplayName
        {
          get
          {
            return _displayName;
          }
          set
          {
            _displayName = value;
          }
        }
        /// <summary>
        /// All three fields start as empty strings, so a fresh instance returns "" rather than
        /// null; the setters store whatever they are given, null included.
        /// </summary>
        string _name = string.Empty;
        string _code = string.Empty;
        string _displayName = string.Empty;
    }
}
