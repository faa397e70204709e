/*
 * Request carrying what a new user needs, namely name, password, email, question, answer, an
 * approval flag and a provider key, to a named provider.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class CreateUserRequest : BaseUserRequest
	{
		/// <summary>
		/// These fields have no initializers, so the empty constructor leaves the strings and the
		/// key null and IsApproved false.
		/// </summary>
		private string _email;
		private string _answer;
		private string _passwrd;
		private string _passwrdQuestion;
		private bool _isApproved;
		private object _providerUserKey;

		public CreateUserRequest()
		{

		}

		/// <summary>
		/// The passwrdAnswer argument is exposed as Answer, and providerUserKey is typed object, so
		/// any value, null included, is accepted.
		/// </summary>
		public CreateUserRequest(string username, string passwrd, string email, string passwrdQuestion, string passwrdAnswer, bool isApproved, object providerUserKey, string providerName)
			: base(username, providerName)
		{
			_email = email;
			_passwrd = passwrd;
			_answer = passwrdAnswer;
			_passwrdQuestion = passwrdQuestion;
			_isApproved = isApproved;
			_providerUserKey = providerUserKey;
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

		public string PasswrdQuestion
		{
			get
			{
				return _passwrdQuestion;
			}

			set
			{
				_passwrdQuestion = value;
			}
		}

		public bool IsApproved
		{
			get
			{
				return _isApproved;
			}

			set
			{
				_isApproved = value;
			}
		}

		public object ProviderUserKey
		{
			get
			{
				return _providerUserKey;
			}

			set
			{
				_providerUserKey = value;
			}
		}
	}
}
