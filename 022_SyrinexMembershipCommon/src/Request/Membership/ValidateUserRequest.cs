/*
 * Request carrying a user name and password to a named provider; _passwrd has no initializer, so
 * it is null until set.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class ValidateUserRequest : BaseUserRequest
	{

		private string _passwrd;

		public ValidateUserRequest()
		{

		}

		public ValidateUserRequest(string username, string passwrd, string providerName)
			: base(username, providerName)
		{
			_passwrd = passwrd;
		}

		public string Passwrd
		{
			get
			{
				return _passwrd;
			}

			set
			{
				_passwrd = value;
			}
		}

	}

}
