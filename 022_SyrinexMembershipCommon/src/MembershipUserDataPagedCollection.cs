/*
 * Carries one page of MembershipUserData across XML serialization together with an optional total
 * record count. TotalRecordsValid tells whether that count was given.
 */
using System.Xml.Serialization;

namespace Syrinex.Membership.Common
{
    [XmlType(Namespace = "http://schemas.solnero.com/security/membership")]
    public class MembershipUserDataPagedCollection
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used and nothing sets Users.
        /// </summary>
        private MembershipUserData[] _users;
        private bool _totalRecordsValid = false;
        private int _totalRecords = 0;

        public MembershipUserDataPagedCollection()
        {
        }

        public MembershipUserDataPagedCollection(MembershipUserData[] users)
        {
            _users = users;
        }

        public MembershipUserDataPagedCollection(MembershipUserData[] users, int totalRecords)
            :this(users)
        {
            _totalRecords = totalRecords;
            _totalRecordsValid = true;
        }

        #region Public Properties

        public MembershipUserData[] Users
        {
            get { return _users; }
            set { _users = value; }
        }

        public bool TotalRecordsValid
        {
            get { return _totalRecordsValid; }
            set { _totalRecordsValid = value; }
        }

        public int TotalRecords
        {
            get { return _totalRecords; }
            set { _totalRecords = value; }
        }

        #endregion
    }
}
