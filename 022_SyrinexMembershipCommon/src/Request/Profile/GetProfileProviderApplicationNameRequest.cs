/*
 * Requests the profile provider's application name; the only data it carries is what BaseRequest
 * holds, optionally a provider name.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Profile {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/profile")]
    public class GetProfileProviderApplicationNameRequest : BaseRequest {
        public GetProfileProviderApplicationNameRequest() : base() { }
        /// <summary>
        /// Unlike most requests here, there is no constructor that passes true to the base, so a
        /// provider name must be given unless the parameterless one is used.
        /// </summary>
        public GetProfileProviderApplicationNameRequest(string providerName)
            : base(providerName) { }
    }
}
