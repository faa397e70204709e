/*
 * Base class for deposit audit details. ToXml serializes this object through XmlFactory and
 * returns the document's outer XML.
 */
using Syrinex.EvvaDex.Extensions;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct
{
    public class DepositAuditEventDetails
    {
        public string ToXml()
        {
            return XmlFactory.ToXmlDoc(this).OuterXml;
        }
    }
}
