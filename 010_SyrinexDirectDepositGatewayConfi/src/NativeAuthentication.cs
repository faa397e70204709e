/*
 * Bit flags for deposit channels with native authentication; enabling both gives 1 | 2 = 3.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable, Flags, XmlType(Namespace = "http://schemas.vendor.example/direct/util")]
    public enum NativeAuthentication
    {
        None = 0,
        SmartDeposit = 1,
        WebDeposit = 2
    }
}
