using System;
using System.Security.Principal;

namespace Syrinex.Install.Validation.Utilities
{
    /// <summary>
    /// Securely impersonates a user with the given credentials. Securely disposes when the object goes out of scope of the using statement.
    /// </summary>
    public class Impersonator : IDisposable
    {
        #region Members
        /// <summary>
        /// Determines if the object is impersonating a user.
        /// </summary>
        public bool Impersonating
        {
            get;
            set;
        }

        /// <summary>
        /// The Windows Identity of the user.
        /// </summary>
        public WindowsIdentity Identity
        {
            get;
            set;
        }

        /// <summary>
        /// The username of the user to impersonate.
        /// </summary>
        public string Username
        {
            get;
            set;
        }
        /// <summary>
        /// The secure password of the user to impersonate.
        /// </summary>
        public System.Security.SecureString SecurePassword
        {
            get;
            set;
        }
        /// <summary>
        /// The domain of the user to impersonate.
        /// </summary>
        public string Domain
        {
            get;
            set;
        }
        /// <summary>
        /// Used to determine if the object was created with valid credentials.
        /// </summary>
        public bool HasCredentials
        {
            get;
            set;
        }

        public static Impersonator Instance
        {
            get;
            set;
        }

        #endregion Members

        #region Members (Constants and Unmanaged)

        private WindowsImpersonationContext _impersonation;
        protected const int LOGON32_LOGON_INTERACTIVE = 2;
        protected const int LOGON32_PROVIDER_DEFAULT = 0;

