/*
 * Request carrying a string key and an online flag to a named provider; the key starts empty and
 * the flag false until set.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class GetUserByKeyRequest : BaseRequest
	{

		private bool _isOnline;
		private string _key = String.Empty;

		public GetUserByKeyRequest()
		{

		}

		/// <summary>
		/// Both arguments are stored as given, a null key included.
		/// </summary>
		public GetUserByKeyRequest(string key, bool isOnline, string providerName)
			: base(providerName)
		{
			_key = key;
			_isOnline = isOnline;

		}

		public string Key
		{
			get
			{
				return _key;
			}

			set
			{
				_key = value;
			}
		}

		public bool IsOnline
		{
			get
			{
				return _isOnline;
			}

			set
			{
				_isOnline = value;
			}
		}

	}
}
