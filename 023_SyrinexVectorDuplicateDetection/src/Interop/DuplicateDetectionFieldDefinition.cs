/*
 * Text description of one field's position and matching rules, passed as an array alongside the
 * raw buffer to SendItemImmediateProcBuffDupTest; every part is held as a StringBuilder.
 */
using System.Text;

namespace Syrinex.VectorDuplicateDetection.Interop
{
    public class DuplicateDetectionFieldDefinition
    {
        public StringBuilder Open { get; set; }

        public StringBuilder Close1 { get; set; }

        public StringBuilder Close2 { get; set; }

        public StringBuilder Offset { get; set; }

        public StringBuilder Size { get; set; }

        public StringBuilder Bytes { get; set; }

        public StringBuilder Threshold { get; set; }

        public StringBuilder Reserved { get; set; }
    }
}
