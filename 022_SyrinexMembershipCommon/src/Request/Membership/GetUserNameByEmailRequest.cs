/*
 * Request carrying an email address and an online flag to a named provider; the email starts empty
 * and the flag false.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class GetUserNameByEmailRequest : BaseRequest
	{

		private bool _isOnline;
		private string _email = String.Empty;

		public GetUserNameByEmailRequest()
		{

		}

		/// <summary>
		/// Arguments are stored as given, a null email included, and BaseRequest gets only the
		/// provider name.
		/// </summary>
		public GetUserNameByEmailRequest(string email, bool isOnline, string providerName)
			: base(providerName)
		{
			_email = email;
			_isOnline = isOnline;

		}

		public string Email
		{
			get
			{
				return _email;
			}

			set
			{
				_email = value;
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
