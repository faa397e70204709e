/*
 * Base for email notification providers: GetDBCommand builds a stored-procedure SqlCommand whose
 * name and parameters come from two abstract hooks that each subclass supplies.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Provider;
using System.Data.SqlClient;


namespace Syrinex.Membership.Common.Email
{
	public abstract class EmailNotificationProviderBase
	{
		public string Name { get; set; }


		protected abstract String GetStoredProcedureName();

		protected abstract List<SqlParameter> GetParameters(List<SqlParameter> paramArray);


		/// <summary>
		/// The returned command has no connection set, so the caller must assign one before
		/// executing it.
		/// </summary>
		public virtual SqlCommand GetDBCommand(List<SqlParameter> paramList)
		{
			SqlCommand cmd = new SqlCommand();

			cmd.CommandText = GetStoredProcedureName();
			cmd.CommandType = System.Data.CommandType.StoredProcedure;

			cmd.Parameters.AddRange(GetParameters(paramList).ToArray());

			return cmd;
		}


		public abstract bool SendEmailAlert(String xmlData);
	}
}
