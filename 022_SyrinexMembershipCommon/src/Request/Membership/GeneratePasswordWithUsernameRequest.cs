using System.Xml.Serialization;

namespace Syrinex.Membership.Common.Request.Membership
{
    /// <summary>
    /// Membership - generate a new password for user
    /// </summary>
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/membership")]
    public class GeneratePasswordWithUsernameRequest : BaseUserRequest
    {
        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public GeneratePasswordWithUsernameRequest()
        {
        }
        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public GeneratePasswordWithUsernameRequest(string username, string providerName)
            : base(username, providerName)
        {
        }
    }
}
