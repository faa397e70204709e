using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Contains the list of change origin
    /// </summary>
    /// <note>Do not change the explicit valus in this enum, i.e. making sure
    /// none = 0. Our service listener is generating array of actions where the
    /// none should start at 0.</note>
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum ChangeOrigin
    {
        /// <summary>
        /// ConfigAdmin is 0, so an unset origin reads as ConfigAdmin.
        /// </summary>
        ConfigAdmin = 0,
        Dashboard,  
        MerchantWebClient,
        MaintenanceService,
        /// <summary>
        /// Values must stay sequential from 0 for consumers that index arrays; append new origins
        /// only after SysAdmin.
        /// </summary>
        SysAdmin
    }
}
