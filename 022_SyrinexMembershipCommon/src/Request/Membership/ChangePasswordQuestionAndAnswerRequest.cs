/*
 * Request carrying a user name, password, question and answer to a named provider; XmlSerializer
 * builds it with the empty constructor and then fills it through the setters.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class ChangePasswordQuestionAndAnswerRequest : BaseUserRequest
	{

		/// <summary>
		/// All three start empty, not null; the constructor takes the password before the question
		/// and answer, and stores each argument as given.
		/// </summary>
		private string _question = String.Empty;
		private string _answer = String.Empty;
		private string _passwrd = String.Empty;

		public ChangePasswordQuestionAndAnswerRequest()
		{

		}

		public ChangePasswordQuestionAndAnswerRequest(string username, string passwrd, string question, string answer, string providerName)
			: base(username, providerName)
		{
			_passwrd = passwrd;
			_answer = answer;
			_question = question;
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

		public string Question
		{
			get
			{
				return _question;
			}

			set
			{
				_question = value;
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

	}
}
