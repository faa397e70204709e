using System;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
    /// <summary>
    /// Scanner product, with separate upgrade codes for its 32 and 64 bit drivers.
    /// </summary>
    [XmlType(Namespace = "http://schemas.vendor.example/updates/common")]
    public class DeploymentScanner
    {
        /// <summary>
        /// Scanner Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Scanner Id
        /// </summary>
        public Guid ScannerId { get; set; }
        /// <summary>
        /// 64 Bit Supported
        /// </summary>
        public bool Is64BitSupported { get; set; }
        /// <summary>
        /// 32 Bit Upgrade Code
        /// </summary>
        public Guid DriverUC32 { get; set; }
        /// <summary>
        /// 64 Bit Upgrade Code
        /// </summary>
        public Guid DriverUC64 { get; set; }
    }
}
