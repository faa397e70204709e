/*
 * Base for report formats, each of which builds its output as an XmlDocument.
 */
using System.Xml;

namespace Syrinex.Direct.Utility
{
    public abstract class ReportFormatter
    {
        public abstract XmlDocument FormatReport();
    }
}
