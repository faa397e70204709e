/*
 * Copies a profile's summary data into an XML-serializable object and rebuilds a ProfileInfo from
 * it. The ProfileInfo constructor fills every field from the source. CreateProfileInfo passes the
 * stored values back through the ProfileInfo constructor.
 */
using System;
using System.Web.Profile;
using System.Xml.Serialization;

namespace Syrinex.Membership.Common
{
    [XmlType(Namespace = "http://schemas.solnero.com/security/profile")]
    public class ProfileInfoData
    {
        #region Private Members

        private bool _isAnonymous;
        /// <summary>
        /// Size as reported by the source ProfileInfo; it is copied here, never computed.
        /// </summary>
        private int _size;
        private DateTime _lastActivityDate = DateTime.MinValue;
        private DateTime _lastUpdatedDate = DateTime.MinValue;
        private string _username = String.Empty;

        #endregion

        public ProfileInfoData()
        {
        }

        /// <summary>
        /// Unlike MembershipUserData, there is no null check here, so info must be non-null.
        /// </summary>
        public ProfileInfoData(ProfileInfo info)
        {
            _isAnonymous = info.IsAnonymous;
            _lastActivityDate = info.LastActivityDate;
            _lastUpdatedDate = info.LastUpdatedDate;
            _size = info.Size;
            _username = info.UserName;
        }

        /// <summary>
        /// Arguments follow the ProfileInfo constructor's order: name, anonymous flag, activity
        /// date, update date, size. The data object must be non-null.
        /// </summary>
        public static ProfileInfo CreateProfileInfo(ProfileInfoData profileInfoData)
        {
            return new ProfileInfo(profileInfoData.Username,
                                    profileInfoData.IsAnonymous,
                                    profileInfoData.LastActivityDate,
                                    profileInfoData.LastUpdatedDate,
                                    profileInfoData.Size);
        }


        #region Public Properties

        public DateTime LastActivityDate
        {
            get { return _lastActivityDate; }
            set { _lastActivityDate = value; }
        }

        public DateTime LastUpdatedDate
        {
            get { return _lastUpdatedDate; }
            set { _lastUpdatedDate = value; }
        }

        public bool IsAnonymous
        {
            get { return _isAnonymous; }
            set { _isAnonymous = value; }
        }

        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// Named Username here while ProfileInfo uses UserName, and the XML element takes this
        /// spelling.
        /// </summary>
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        #endregion
    }
}
