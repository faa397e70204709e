/*
 * Report email schedule; None is 2, not 0, so an unset value reads as Daily.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum ReportEmailFrequency
    {
        Daily,
        Weekly,
        None
    }
}
