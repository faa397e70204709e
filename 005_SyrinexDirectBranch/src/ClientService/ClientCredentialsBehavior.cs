/*
 * Attaches the branch user's credentials and client id to every outgoing service request.
 * ClientCredentialsBehavior, once added to an endpoint, installs a ClientCredentialsInspector on
 * the client runtime, and that inspector writes three headers before each send. Both hold the same
 * BranchManager, whose User and ClientRegistration are read at send time, so changing them affects
 * the next request.
 */
using System;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;

namespace Syrinex.Direct.Branch.ClientService
{
    public class ClientCredentialsBehavior : IEndpointBehavior
    {
        public BranchManager Manager { get; set; }

        public ClientCredentialsBehavior(BranchManager manager)
        {
            this.Manager = manager;
        }

        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(new ClientCredentialsInspector(this.Manager));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        #endregion
    }

    public class ClientCredentialsInspector : IClientMessageInspector
    {
        public BranchManager Manager { get; set; }

        public ClientCredentialsInspector(BranchManager manager)
        {
            this.Manager = manager;
        }

        #region IClientMessageInspector Members

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            // The header names and namespace must match the ones DispatchCredentialInspector reads
            // on the receiving side.
            request.Headers.Add(new MessageHeader<string>(this.Manager.User.Name).GetUntypedHeader("Direct_User", "http://schemas.capture.example/direct"));
            // The password is sent as the value CaptureEngineAdapter.GetEncryptedPassword computes
            // from the user name and password.
            request.Headers.Add(new MessageHeader<string>(CaptureEngineAdapter.GetEncryptedPassword(this.Manager.User.Name, this.Manager.User.Password)).GetUntypedHeader("Direct_Password", "http://schemas.capture.example/direct"));
            // A client with no ClientRegistration sends Guid.Empty, so every unregistered sender
            // reports the same id.
            request.Headers.Add(new MessageHeader<Guid>(this.Manager.ClientRegistration == null ? Guid.Empty : this.Manager.ClientRegistration.ClientId).GetUntypedHeader("Direct_ClientId", "http://schemas.capture.example/direct"));
            // No correlation state is needed, so AfterReceiveReply receives null.
            return null;
        }

        #endregion
    }
}
