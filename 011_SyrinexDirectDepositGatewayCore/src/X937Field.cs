using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Core
{
    /// <summary>
    /// One field of an X9.37 record, as GetX937FieldsList describes it.
    /// </summary>
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/core")]
    public class X937Field
    {
        public string Record { get; set; }
        public string FieldName { get; set; }
        public int Length { get; set; }
        public string Description { get; set; }
        public bool IsNumeric { get; set; }
    }
}
