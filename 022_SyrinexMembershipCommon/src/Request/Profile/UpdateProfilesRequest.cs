/*
 * Request carrying a profile property name with its old and new values to a provider, built with
 * either a provider name or true for BaseRequest's bool constructor.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Profile
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestProfileNamespace)]
	public class UpdateProfilesRequest : BaseRequest
	{

		/// <summary>
		/// All three start empty rather than null; both constructors take name, old value and new
		/// value in that order, and swapping the two values still compiles.
		/// </summary>
		private string _propName = String.Empty;
		private string _oldPropValue = String.Empty;
		private string _newPropValue = String.Empty;

		public UpdateProfilesRequest()
		{

		}

		public UpdateProfilesRequest(string propName, string oldPropValue, string newPropValue)
			: base(true)
		{
			_propName = propName;
			_oldPropValue = oldPropValue;
			_newPropValue = newPropValue;
		}

		public UpdateProfilesRequest(string propName, string oldPropValue, string newPropValue, string providerName)
			: base(providerName)
		{
			_propName = propName;
			_oldPropValue = oldPropValue;
			_newPropValue = newPropValue;
		}

		public string PropertyName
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

		public string OldPropertyValue
		{
			get
			{
				return _oldPropValue;
			}

			set
			{
				_oldPropValue = value;
			}
		}

		public string NewPropertyValue
		{
			get
			{
				return _newPropValue;
			}

			set
			{
				_newPropValue = value;
			}
		}

	}
}
