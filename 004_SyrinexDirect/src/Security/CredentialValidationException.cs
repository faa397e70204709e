using System;

namespace Syrinex.Direct.Security
{
    /// <summary>
    /// The credentials could not be checked against the system of record (it failed or could not
    /// be reached); GateKeeperBase then falls back to its offline credential cache.
    /// </summary>
    [Serializable]
    public class CredentialValidationException : Exception
    {
        public CredentialValidationException(string message) : base(message) { }
        public CredentialValidationException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// The multi-factor part of a login failed.
    /// </summary>
    [Serializable]
    public class MfaCredentialValidationException : CredentialValidationException
    {
        public MfaCredentialValidationException(string message) : base(message) { }
        public MfaCredentialValidationException(string message, Exception inner) : base(message, inner) { }
    }
}
