using System.Xml.Serialization;

namespace Syrinex.Membership.Common.Request.Membership
{
    /// <summary>
    /// Manually lock a user
    /// </summary>
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/membership")]
    public class LockUserRequest : BaseUserRequest
    {
        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public LockUserRequest()
        {
        }
        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public LockUserRequest(string username, string providerName)
            : base(username, providerName)
        {
        }
    }
}
