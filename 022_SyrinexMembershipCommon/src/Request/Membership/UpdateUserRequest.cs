/*
 * Request carrying a MembershipUserData record plus a second provider name to the provider named
 * in BaseRequest.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class UpdateUserRequest : BaseRequest
	{

		private MembershipUserData _userData;
		private String _memProviderName = String.Empty;

		public UpdateUserRequest()
		{
		}

		/// <summary>
		/// Two names arrive: memProviderName is stored in MemProviderName, while providerName goes
		/// to the base, and swapping them still compiles.
		/// </summary>
		public UpdateUserRequest(string memProviderName, MembershipUserData userData, string providerName)
			: base(providerName)
		{
			_memProviderName = memProviderName;
			_userData = userData;
		}

		public string MemProviderName
		{
			get
			{
				return _memProviderName;
			}

			set
			{
				_memProviderName = value;
			}
		}

		public MembershipUserData UserData
		{
			get
			{
				return _userData;
			}

			set
			{
				_userData = value;
			}
		}

	}
}
