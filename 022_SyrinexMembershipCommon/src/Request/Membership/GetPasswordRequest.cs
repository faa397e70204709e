/*
 * Request carrying a user name and an answer string to a named provider; _answer has no
 * initializer, so it stays null until set.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class GetPasswordRequest : BaseUserRequest
	{

		private string _answer;

		public GetPasswordRequest()
		{

		}

		public GetPasswordRequest(string username, string answer, string providerName)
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
