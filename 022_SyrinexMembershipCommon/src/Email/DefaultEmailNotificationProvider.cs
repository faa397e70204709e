/*
 * Concrete email notification provider that points the base command builder at one fixed stored
 * procedure.
 */
using System.Collections.Generic;
using System.Configuration.Provider;
using System.Data.SqlClient;


namespace Syrinex.Membership.Common.Email
{
	public class DefaultEmailNotificationProvider : EmailNotificationProviderBase
	{
		public DefaultEmailNotificationProvider()
			: base()
		{

		}


		protected override string GetStoredProcedureName()
		{
			return "GetUsersDefaultDataForPasswordExpirationAlert";
		}

		protected override List<SqlParameter> GetParameters(List<SqlParameter> paramList)
		{
			// Returns the caller's list itself, so GetDBCommand adds exactly those parameters and
			// no others.
			return paramList;
		}

		public override bool SendEmailAlert(string xmlData)
		{
			return false;
		}
	}

}