        /// <summary>
        /// LogonUserA is the ANSI entry point, so the strings are marshalled as ANSI. Success is
        /// any nonzero return.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "LogonUserA")]
        protected static extern int LogonUserA(string lpszUserName,
            string lpszDomain,
            string lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            ref IntPtr phToken);

        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "DuplicateToken", CharSet =
System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        protected static extern int DuplicateToken(IntPtr hToken,
            int impersonationLevel,
            ref IntPtr hNewToken);

        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "RevertToSelf", CharSet =
System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        protected static extern bool RevertToSelf();

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "CloseHandle", CharSet =
System.Runtime.InteropServices.CharSet.Auto)]
        protected static extern bool CloseHandle(IntPtr handle);

        #endregion Members (Constants)

        #region Constructors/Destructors

        /// <summary>
        /// No identity is set, so Start throws until SetWindowsIdentity supplies one.
        /// </summary>
        public Impersonator() : this(null, false)
        {
        }

        public Impersonator(string username, string domain, string password)
            : this(username, domain, password, false)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="username">The user to impersonate.</param>
        /// <param name="domain">The user's domain.</param>
        /// <param name="password">The user's password.</param>
        /// <param name="startImpersonating">Whether or not to immediately impersonate the user.</param>
        public Impersonator(string username, string domain, string password, bool startImpersonating) : this(GetValidUser(username, domain, password), startImpersonating)
        {
            // HasCredentials becomes true even when GetValidUser returned null because the logon
            // failed.
            this.HasCredentials = true;
            this.Username = username;
            this.Domain = domain;
            this.SetPassword(password);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="identity">The identity of the user to impersonate.</param>
        public Impersonator(WindowsIdentity identity) : this(identity, false)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="identity">The identity of the user to impersonate.</param>
        /// <param name="startImpersonating">Whether or not to immediately impersonate the user.</param>
        public Impersonator(WindowsIdentity identity, bool startImpersonating)
        {
            // Instance always points to the most recently constructed Impersonator, whichever
            // constructor was used.
            Impersonator.Instance = this;
            this.Identity = identity;
            // Start runs before the password and credential fields are set; it only needs
            // Identity, and with a null identity it throws out of the constructor.
            if (startImpersonating)
                this.Start();
            else
                this.Impersonating = false;

            // These defaults run before the body of the credential constructor, which then
            // overwrites them, so that constructor's values always win.
            this.HasCredentials = false;
            // SecurePassword must exist before SetPassword runs, because SetPassword clears it
            // first; the credential constructor also relies on this.
            this.SecurePassword = new System.Security.SecureString();
            this.Username = string.Empty;
            this.Domain = string.Empty;
            this.SetPassword(string.Empty);
        }

        public void SetWindowsIdentity(string username, string domain, string password)
        {
            // Replaces only Identity. Username, Domain, the password and HasCredentials are
            // unchanged, and an impersonation already in progress is not restarted.
            Identity = GetValidUser(username, domain, password);
        }

        public static WindowsIdentity GetValidUser(string username, string domain, string password)
        {
            WindowsIdentity windowsIdentity = null;
            IntPtr _token = IntPtr.Zero;
            IntPtr _tokenDuplicate = IntPtr.Zero;
            // Get the user token for the specified user, domain, and password using the
            // unmanaged LogonUser method. 
            // The local machine name can be used for the domain name to impersonate a user on this machine.
            const int LOGON32_LOGON_INTERACTIVE = 2;

            // Logon using Windows Authentication
            if (LogonUserA(username, domain, password, LOGON32_LOGON_INTERACTIVE,
                LOGON32_PROVIDER_DEFAULT, ref _token) != 0)
            {
                // Create the WindowsIdentity object for the special username/password combination.
                if (DuplicateToken(_token, 2, ref _tokenDuplicate) != 0)
                {
                    // Create and return the valid WindowsIdentity.
                    windowsIdentity = new WindowsIdentity(_tokenDuplicate);
                }
            }

            // Close the Windows _token handle.
            if (_token != IntPtr.Zero)
                CloseHandle(_token);

            // Close the Windows _tokenDuplicate handle.
            if (_tokenDuplicate != IntPtr.Zero)
                CloseHandle(_tokenDuplicate);

            // Null when either the logon or the token duplication fails; Start then throws
            // "WindowsIdentity not set".
            return windowsIdentity;
        }

        /// <summary>
        /// Stops impersonation when this object is disposed.
        /// </summary>
        /// <remarks>
        /// Using this class within a using statement will ensure secure disposal.
        /// </remarks>
        public void Dispose()
        {
            this.Stop();
        }

        #endregion Constructors/Destructors

        /// <summary>
        /// Impersonates the user given on the constructor.
        /// </summary>
        /// <returns>Impersonating True/False</returns>
        public bool Start()
        {
            // Any failure, including a missing identity, comes out as a plain Exception whose
            // message includes the identity's name when it is known.
            try
            {
                // Reset first so a failed attempt leaves Impersonating false.
                this.Impersonating = false;
                // Verify we have a Windows Identity
                if (this.Identity == null)
                {
                    throw new Exception("WindowsIdentity not set");
                }

                // Impersonate the user
                this._impersonation = this.Identity.Impersonate();

                if (this._impersonation != null)
                {
                    this.Impersonating = true;
                }

                return this.Impersonating;
            }
            catch (Exception exc)
            {
                string idName = string.Empty;
                if (Identity != null)
                {
                    idName = " " + this.Identity.Name;
                }

                var wie = new Exception(string.Format("Unable to impersonate user{0}. Error: {1}", idName, exc.Message));
                throw wie;
            }
        }
        /// <summary>
        /// Stops impersonating. This is called on dispose.
        /// </summary>
        public bool Stop()
        {
            // Undo must come before Dispose so the thread returns to its own token. When nothing
            // is active, only the flag is reset, so repeated calls are harmless.
            if (this._impersonation != null)
            {
                this._impersonation.Undo();
                this._impersonation.Dispose();
                this._impersonation = null;
            }

            this.Impersonating = false;
            // Always returns true.
            return !this.Impersonating;
        }

        /// <summary>
        /// Gets the raw password.
        /// </summary>
        /// <remarks>
        /// This decyrpts the password sored in secure string in SecurePassword property.
        /// </remarks>
        /// <returns>A string containing the impersonated users password.</returns>
        public string GetPassword()
        {
            IntPtr passwordPointer = IntPtr.Zero;
            try
            {
                passwordPointer = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(this.SecurePassword);
                return System.Runtime.InteropServices.Marshal.PtrToStringUni(passwordPointer);
            }
            finally
            {
                // Runs even when the return throws, so the unmanaged copy is always zeroed. The
                // returned string is an ordinary managed string.
                System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(passwordPointer);
            }
        }

        /// <summary>
        /// Secures the password.
        /// </summary>
        /// <param name="password">The password of the impersonated user.</param>
        public void SetPassword(string password)
        {
            // Clearing first keeps characters from an earlier password out of the new one.
            this.SecurePassword.Clear();
            // A null password throws here, and an empty one leaves SecurePassword empty.
            foreach (char c in password)
            {
                this.SecurePassword.AppendChar(c);
            }
        }
    }
}
