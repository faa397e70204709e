/*
 * Request carrying a paged collection of profile records to a provider; one constructor passes a
 * provider name to BaseRequest, and the other passes true to its bool overload instead.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Profile
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestProfileNamespace)]
	public class DeleteProfilesRequest : BaseRequest
	{

		/// <summary>
		/// Null until a constructor or the setter assigns it.
		/// </summary>
		private ProfileInfoDataPagedCollection _profiles;

		public DeleteProfilesRequest()
		{

		}

		public DeleteProfilesRequest(ProfileInfoDataPagedCollection profiles)
			: base(true)
		{
			_profiles = profiles;
		}

		public DeleteProfilesRequest(ProfileInfoDataPagedCollection profiles, string providerName)
			: base(providerName)
		{
			_profiles = profiles;
		}

		public ProfileInfoDataPagedCollection Profiles
		{
			get
			{
				return _profiles;
			}

			set
			{
				_profiles = value;
			}
		}

	}

}
