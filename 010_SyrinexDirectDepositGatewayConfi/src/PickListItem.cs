/*
 * Wraps a single name string as an XML-typed entry; XmlSerializer needs the empty constructor to
 * create instances, and the other constructor sets Name at construction.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable()]
    [XmlType(Namespace="http://schemas.depositgateway.example/direct/depositgateway/config")]
    public class PickListItem : XmlExtendable
    {
        private string _name;

        public PickListItem()
        {

        }

        public PickListItem(string name)
        {
            _name = name;
        }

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
    }
}
