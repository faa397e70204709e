using System.Xml.Serialization;

namespace Syrinex.Membership.Common.Request.Membership
{
    /// <summary>
    /// Manually unlock a user
    /// </summary>
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/membership")]
    public class UnlockUserRequest : BaseUserRequest
    {
        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public UnlockUserRequest()
        {
        }
        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public UnlockUserRequest(string username, string providerName)
            : base(username, providerName)
        {
        }
    }
}
