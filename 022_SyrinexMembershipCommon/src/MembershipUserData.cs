/*
 * Carries a membership user's fields in an XML-serializable form and turns them back into a user
 * object. The MembershipUser constructor copies each field, but leaves activity, login and online
 * data at their defaults for Active Directory users. Password status and info are taken only from
 * a SyrinexMembershipUser, and a null user only sets UserIsNull. The status overload also records
 * a creation status and marks it valid. CreateMembershipUser goes the other way and builds a
 * SyrinexMembershipUser from the stored values.
 */
using System;
using System.Web.Security;
using System.Xml;
using System.Xml.Serialization;

namespace Syrinex.Membership.Common
{
    [XmlType(Namespace = "http://schemas.solnero.com/security/membership")]
    public class MembershipUserData
    {
        /// <summary>
        /// Set only when the constructor is given null; every other field then keeps its initial
        /// value.
        /// </summary>
        bool _userIsNull = false;
        string _userName = String.Empty;
        string _comment = String.Empty;
        DateTime _creationDate = DateTime.MinValue;
        string _email = String.Empty;
        bool _isApproved = false;
        bool _isLockedOut = false;
        bool _isOnline = false;
        DateTime _lastActivityDate = DateTime.MinValue;
        DateTime _lastLockoutDate = DateTime.MinValue;
        DateTime _lastLoginDate = DateTime.MinValue;
        DateTime _lastPasswordChangedDate = DateTime.MinValue;
        string _passwordQuestion = String.Empty;
        /// <summary>
        /// Holds the key as text, so a key such as a Guid comes back from CreateMembershipUser as
        /// its string form rather than the original object.
        /// </summary>
        string _providerUserKey = String.Empty;
        /// <summary>
        /// _status starts as Success, so this flag is what tells a real Success apart from a status
        /// that was never given. Only the two-argument constructor or the setter makes it true.
        /// </summary>
        bool _statusValid = false;
        MembershipCreateStatus _status = MembershipCreateStatus.Success;
        /// <summary>
        /// No initializer, so it holds the enum's default value unless the source is a
        /// SyrinexMembershipUser.
        /// </summary>
        PasswordStatus _passwrdStatus;
        /// <summary>
        /// Starts as an empty instance so CreateMembershipUser can read its members for users that
        /// were not a SyrinexMembershipUser. The setter can still replace it with null.
        /// </summary>
        PasswordInfo _passwordInfo = new PasswordInfo();
        XmlAttribute[] _extendedAttributes = new XmlAttribute[0];
        XmlElement[] _extendedElements = new XmlElement[0];

        public MembershipUserData()
        {
        }

        public MembershipUserData(MembershipUser user)
        {
            if (user != null)
            {
                _userName = user.UserName;
                _comment = user.Comment;
                _creationDate = user.CreationDate;
                _email = user.Email;
                _isApproved = user.IsApproved;
                _isLockedOut = user.IsLockedOut;

                // If the MembershipUser object is an AD user, assign data accordinglly
                if (user is ActiveDirectoryMembershipUser)
                {
                    // Active Directory users get MinValue dates and offline status here instead of
                    // values read from the user.
                    _lastActivityDate = DateTime.MinValue;
                    _lastLoginDate = DateTime.MinValue;
                    _isOnline = false;
                }
                else
                {
                    _lastActivityDate = user.LastActivityDate;
                    _lastLoginDate = user.LastLoginDate;
                    _isOnline = user.IsOnline;
                }

                _lastLockoutDate = user.LastLockoutDate;
                _lastPasswordChangedDate = user.LastPasswordChangedDate;
                _passwordQuestion = user.PasswordQuestion;
                // ToString is called on the key, so the user must have a non-null ProviderUserKey.
                _providerUserKey = user.ProviderUserKey.ToString();

                // Only this type supplies password status and info; for other users both keep
                // their initial values.
                SyrinexMembershipUser syrinexUser = user as SyrinexMembershipUser;
                if (syrinexUser != null)
                {
                    _passwrdStatus = syrinexUser.PasswordStatus;
                    _passwordInfo = syrinexUser.PasswordInfo;
                }
            }
            else
            {
                _userIsNull = true;
            }
        }

