/*
 * Request carrying a user name and an answer string to a named provider, shaped like
 * GetPasswordRequest, with _answer null until set.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class ResetPasswordRequest : BaseUserRequest
	{
		private string _answer;

		public ResetPasswordRequest()
		{

		}

		public ResetPasswordRequest(string username, string answer, string providerName)
			: base(username, providerName)
		{
			_answer = answer;
		}

		public string Answer
		{
			get
			{
				return _answer;
			}

			set
			{
				_answer = value;
			}
		}

	}
}
