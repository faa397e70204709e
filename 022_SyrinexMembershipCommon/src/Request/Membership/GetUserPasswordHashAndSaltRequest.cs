using System.Xml.Serialization;

namespace Syrinex.Membership.Common.Request.Membership
{
    /// <summary>
    /// Membership - get user password hash and salt
    /// </summary>
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/membership")]
    public class GetUserPasswordHashAndSaltRequest : BaseUserRequest
    {
        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public GetUserPasswordHashAndSaltRequest()
        {
        }
        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public GetUserPasswordHashAndSaltRequest(string username, string providerName)
            : base(username, providerName)
        {
        }
    }
}
