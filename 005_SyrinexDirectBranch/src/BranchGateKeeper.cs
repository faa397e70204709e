/*
 * Authenticates branch users and changes their passwords through an IEngineAdapter, on top of
 * GateKeeperBase. The adapter must be set, by constructor or property, before either call. A
 * successful password change also refreshes the base class's cached credentials for that user.
 */
using System;
using Syrinex.Direct.Security;
using System.Security.Cryptography;
using System.Linq;

namespace Syrinex.Direct.Branch
{
    public class BranchGateKeeper : GateKeeperBase
    {
        private IEngineAdapter _adapter;

        public BranchGateKeeper() : base()
        {
            // Every constructor chains to this one, so the protection scope is LocalMachine
            // whichever overload is used.
            ProtectionScope = DataProtectionScope.LocalMachine;
        }

        public BranchGateKeeper(IEngineAdapter adapater)
            : this()
        {
            Adapter = adapater;
        }

        public IEngineAdapter Adapter
        {
            get { return _adapter; }
            set { _adapter = value; }
        }

        protected override UserInfo MasterValidate(string username, string pwd)
        {
            UserInfo ui = new UserInfo();
            try
            {
                ui = Adapter.ValidateCredentials(username, pwd, Environment.UserName, Environment.MachineName);
            }
            catch (Exception ex)
            {
                // The server's exception is kept only in the warning log; callers get a
                // CredentialValidationException with a generic message instead.
                Auditor.LogEvent(new ApplicationException("Cannot validate credentials from Server, offline credentials will be used.", ex).ToString(),
                    System.Diagnostics.EventLogEntryType.Warning);
                throw new CredentialValidationException("Internal Web Service Error");
            }

            return ui;
        }

        public override PasswordChangeInfo ChangeUserPassword(string username, string oldPwd, string newPwd)
        {
            PasswordChangeInfo pci = Adapter.ChangeUserPassword(username, oldPwd, newPwd);

            if (pci.PasswordChangeState == PasswordChangeState.Changed)
            {
                // Runs only when the state is Changed. The old cache entry is cleared, the new
                // password is pushed to this gatekeeper and the adapter, and then it is cached
                // with the adapter's user.
                base.ClearCredentialCache(username);
                this.Password = Adapter.Password = newPwd;
                base.CacheCredentials(username, newPwd, Adapter.User);
            }

            return pci;
        }
    }
}
