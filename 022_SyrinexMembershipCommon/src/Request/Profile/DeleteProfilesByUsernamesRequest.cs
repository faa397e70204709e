/*
 * Wraps a list of user names for a delete-profiles-by-username call in an XML-serializable
 * request, with an optional provider name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Syrinex.Membership.Common.Request;
namespace Syrinex.Membership.Common.Request.Profile {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/profile")]
    public class DeleteProfilesByUsernamesRequest : BaseRequest {
        /// <summary>
        /// Has no initializer, so it stays null after the parameterless constructor until Usernames
        /// is set.
        /// </summary>
        private List<string> _usernames;

        public DeleteProfilesByUsernamesRequest() : base() { }
        /// <summary>
        /// Stores the caller's list reference, not a copy, so later edits to that list show up in
        /// this request.
        /// </summary>
        public DeleteProfilesByUsernamesRequest(List<string> usernames) : base(true) {
            _usernames = usernames;
        }

        public DeleteProfilesByUsernamesRequest(List<string> usernames,
            string providerName) : base(providerName) {
                _usernames = usernames;
        }

        public List<string> Usernames {
            get {
                return _usernames;
            }
            set {
                _usernames = value;
            }
        }
    }
}
