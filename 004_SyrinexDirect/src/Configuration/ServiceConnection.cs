/*
 * Describes one service endpoint as a connection type plus a URL, serializable as two XML
 * attributes, and turns it into a WCF binding. A static constructor fills two shared binding
 * elements once per process. Each CreateBinding call builds a new binding and copies the matching
 * element's limits and timeouts onto it.
 */
namespace Syrinex.Direct.Configuration
{
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Channels;
    using Syrinex.EvvaDex;
    using System.Xml.Serialization;

    [DebuggerDisplay("ConnectionType={ConnectionType} Url={Url}")]
    public class ServiceConnection : ICloneable
    {
        [XmlAttribute("connectionType")]
        public ServiceConnectionType ConnectionType { get; set; }

        [XmlAttribute("url")]
        public string Url {get; set;}

        /// <summary>
        /// A memberwise copy is fully independent here because the only state is an enum and a
        /// string.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        static ServiceConnection()
        {
            NetTcpBindingConfig = new NetTcpBindingElement();
            WSHttpBindingConfig = new WSHttpBindingElement();

            // Used for the WS-HTTP received-message and buffer-pool sizes; the TCP element gets
            // its own smaller limits below.
            const long DefaultMessageSize = 500000000;

            WSHttpBindingConfig.MaxReceivedMessageSize = DefaultMessageSize;
            WSHttpBindingConfig.MaxBufferPoolSize = DefaultMessageSize;
            WSHttpBindingConfig.MaxReceivedMessageSize = DefaultMessageSize;
            WSHttpBindingConfig.ReaderQuotas.MaxStringContentLength = 500000000;
            WSHttpBindingConfig.ReaderQuotas.MaxArrayLength = 500000000;
            WSHttpBindingConfig.ReaderQuotas.MaxBytesPerRead = 500000000;
            WSHttpBindingConfig.ReaderQuotas.MaxNameTableCharCount = 500000000;

            TimeSpan timeout = TimeSpan.FromMinutes(10);

            // Buffered transfer in WCF requires MaxBufferSize to equal MaxReceivedMessageSize, so
            // both get the same value.
            NetTcpBindingConfig.MaxReceivedMessageSize = 99999999;
            NetTcpBindingConfig.TransferMode = TransferMode.Buffered;
            NetTcpBindingConfig.MaxBufferSize = 99999999;
            // The ten-minute open, close, receive and send timeouts are set only on the TCP
            // element; WS-HTTP bindings keep the element's defaults.
            NetTcpBindingConfig.CloseTimeout = timeout;
            NetTcpBindingConfig.OpenTimeout = timeout;
            NetTcpBindingConfig.ReceiveTimeout = timeout;
            NetTcpBindingConfig.SendTimeout = timeout;
            NetTcpBindingConfig.ReaderQuotas.MaxDepth = 5000000;
            NetTcpBindingConfig.ReaderQuotas.MaxStringContentLength = 500000000;
            NetTcpBindingConfig.ReaderQuotas.MaxBytesPerRead = 5000;
            NetTcpBindingConfig.ReaderQuotas.MaxNameTableCharCount = 5000000;
        }

        private static NetTcpBindingElement NetTcpBindingConfig;
        private static WSHttpBindingElement WSHttpBindingConfig;

        public Binding CreateBinding()
        {
            switch (ConnectionType)
            {
                case ServiceConnectionType.TcpTransport:
                    // Transport security with reliable sessions turned off; the shared element
                    // then supplies sizes, quotas and timeouts.
                    NetTcpBinding tcpBinding = new NetTcpBinding(SecurityMode.Transport, false);

                    NetTcpBindingConfig.ApplyConfiguration(tcpBinding);

                    return tcpBinding;

                case ServiceConnectionType.WSHttpNone:
                case ServiceConnectionType.WSHttpMessage:
                    // WSHttpNone maps to no security and WSHttpMessage to message security;
                    // reliable sessions are off for both.
                    SecurityMode securityMode = ConnectionType == ServiceConnectionType.WSHttpNone ? SecurityMode.None : SecurityMode.Message;
                    WSHttpBinding httpBinding = new WSHttpBinding(securityMode, false);

                    WSHttpBindingConfig.ApplyConfiguration(httpBinding);

                    // None is set again after ApplyConfiguration, because applying the element's
                    // settings can replace the binding's security mode.
                    if (securityMode == SecurityMode.None)
                    {
                        httpBinding.Security.Mode = SecurityMode.None;
                    }

                    return httpBinding;

                default:
                    // Any ConnectionType outside the three handled values, including undefined
                    // enum values, ends here.
                    throw new ArgumentException("Unsuported Connection type " + ConnectionType);
            }
        }
    }
}
