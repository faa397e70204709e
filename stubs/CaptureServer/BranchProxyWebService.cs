// Stand-in for the capture engine server's SOAP client of the Deposit Gateway's BranchProxy service (no file of this
// tree holds the server): the calls the upload service (024) makes, in the form the service's other clients (012)
// have. Its Url is the install settings' BranchProxyUrl (stubs/GatewayServer on this machine).
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using Syrinex.Direct.DepositGateway.Common;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Security;

namespace Syrinex.Direct.CaptureServer.BranchProxy
{
    [System.ComponentModel.DesignerCategory("code")]
    [WebServiceBinding(Name = "BranchProxyWebServiceSoap", Namespace = BranchProxyWebService.Namespace)]
    public class BranchProxyWebService : SoapHttpClientProtocol
    {
        public const string Namespace = "http://schemas.vendor.example/direct/depositgateway/branchproxy";

        [SoapDocumentMethod(Namespace + "/TransmitMessage", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public void TransmitMessage(UserCredentials credentials, XmlNode node)
        {
            Invoke("TransmitMessage", new object[] { credentials, node });
        }

        [SoapDocumentMethod(Namespace + "/RetrieveTicket", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public SecurityTicket RetrieveTicket(string user, string password)
        {
            return (SecurityTicket)Invoke("RetrieveTicket", new object[] { user, password })[0];
        }

        [SoapDocumentMethod(Namespace + "/TransmitImagesInfo", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public void TransmitImagesInfo(UserCredentials credentials, ImageTransmissionInfo imageInfo, ImageWrapper[] images)
        {
            Invoke("TransmitImagesInfo", new object[] { credentials, imageInfo, images });
        }

        [SoapDocumentMethod(Namespace + "/TransmitImages", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public void TransmitImages(UserCredentials credentials, TransmitImageWrapper[] images)
        {
            Invoke("TransmitImages", new object[] { credentials, images });
        }

        [SoapDocumentMethod(Namespace + "/TransmitDeposit", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public void TransmitDeposit(UserCredentials credentials, XmlNode xml)
        {
            Invoke("TransmitDeposit", new object[] { credentials, xml });
        }

        [SoapDocumentMethod(Namespace + "/TransmitDepositWithDeviceId", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public void TransmitDepositWithDeviceId(UserCredentials credentials, XmlNode xml, string DeviceId)
        {
            Invoke("TransmitDepositWithDeviceId", new object[] { credentials, xml, DeviceId });
        }

        [SoapDocumentMethod(Namespace + "/RetrieveConfiguration", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        [return: System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
        public byte[] RetrieveConfiguration(UserCredentials credentials)
        {
            return (byte[])Invoke("RetrieveConfiguration", new object[] { credentials })[0];
        }

        [SoapDocumentMethod(Namespace + "/UpdateRequired", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public bool UpdateRequired(UserCredentials credentials, DateTime lastUpdated)
        {
            return (bool)Invoke("UpdateRequired", new object[] { credentials, lastUpdated })[0];
        }

        [SoapDocumentMethod(Namespace + "/GetMessages", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public XmlNode[] GetMessages(UserCredentials credentials, string branchName)
        {
            return (XmlNode[])Invoke("GetMessages", new object[] { credentials, branchName })[0];
        }

        [SoapDocumentMethod(Namespace + "/GetFileBytes", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        [return: System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
        public byte[] GetFileBytes(UserCredentials credentials, Guid fileId)
        {
            return (byte[])Invoke("GetFileBytes", new object[] { credentials, fileId })[0];
        }

        [SoapDocumentMethod(Namespace + "/GetBranchConfiguration", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public XmlNode GetBranchConfiguration(UserCredentials credentials)
        {
            return (XmlNode)Invoke("GetBranchConfiguration", new object[] { credentials })[0];
        }

        [SoapDocumentMethod(Namespace + "/TransmitDeviceId", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public void TransmitDeviceId(string ticket, string deviceId, string verification)
        {
            Invoke("TransmitDeviceId", new object[] { ticket, deviceId, verification });
        }

        [SoapDocumentMethod(Namespace + "/TransmitBranchMessage", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public MessageSubmissionStatus TransmitBranchMessage(UserCredentials credentials, XmlNode transmission)
        {
            return (MessageSubmissionStatus)Invoke("TransmitBranchMessage", new object[] { credentials, transmission })[0];
        }

        [SoapDocumentMethod(Namespace + "/GetVersion", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public string GetVersion()
        {
            return (string)Invoke("GetVersion", new object[0])[0];
        }

        [SoapDocumentMethod(Namespace + "/ChangeUserPasswordEnhanced", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public string ChangeUserPasswordEnhanced(UserCredentials credentials)
        {
            return (string)Invoke("ChangeUserPasswordEnhanced", new object[] { credentials })[0];
        }
    }
}
