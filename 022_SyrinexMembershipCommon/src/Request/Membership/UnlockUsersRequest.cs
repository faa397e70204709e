/*
 * Request carrying one profile name/value pair, excluded roles, two filter flags, a time window
 * and a current UTC time to a named provider; its members match GetCountLockedUsersRequest one for
 * one.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class UnlockUsersRequest : BaseMultiProfilesRequest
	{
 
		private bool _filterDisabled = false;
		private bool _filterOffline = false;
		private int _userOnlinetimeWin = 0;
		/// <summary>
		/// MinValue until assigned, just as the flags stay false and the window zero.
		/// </summary>
		private DateTime _currentUTC = DateTime.MinValue;

		public UnlockUsersRequest()
		{

		}

		/// <summary>
		/// The base gets String.Empty for the user name and the second profile pair, and excluded
		/// roles come after currentUTC in the argument list.
		/// </summary>
		public UnlockUsersRequest( string profilePropName, string profilePropValue, bool filterDisabled, bool filterOffline, int userOnlineTimeWin, DateTime currentUTC, string[] excludeRoles, string providerName)
			: base(String.Empty, profilePropName, profilePropValue, String.Empty, String.Empty, excludeRoles, providerName)
		{
			_filterDisabled = filterDisabled;
			_filterOffline = filterOffline;
			_userOnlinetimeWin = userOnlineTimeWin;
			_currentUTC = currentUTC;
		}

		public bool FilterDisabled
		{
			get
			{
				return _filterDisabled;
			}

			set
			{
				_filterDisabled = value;
			}
		}

		public bool FilterOffline
		{
			get
			{
				return _filterOffline;
			}

			set
			{
				_filterOffline = value;
			}
		}

		public int UserOnlineTimeWindow
		{
			get
			{
				return _userOnlinetimeWin;
			}

			set
			{
				_userOnlinetimeWin = value;
			}
		}

		public DateTime CurrentUTC
		{
			get
			{
				return _currentUTC;
			}

			set
			{
				_currentUTC = value;
			}
		}
	}
}
