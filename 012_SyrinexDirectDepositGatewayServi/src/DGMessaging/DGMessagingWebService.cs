/*
 * Calls the deposit gateway's messaging operations synchronously over SOAP. The constructor takes
 * the endpoint URL from application settings. Each public method wraps its single argument in an
 * object array and passes it to the inherited Invoke under the operation name. It then either
 * casts element 0 of the returned array to the response type or ignores the return. Every SOAP
 * action is formed from the namespace constant plus a slash and the operation name.
 */
namespace Syrinex.Direct.DepositGateway.Services.DGMessaging {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml;
    using Syrinex.Direct.DepositGateway.Common;
    using Syrinex.Direct.Messaging;

    /// <summary>
    /// SOAP client of the Deposit Gateway's messaging service.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="DGMessagingWebServiceSoap", Namespace=DGMessagingWebService.Namespace)]
    public class DGMessagingWebService : SoapHttpClientProtocol {

        /// <summary>
        /// This constant serves as the binding namespace, the request and response namespace, and
        /// the prefix of each SOAP action. Changing it changes all three for every call.
        /// </summary>
        public const string Namespace = "http://schemas.vendor.example/direct/depositgateway/messagingservice";

        public DGMessagingWebService() {
            // The URL is taken from settings only in the constructor, so to reach another
            // endpoint, assign Url on the instance after construction.
            this.Url = global::Syrinex.Direct.DepositGateway.Services.Properties.Settings.Default.Syrinex_Direct_DepositGateway_Services_DGMessaging_DGMessagingWebService;
        }

        [SoapDocumentMethodAttribute(Namespace + "/TransmitMessage", RequestNamespace=Namespace, ResponseNamespace=Namespace)]
        public MessageSubmissionStatus TransmitMessage(XmlNode messageTransmission) {
            // Invoke returns the deserialized response parts as an object array, and element 0
            // holds the operation's return value.
            return (MessageSubmissionStatus)this.Invoke("TransmitMessage", new object[] { messageTransmission })[0];
        }

        [SoapDocumentMethodAttribute(Namespace + "/TransmitHealthCheckMessage", RequestNamespace=Namespace, ResponseNamespace=Namespace)]
        public void TransmitHealthCheckMessage(BranchHealthCheckMessage message) {
            // No return value is read here, and a SOAP fault from the server surfaces as an
            // exception thrown by Invoke.
            this.Invoke("TransmitHealthCheckMessage", new object[] { message });
        }

        [SoapDocumentMethodAttribute(Namespace + "/TransmitClientHealthCheckMessage", RequestNamespace=Namespace, ResponseNamespace=Namespace)]
        public void TransmitClientHealthCheckMessage(BranchHealthCheckMessage message) {
            this.Invoke("TransmitClientHealthCheckMessage", new object[] { message });
        }

        [SoapDocumentMethodAttribute(Namespace + "/TransmitEndOfDayMessage", RequestNamespace=Namespace, ResponseNamespace=Namespace)]
        public void TransmitEndOfDayMessage(BranchEndOfDayMessage message) {
            this.Invoke("TransmitEndOfDayMessage", new object[] { message });
        }

        [SoapDocumentMethodAttribute(Namespace + "/GetBranchMessageIds", RequestNamespace=Namespace, ResponseNamespace=Namespace)]
        public GetBranchMessageIdsResponse GetBranchMessageIds(GetBranchMessageIdsRequest request) {
            return (GetBranchMessageIdsResponse)this.Invoke("GetBranchMessageIds", new object[] { request })[0];
        }

        [SoapDocumentMethodAttribute(Namespace + "/GetBranchMessage", RequestNamespace=Namespace, ResponseNamespace=Namespace)]
        public GetBranchMessageResponse GetBranchMessage(GetBranchMessageRequest request) {
            return (GetBranchMessageResponse)this.Invoke("GetBranchMessage", new object[] { request })[0];
        }
    }
}
