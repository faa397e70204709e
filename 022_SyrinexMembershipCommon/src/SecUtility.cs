using System;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Data;
using System.Data.SqlClient;

namespace Syrinex.Membership.Common
{
    /// <summary>
    /// Configuration and parameter checks shared by the providers.
    /// </summary>
    internal static class SecUtility
    {
        /// <summary>
        /// The integer setting, or the default when it is missing or empty; a value that is not a
        /// number, is below 1 (below 0 when zero is allowed) or above a nonzero maximum throws.
        /// </summary>
        internal static int GetIntValue(NameValueCollection config, string valueName, int defaultValue, bool zeroAllowed, int maxValueAllowed)
        {
            string value = config[valueName];
            if (String.IsNullOrEmpty(value))
            {
                return defaultValue;
            }
            int result;
            if (!Int32.TryParse(value, out result) || result < (zeroAllowed ? 0 : 1))
            {
                throw new ProviderException("The value of '" + valueName + "' must be " + (zeroAllowed ? "zero or a positive" : "a positive") + " integer.");
            }
            if (maxValueAllowed > 0 && result > maxValueAllowed)
            {
                throw new ProviderException("The value of '" + valueName + "' cannot exceed " + maxValueAllowed + ".");
            }
            return result;
        }

        /// <summary>
        /// Trims the parameter, then rejects null, empty, overlong (maxSize above 0) or comma-holding
        /// values as asked.
        /// </summary>
        internal static void CheckParameter(ref string param, bool checkForNull, bool checkIfEmpty, bool checkForCommas, int maxSize, string paramName)
        {
            if (param == null)
            {
                if (checkForNull)
                {
                    throw new ArgumentNullException(paramName);
                }
                return;
            }
            param = param.Trim();
            if (checkIfEmpty && param.Length < 1)
            {
                throw new ArgumentException("The parameter '" + paramName + "' must not be empty.", paramName);
            }
            if (maxSize > 0 && param.Length > maxSize)
            {
                throw new ArgumentException("The parameter '" + paramName + "' is too long: it must not exceed " + maxSize + " characters.", paramName);
            }
            if (checkForCommas && param.Contains(","))
            {
                throw new ArgumentException("The parameter '" + paramName + "' must not contain commas.", paramName);
            }
        }

        /// <summary>
        /// Asks dbo.aspnet_CheckSchemaVersion about each feature once per provider: 0 passes, anything
        /// else marks the schema as wrong (-1) for good.
        /// </summary>
        internal static void CheckSchemaVersion(ProviderBase provider, SqlConnection connection, string[] features, string version, ref int schemaVersionCheck)
        {
            if (schemaVersionCheck == -1)
            {
                throw new ProviderException("The database schema is not compatible with the " + provider.Name + " provider.");
            }
            if (schemaVersionCheck != 0)
            {
                return;
            }
            lock (provider)
            {
                foreach (string feature in features)
                {
                    SqlCommand command = new SqlCommand("dbo.aspnet_CheckSchemaVersion", connection) { CommandType = CommandType.StoredProcedure };
                    command.Parameters.Add(new SqlParameter("@Feature", feature));
                    command.Parameters.Add(new SqlParameter("@CompatibleSchemaVersion", version));
                    SqlParameter returnValue = command.Parameters.Add(new SqlParameter("@ReturnValue", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });
                    command.ExecuteNonQuery();
                    if ((returnValue.Value as int? ?? -1) != 0)
                    {
                        schemaVersionCheck = -1;
                        throw new ProviderException("The database schema is not compatible with the " + provider.Name + " provider.");
                    }
                }
                schemaVersionCheck = 1;
            }
        }
    }
}
