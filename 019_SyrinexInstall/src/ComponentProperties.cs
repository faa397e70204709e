/*
 * Base type for a component's properties; the XmlInclude attributes let the serializer read and
 * write either derived properties type in its place.
 */
using System.Xml.Serialization;

namespace Syrinex.Install
{
    [XmlInclude(typeof(StringComponentProperties)), XmlInclude(typeof(DataComponentProperties))]
    public class ComponentProperties
    {
        public ComponentProperties() { }
    }
}
