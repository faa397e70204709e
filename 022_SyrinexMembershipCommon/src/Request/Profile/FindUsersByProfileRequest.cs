/*
 * Request carrying one SettingsPropertyData to a provider, built with either a provider name or
 * true passed to BaseRequest's bool constructor.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Profile
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestProfileNamespace)]
	public class FindUsersByProfileRequest : BaseRequest
	{

		/// <summary>
		/// Starts as a new instance, so the empty constructor never leaves it null, while the other
		/// constructors replace it with their argument, null included.
		/// </summary>
		private SettingsPropertyData _propData = new SettingsPropertyData();

		public FindUsersByProfileRequest()
		{

		}

		public FindUsersByProfileRequest(SettingsPropertyData propData)
			: base(true)
		{
			_propData = propData;
		}

		public FindUsersByProfileRequest(SettingsPropertyData propData, string providerName)
			: base(providerName)
		{
			_propData = propData;
		}

		public SettingsPropertyData SettingsPropData
		{
			get
			{
				return _propData;
			}

			set
			{
				_propData = value;
			}
		}

	}
}
