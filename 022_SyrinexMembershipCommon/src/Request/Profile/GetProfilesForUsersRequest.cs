/*
 * Request carrying a list of user names to a provider, built with either a provider name or true
 * passed to BaseRequest's bool constructor.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Profile
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestProfileNamespace)]
	public class GetProfilesForUsersRequest : BaseRequest
	{

		/// <summary>
		/// Null until assigned; the list is held by reference, so later changes made by the caller
		/// show up here.
		/// </summary>
		private List<string> _usernames;

		public GetProfilesForUsersRequest()
		{

		}

		public GetProfilesForUsersRequest(List<string> usernames)
			: base(true)
		{
			_usernames = usernames;
		}

		public GetProfilesForUsersRequest(List<string> usernames, string providerName)
			: base(providerName)
		{
			_usernames = usernames;
		}

		public List<string> Usernames
		{
			get
			{
				return _usernames;
			}

			set
			{
				_usernames = value;
			}
		}

	}

}
