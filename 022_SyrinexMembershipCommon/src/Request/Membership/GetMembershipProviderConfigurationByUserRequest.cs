using System.Xml.Serialization;

namespace Syrinex.Membership.Common.Request.Membership
{
    /// <summary>
    /// Get membership provider configuration info for user
    /// </summary>
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/membership")]
    public class GetMembershipProviderConfigurationByUserRequest : BaseUserRequest
    {
        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public GetMembershipProviderConfigurationByUserRequest()
        {
        }
        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public GetMembershipProviderConfigurationByUserRequest(string username, string providerName)
            : base(username, providerName)
        {
        }
    }
}