        public MembershipUserData(MembershipUser user, MembershipCreateStatus status)
            : this(user)
        {
            _status = status;
            _statusValid = true;
        }

        #region Collections

        /// <summary>
        /// Collects unknown XML attributes so newer senders do not fail deserialization; what is
        /// read here is written back.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] ExtendedAttributes
        {
            get { return _extendedAttributes; }
            set { _extendedAttributes = value; }
        }

        /// <summary>
        /// Collects unknown child elements in the same way, so they are kept and written back.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] ExtendedElements
        {
            get { return _extendedElements; }
            set { _extendedElements = value; }
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// userData and its PasswordInfo must be non-null. The key is passed on as the stored
        /// string, and UserIsNull, IsOnline, Status and StatusValid play no part in the result.
        /// </summary>
        public static MembershipUser CreateMembershipUser(string providerName, MembershipUserData userData)
        {
            MembershipUser user 
                = new SyrinexMembershipUser(providerName,
                                                   userData.UserName,
                                                   userData.ProviderUserKey,
                                                   userData.Email,
                                                   userData.PasswordQuestion,
                                                   userData.Comment,
                                                   userData.IsApproved,
                                                   userData.IsLockedOut,
                                                   userData.CreationDate,
                                                   userData.LastLoginDate,
                                                   userData.LastActivityDate,
                                                   userData.LastPasswordChangedDate,
                                                   userData.LastLockoutDate,
                                                   userData.PasswordStatus,
                                                   userData.PasswordInfo.PasswordChangeReason,
                                                   userData.PasswordInfo.DaysToPasswordExpiration);

            return user;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Public getters and setters on every property let XmlSerializer restore all fields, this
        /// flag included, on the receiving side.
        /// </summary>
        public bool UserIsNull
        {
            get { return _userIsNull; }
            set { _userIsNull = value; }
        }

        public string UserName
        {
            get { return _userName;}
            set { _userName = value; }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        public DateTime CreationDate
        {
            get { return _creationDate; }
            set { _creationDate = value; }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public bool IsApproved
        {
            get { return _isApproved; }
            set { _isApproved = value; }
        }

        public bool IsLockedOut
        {
            get { return _isLockedOut; }
            set { _isLockedOut = value; }
        }

        public bool IsOnline
        {
            get { return _isOnline; }
            set { _isOnline = value; }
        }

        public DateTime LastActivityDate
        {
            get { return _lastActivityDate; }
            set { _lastActivityDate = value; }
        }

        public DateTime LastLockoutDate
        {
            get { return _lastLockoutDate; }
            set { _lastLockoutDate = value; }
        }

        public DateTime LastLoginDate
        {
            get { return _lastLoginDate; }
            set { _lastLoginDate = value; }
        }

        public DateTime LastPasswordChangedDate
        {
            get { return _lastPasswordChangedDate; }
            set { _lastPasswordChangedDate = value; }
        }

        public string PasswordQuestion
        {
            get { return _passwordQuestion; }
            set { _passwordQuestion = value; }
        }

        public string ProviderUserKey
        {
            get { return _providerUserKey; }
            set { _providerUserKey = value; }
        }

        public bool StatusValid
        {
            get { return _statusValid; }
            set { _statusValid = value; }
        }

        /// <summary>
        /// Meaningful only when StatusValid is true.
        /// </summary>
        public MembershipCreateStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public PasswordStatus PasswordStatus
        {
            get { return _passwrdStatus; }
            set { _passwrdStatus = value; }
        }

        
        public PasswordInfo PasswordInfo
        {
            get { return _passwordInfo; }
            set { _passwordInfo = value; }
        }
        #endregion
    }
}
