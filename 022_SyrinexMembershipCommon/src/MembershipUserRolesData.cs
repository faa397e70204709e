/*
 * Extends MembershipUserData with a list of role names, so a user and its roles travel as one
 * XML-serializable object.
 */
using System.Collections.Generic;
using System.Web.Security;
using System.Xml.Serialization;

namespace Syrinex.Membership.Common
{
    [XmlType(Namespace = "http://schemas.solnero.com/security/membership")]
    public class MembershipUserRolesData : MembershipUserData
    {
        private List<string> _roles = new List<string>();

        #region Constructors
        public MembershipUserRolesData() { }

        public MembershipUserRolesData(MembershipUser user)
            : base(user) { }

        public MembershipUserRolesData(MembershipUser user, MembershipCreateStatus status, List<string> roles)
            : base(user, status)
        {
            // Stores the caller's list as given, which may be null; the other constructors keep
            // the empty list.
            _roles = roles;
        }

        #endregion

        #region Public Propterties

        public List<string> Roles
        {
            get { return _roles; }
            set { _roles = value; }
        }

        #endregion
    }
}
