/*
 * Request carrying three profile property names, with no values and no paging, to a named
 * provider.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class FindUsersByMultiProfilesAsXmlRequest : BaseRequest
	{

		/// <summary>
		/// All three start empty rather than null; the constructor stores each argument as given,
		/// null included, and exposes them as ProfilePropertyName, ProfilePropertyName2 and
		/// ProfilePropertyName3.
		/// </summary>
		private string _propName = String.Empty;
		private string _propName2 = String.Empty;
		private string _propName3 = String.Empty;

		public FindUsersByMultiProfilesAsXmlRequest()
		{

		}

		public FindUsersByMultiProfilesAsXmlRequest(string profPropName, string profPropName2, string profPropName3, string providerName)
			: base(providerName)
		{
			_propName = profPropName;
			_propName2= profPropName2;
			_propName3= profPropName3;
		}

		public string ProfilePropertyName
		{
			get
			{
				return _propName;
			}

			set
			{
				_propName = value;
			}
		}

		public string ProfilePropertyName2
		{
			get
			{
				return _propName2;
			}

			set
			{
				_propName2 = value;
			}
		}

		public string ProfilePropertyName3
		{
			get
			{
				return _propName3;
			}

			set
			{
				_propName3 = value;
			}
		}
	}
}
