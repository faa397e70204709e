/*
 * Two-value sort direction, ASC = 0 and DESC = 1, serialized to XML in the DirectUtil namespace.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public enum SortOrder
    {
        ASC,
        DESC
    }
}
