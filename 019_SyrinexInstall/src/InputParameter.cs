/*
 * Holds one input parameter as XML attributes: ParmName maps to Name and Upgrade maps to Upgrade,
 * so each serialized element carries both as attributes rather than child elements. Unset values
 * stay null and false.
 */
using System.Xml.Serialization;
namespace Syrinex.Install
{
    /// <summary>
    /// Represents an InputParameter.  InputParameters are user-specific information.
    /// </summary>
    public class InputParameter
    {
        [XmlAttribute("ParmName")]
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

        [XmlAttribute("Upgrade")]
        public bool Upgrade
        {
            get
            {
                return _upgrade;
            }
            set
            {
                _upgrade = value;
            }
        }
        private string _name;
        private bool _upgrade;
    }
}
