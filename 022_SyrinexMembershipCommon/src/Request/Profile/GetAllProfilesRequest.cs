/*
 * Has no fields of its own. All its data is the authentication option, page index, page size and
 * optional provider name held by BaseProfileRequest.
 */
using System.Xml.Serialization;
using System.Web.Profile;
namespace Syrinex.Membership.Common.Request.Profile {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/profile")]
    public class GetAllProfilesRequest : BaseProfileRequest {
        /// <summary>
        /// The parameterless constructor lets XmlSerializer create the object.
        /// </summary>
        public GetAllProfilesRequest() : base() { }
        public GetAllProfilesRequest(ProfileAuthenticationOption profAuthOption,
            int pageIndex, int pageSize) : base(profAuthOption, pageIndex, pageSize) { }
        public GetAllProfilesRequest(ProfileAuthenticationOption profAuthOption,
            int pageIndex,
            int pageSize,
            string providerName) : base(profAuthOption, pageIndex, pageSize, providerName) { }
    }
}
