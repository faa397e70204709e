/*
 * Checks credentials on each incoming service request. AfterReceiveRequest reads the user,
 * password and client-id headers that ClientCredentialsInspector adds, records the client's
 * contact time in the manager's Clients table, then validates the user through the gatekeeper.
 * Validation goes through Memoize, which passes the Users hashtable, a key and the check to
 * Memoizer.MemoizeCore. An invalid user makes the request fail with CredentialValidationException.
 */
using System;
using Syrinex.Direct.Security;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Collections;
using Syrinex.Direct.Utility;
using System.Collections.Concurrent;

namespace Syrinex.Direct.Branch.ClientService
{
    public class DispatchCredentialInspector : IDispatchMessageInspector
    {
        private GateKeeperBase GateKeeper;
        private ClientUploadManager Manager;

        public const string UserHeader = "Direct_User";
        public const string PasswordHeader = "Direct_Password";
        public const string ClientIdHeader = "Direct_ClientId";

        public DispatchCredentialInspector(BranchGateKeeper gatekeeper, ClientUploadManager manager)
        {
            GateKeeper = gatekeeper;
            Manager = manager;
        }

        public bool Memoize(Func<bool> func, string user)
        {
            object nullableBool = Memoizer.MemoizeCore(Users, user, func);
            // A null result from MemoizeCore counts as invalid.
            if (nullableBool == null)
                return false;

            return (bool)nullableBool;
        }

        private Hashtable Users = new Hashtable();

        #region IDispatchMessageInspector Members

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            if (request != null)
            {
                string user = request.Headers.GetHeader<string>(UserHeader, "http://schemas.capture.example/direct");
                string password = request.Headers.GetHeader<string>(PasswordHeader, "http://schemas.capture.example/direct");
                // Contact time is recorded before validation, so clients with bad credentials
                // still appear in Clients.
                Guid clientId = request.Headers.GetHeader<Guid>(ClientIdHeader, "http://schemas.capture.example/direct");
                // update client last contact time
                Manager.Clients[clientId] = DateTime.Now;
                // retrieve credentials
                if (!IsValid(new BranchUser { Name = user, Password = password }))
                {
                    throw new CredentialValidationException("Invalid Credentials.");
                }
            }
            return null;
        }

        #endregion

        private bool IsValid(BranchUser user)
        {
            var pwd = user.GetDecryptedPassword();
            // The key joins the name with the encrypted password as received, not the decrypted
            // one, so a changed password yields a different key.
            return Memoize(() =>
            {
                // Any exception from the gatekeeper is traced and treated as invalid credentials
                // rather than passed on.
                try
                {
                    return GateKeeper.ValidateCredentials(user.Name, pwd).Status == UserStatus.Ok;
                }
                catch (Exception ex)
                {
                    Diagnostics.Trace(ex.ToString());
                    return false;
                }
            }, user.Name + user.Password);
        }

        #region IDispatchMessageInspector Members

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
        }

        #endregion
    }
}
