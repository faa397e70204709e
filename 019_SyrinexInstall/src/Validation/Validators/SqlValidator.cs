/*
 * Checks that a SQL Server connection string works by opening and closing a SqlConnection. Success
 * returns true. Every failure throws an Exception whose tab-indented message carries the original
 * type and message, plus ErrorCode for a SqlException, so false is never returned.
 */
using System;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace Syrinex.Install.Validation.Validators
{
    internal static class SqlValidator
    {
        internal static bool ValidateSqlConnection(string connectionString)
        {
            try
            {

                //Verify that the Connection String was provided
                if (String.IsNullOrEmpty(connectionString))
                {
                    // Thrown inside the try, so the general catch wraps it again and reports the
                    // type as System.Exception.
                    throw new Exception("Database ConnectionString was not specified");
                }

                //Open new SQL Connection
                SqlConnection conn = new SqlConnection(connectionString);
                conn.Open();
                conn.Close();
            }
            catch (SqlException exc)
            {
                throw new Exception(string.Format("\tError Type: {0}\r\n\tError Code: {1}\r\n\tError Description: {2}", exc.GetType(), exc.ErrorCode.ToString(), exc.Message));
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("\tError Type: {0}\r\n\tError Description: {1}", exc.GetType(), exc.Message));
            }

            return true;
        }
    }
}
