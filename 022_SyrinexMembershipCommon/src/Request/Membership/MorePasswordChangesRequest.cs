using System.Xml.Serialization;

namespace Syrinex.Membership.Common.Request.Membership
{
    /// <summary>
    /// Membership - check are there more password changes left for user
    /// </summary>
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/membership")]
    public class MorePasswordChangesRequest : BaseUserRequest
    {
        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public MorePasswordChangesRequest()
        {
        }
        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public MorePasswordChangesRequest(string username, string providerName)
            : base(username, providerName)
        {
        }
    }
}
