/*
 * Carries one page of ProfileInfoData across XML serialization with an optional total record
 * count. TotalRecordsValid tells whether the count was supplied.
 */
using System.Xml.Serialization;

namespace Syrinex.Membership.Common
{
    [XmlType(Namespace = "http://schemas.solnero.com/security/profile")]
    public class ProfileInfoDataPagedCollection
    {
        /// <summary>
        /// Null until it is set by a constructor or by the Profiles setter.
        /// </summary>
        private ProfileInfoData[] _profiles;
        private bool _totalRecordsValid = false;
        private int _totalRecords = 0;

        public ProfileInfoDataPagedCollection()
        {
        }

        public ProfileInfoDataPagedCollection(ProfileInfoData[] profiles)
        {
            _profiles = profiles;
        }

        public ProfileInfoDataPagedCollection(ProfileInfoData[] profiles, int totalRecords)
            : this(profiles)
        {
            _totalRecords = totalRecords;
            _totalRecordsValid = true;
        }

        #region Public Properties

        public ProfileInfoData[] Profiles
        {
            get { return _profiles; }
            set { _profiles = value; }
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
