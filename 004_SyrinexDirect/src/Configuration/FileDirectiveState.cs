/*
 * Change states for a file directive, using single-bit values but no Flags attribute.
 */
using System;

namespace Syrinex.Direct.Configuration
{
    [Serializable, System.Xml.Serialization.XmlType(Namespace="http://schemas.solnero.com/direct/depositgateway")]
    public enum FileDirectiveState
    {
        None = 0,
        New = 1,
        Modified = 2,
        Removed = 4
    }
}
