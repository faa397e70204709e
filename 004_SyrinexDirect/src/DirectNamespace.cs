/*
 * Holds XML namespace strings; Direct is the one CaptureLevel, CaptureMode, CaptureRun and
 * CaptureRunAudit use in their XmlType attributes.
 */
namespace Syrinex.Direct
{
    public class DirectNamespace
    {
        public const string EvvaDex = "http://schemas.imaging.example/system";
        public const string Direct = "http://schemas.imaging.example/direct";
        public const string DirectUtil = "http://schemas.imaging.example/direct/util";
    }
}
