/*
 * Adds role categories, role descriptions and named privileges on top of the SQL Server role
 * provider, all stored and read through stored procedures that are scoped by the provider's
 * application name. Initialize must run first, because it resolves the connection string, command
 * timeout and default membership provider name that the other methods use. Each public method
 * opens its own connection, runs the schema check, builds one stored-procedure command from the
 * parameter helpers and maps reader rows through the null-tolerant column readers into role,
 * privilege or membership user objects. Several methods call others while their own connection is
 * still open, so one call can hold more than one connection at a time.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.Hosting;

namespace Syrinex.Membership.Common
{
    public class SyrinexRoleProvider : SqlRoleProvider
    {
        #region Constants

        /// <summary>
        /// Used as the provider name when Initialize is called with a null or empty name.
        /// </summary>
        private const string _providerName = "SyrinexRoleProvider";
        /// <summary>
        /// Written into the config's "description" entry when the configuration leaves it empty,
        /// before the config reaches the base provider.
        /// </summary>
        private const string _providerDescription = "Extends the SqlRoleProvider to support role categories and privileges.";
        #endregion

        #region Private Fields

        /// <summary>
        /// Resolved in Initialize from the named connection string entry; OpenConnection builds
        /// every connection from it, so it must be set before any data method runs.
        /// </summary>
        private string _sqlConnectionString = string.Empty;
        /// <summary>
        /// Name of the site's default membership provider, read in Initialize.
        /// FindUsersInRoleCategoryForProfiles stamps it onto each user it returns and throws while
        /// it is empty.
        /// </summary>
        private string _defaultMembershipProvider = string.Empty;
        /// <summary>
        /// Filled from the optional dataAccessProvider config entry, or empty when the entry is
        /// absent. No method in this class reads it apart from the property.
        /// </summary>
        private string _dataAccessProvider = string.Empty;
        /// <summary>
        /// Applied as CommandTimeout, in seconds, to every command built here. Initialize reads it
        /// from the commandTimeout config entry.
        /// </summary>
        private int _CommandTimeout;
        /// <summary>
        /// Passed by reference to SecUtility.CheckSchemaVersion on every call so the helper can
        /// keep its state across calls; Initialize resets it to 0.
        /// </summary>
        private int _SchemaVersionCheck;

        #endregion

        #region Constructors

        /// <summary>
        /// The runtime creates the provider through this parameterless constructor and configures
        /// it afterwards through Initialize.
        /// </summary>
        public SyrinexRoleProvider()
        {
        }

        #endregion

        #region Provider property

        /// <summary>
        /// Lets code read or override the dataAccessProvider value after Initialize has set it.
        /// </summary>
        public string DataAccessProvider
        {
            set { this._dataAccessProvider = value; }
            get { return this._dataAccessProvider; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Validates the config, resolves this class's own settings and then hands the remaining
        /// entries to SqlRoleProvider.Initialize. A null config throws ArgumentNullException. A
        /// missing connectionStringName, a name with no matching connection string, or an empty
        /// connection string each throw ProviderException before the base class is initialized.
        /// </summary>
        public override void Initialize(string name, System.Collections.Specialized.NameValueCollection config)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            if (string.IsNullOrEmpty(name))
                name = _providerName;

            // Remove followed by Add replaces the empty entry. Add alone would append a second
            // value under the existing "description" key of the NameValueCollection.
            if (string.IsNullOrEmpty(config["description"]))
            {
                config.Remove("description");
                config.Add("description", _providerDescription);
            }

            // Clearing the schema-check state makes the next CheckSchemaVersion call start afresh
            // after re-initialization.
            this._SchemaVersionCheck = 0;

            // Reads the "commandTimeout" entry through the shared helper with 30 as the argument
            // passed for the default; every SqlCommand in this class uses the result.
            this._CommandTimeout = SecUtility.GetIntValue(config, "commandTimeout", 30, true, 0);

            // The config holds the connection string's name, not the string itself; the name is
            // looked up in the web configuration's connection strings below.
            string connection = config["connectionStringName"];
            if (connection == null || connection.Length < 1)
            {
                throw new ProviderException("Syrinex Role Provider Connection name not specified");
            }

            // A missing entry becomes an empty string, so the field is never null.
            this._dataAccessProvider = config["dataAccessProvider"] == null ? string.Empty : config["dataAccessProvider"];

            //Get the connection string from the Web.Config.
            System.Configuration.ConnectionStringSettings connObj = System.Web.Configuration.WebConfigurationManager.ConnectionStrings[connection];

            // The named entry doesn't exist in the configuration's connection strings.
            if (connObj == null)
            {
                throw new ProviderException("Role Provider Connection string not found");
            }

            this._sqlConnectionString = connObj.ConnectionString;

            // The entry exists but its connection string is empty.
            if (this._sqlConnectionString == null || this._sqlConnectionString.Length < 1)
            {
                throw new ProviderException("Role Provider Connection string not found");
            }

            //Get the default member provider
            System.Web.Configuration.MembershipSection membershipSection = (MembershipSection)System.Web.Configuration.WebConfigurationManager.GetSection("system.web/membership");

            // Only the provider's name is kept; it is used later when building
            // SyrinexMembershipUser objects for search results.
            this._defaultMembershipProvider = membershipSection.DefaultProvider;

            //Now Initialize through the base class.
            config.Remove("dataAccessProvider");

            // The dataAccessProvider entry was removed just above because
            // SqlRoleProvider.Initialize throws on config attributes it doesn't recognize. The
            // base class then consumes connectionStringName, commandTimeout, description and
            // applicationName itself.
            base.Initialize(name, config);
        }

        /// <summary>
        /// Runs before every command in this class, checking the database against features "Common"
        /// and "Membership" at version "1". The shared _SchemaVersionCheck field is passed by
        /// reference so the helper can record its state.
        /// </summary>
        private void CheckSchemaVersion(SqlConnection connection)
        {
            string[] features = { "Common", "Membership" };
            string version = "1";

            SecUtility.CheckSchemaVersion(this, connection, features, version, ref _SchemaVersionCheck);
        }

        /// <summary>
        /// Builds an input parameter. A null value becomes DBNull.Value with IsNullable set, so for
        /// example a role whose Description is null is sent as SQL NULL rather than leaving the
        /// parameter without a value.
        /// </summary>
        private SqlParameter CreateInputParam(string paramName, SqlDbType dbType, object objValue)
        {
            SqlParameter param = new SqlParameter(paramName, dbType);

            if (objValue == null)
            {
                param.IsNullable = true;
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = objValue;
            }

            return param;
        }

        /// <summary>
        /// Sets the direction to ReturnValue, so the parameter receives the integer the stored
        /// procedure returns, not an OUTPUT value. Callers read it by name after closing the
        /// reader, because ADO.NET fills return values only once the result set is closed.
        /// </summary>
        private SqlParameter CreateOutputParam(string paramName, SqlDbType dbType)
        {
            SqlParameter param = new SqlParameter(paramName, dbType);
            param.Direction = ParameterDirection.ReturnValue;
            return param;
        }

        /// <summary>
        /// Returns an already open connection that the caller owns; every caller here wraps it in a
        /// using block so it is closed on exit.
        /// </summary>
        private SqlConnection OpenConnection()
        {
            SqlConnection conn = new SqlConnection(this._sqlConnectionString);
            conn.Open();

            return conn;
        }

        /// <summary>
        /// Joins the items with the delimiter between them, for example ["Edit", "View", "Delete"]
        /// with "," gives "Edit,View,Delete". A null or empty list gives an empty string, and a
        /// null item contributes nothing, so its delimiter still appears.
        /// </summary>
        private string GetStringFromList(List<string> stringList, string delimiter)
        {
            if (stringList != null && stringList.Count > 0)
            {
                StringBuilder sb = null;
                foreach (string item in stringList)
                {
                    if (sb == null)
                    {
                        sb = new StringBuilder();
                        sb.Append(item);
                    }
                    else
                    {
                        sb.Append(delimiter + item);
                    }
                }

                return sb.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Same join as GetStringFromList but for an array: ["a", "b"] with ";" gives "a;b", and a
        /// null or empty array gives an empty string.
        /// </summary>
        private string GetStringFromArray(string[] stringArray, string delimiter)
        {
            if (stringArray != null && stringArray.Length > 0)
            {
                StringBuilder sb = null;
                foreach (string item in stringArray)
                {
                    if (sb == null)
                    {
                        sb = new StringBuilder();
                        sb.Append(item);
                    }
                    else
                    {
                        sb.Append(delimiter + item);
                    }
                }

                return sb.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads a column by name and falls back to replaceNullWith both when the column is absent
        /// and when its value is DBNull. GetOrdinal throws IndexOutOfRangeException for an unknown
        /// column name; catching it leaves the ordinal at -1, so one reader helper serves result
        /// sets that don't all return the same columns.
        /// </summary>
        private object GetValue(string colName, object replaceNullWith, SqlDataReader rdr)
        {
            int ordinal = -1;

            try
            {
                ordinal = rdr.GetOrdinal(colName);
            }
            catch (IndexOutOfRangeException)
            { }

            if (ordinal != -1 && !rdr.IsDBNull(ordinal))
            {
                return rdr.GetValue(ordinal);
            }

            return replaceNullWith;
        }
        /// <summary>
        /// Returns the column as a string, the replacement string when the column is missing or
        /// NULL, or null when that replacement is null. For example, a NULL Description read with
        /// "" as the replacement yields "".
        /// </summary>
        private string GetString(string colName, string replaceNullWith, SqlDataReader rdr)
        {
            object val = GetValue(colName, replaceNullWith, rdr);

            if (val != null)
            {
                return Convert.ToString(val);
            }

            return null;
        }
        /// <summary>
        /// A missing or NULL column yields false; any other value goes through Convert.ToBoolean,
        /// so a bit value of 1 gives true.
        /// </summary>
        private bool GetBoolean(string colName, SqlDataReader rdr)
        {
            object val = GetValue(colName, null, rdr);
            bool retVal = false;
            if (val != null)
            {
                retVal = Convert.ToBoolean(val);
            }
            return retVal;
        }
        /// <summary>
        /// A missing or NULL column yields 0.
        /// </summary>
        private int GetInt32(string colName, SqlDataReader rdr)
        {
            return Convert.ToInt32(GetValue(colName, 0, rdr));
        }
        /// <summary>
        /// A missing or NULL column yields 0 converted to decimal.
        /// </summary>
        private decimal GetDecimal(string colName, SqlDataReader rdr)
        {
            return Convert.ToDecimal(GetValue(colName, 0, rdr));
        }
        /// <summary>
        /// Reads the column through its string form and parses it; a missing or NULL column comes
        /// back as "" and maps to Guid.Empty instead of throwing on parse.
        /// </summary>
        private Guid GetGuid(string colName, SqlDataReader rdr)
        {
            string s = GetString(colName, string.Empty, rdr);
            if (!string.IsNullOrEmpty(s))
                return new Guid(s);
            else
                return Guid.Empty;
        }
        /// <summary>
        /// A missing or NULL column yields DateTime.MinValue.
        /// </summary>
        private DateTime GetDateTime(string colName, SqlDataReader rdr)
        {
            return Convert.ToDateTime(GetValue(colName, DateTime.MinValue, rdr));
        }

        #region Custom Role Provider Methods

        /// <summary>
        /// Deletes a role along with removing the role from the category it belongs to,
        /// with a parameter to only delete the role if it is not being used yet
        /// </summary>
        /// <param name="role">the role to delete</param>
        /// <param name="throwOnPopulatedRole">specifies that a role that is not empty is not deleted</param>
        /// <returns>True if the delete is successful, false otherwise</returns>
        public bool DeleteRoleAndRoleFromCategory(string role, bool throwOnPopulatedRole)
        {
            // Starts as true and turns false only when the procedure reports that no rows were
            // affected.
            bool success = true;
            SqlDataReader sqlDataReader = null;

            try
            {
                SqlConnection conn = null;

                using (conn = OpenConnection())
                {
                    // The schema check runs on the open connection before each command, here and
                    // in every other data method.
                    CheckSchemaVersion(conn);

                    // The reader is opened only to get RecordsAffected. When the flag is true, the
                    // Bit parameter makes the procedure delete the role only if it has no members.
                    sqlDataReader = new SqlCommand("dbo.aspnet_Roles_DeleteRoleAndRemoveFromCategory", conn)
                    {
                        CommandTimeout = _CommandTimeout,
                        CommandType = System.Data.CommandType.StoredProcedure,
                        Parameters =
                        {
                            this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName),
                            this.CreateInputParam("@RoleName", System.Data.SqlDbType.NVarChar, role),
                            this.CreateInputParam("@DeleteOnlyIfRoleIsEmpty",System.Data.SqlDbType.Bit, throwOnPopulatedRole)
                        }
                    }.ExecuteReader();

                    // Zero affected rows, for example an unknown role name, or a populated role
                    // with the flag set, gives false rather than an exception.
                    if (sqlDataReader.RecordsAffected == 0)
                    {
                        success = false;
                    }
                }
            }
            catch
            {
                // Any database or connection error is rethrown to the caller unchanged; the
                // finally block below still closes the reader.
                success = false;
                throw;
            }
            finally
            {
                // Closes the reader on both the success and the exception paths; the connection
                // itself is closed by the using block.
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }
            return success;
        }

        /// <summary>
        /// Renames first and then updates description and privileges under role.RoleName. The order
        /// matters: the second step looks the role up by its new name, which only exists after the
        /// rename succeeds. A failed rename skips the second step and returns false.
        /// </summary>
        public bool UpdateRole(SyrinexRole role, string oldRoleName)
        {
            bool success = false;
            success = UpdateRoleName(role.RoleName, oldRoleName);

            if (success)
            {
                success = UpdateRole(role);
            }

            return success;
        }

        /// <summary>
        /// Updates the description, then replaces the role's privilege set by removing every
        /// current privilege and adding those listed on the role object. The steps are not one
        /// transaction: each privilege call opens its own connection, so a failure partway through
        /// can leave the role with its old privileges removed and the new ones not yet added.
        /// </summary>
        public bool UpdateRole(SyrinexRole role)
        {
            bool success = true;
            SqlDataReader sqlDataReader = null;

            try
            {
                SqlConnection conn;

                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);
                    //UPDATE DESCRIPTION
                    sqlDataReader = new SqlCommand("dbo.aspnet_Roles_UpdateRoleDescription", conn)
                    {
                        CommandTimeout = _CommandTimeout,
                        CommandType = System.Data.CommandType.StoredProcedure,
                        Parameters =
                        {
                            this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName),
                            this.CreateInputParam("@RoleName", System.Data.SqlDbType.NVarChar, role.RoleName),
                            this.CreateInputParam("@Description", System.Data.SqlDbType.NVarChar, role.Description)
                        }
                    }.ExecuteReader();

                    // A failed description update marks the result false, but the privilege
                    // removal below still runs.
                    if (sqlDataReader.RecordsAffected == 0)
                    {
                        success = false;
                    }

                    //UPDATE PRIVILEGES
                    //Remove all privileges from this role
                    List<SyrinexPrivilege> oldPrivileges = this.GetPrivilegesInRole(role.RoleName);
                    // GetPrivilegesInRole opens a second connection while this one is still open;
                    // an empty result skips the removal call.
                    if (oldPrivileges.Count > 0)
                    {
                        List<string> oldStrPrivileges = new List<string>();
                        // Only the privilege names are needed, since the stored procedure takes
                        // them as a comma-separated string.
                        oldPrivileges.ForEach(delegate(SyrinexPrivilege priv) { oldStrPrivileges.Add(priv.Name); });
                        // Any nonzero value returned by RemovePrivilegesFromRole counts as failure
                        // here.
                        if (this.RemovePrivilegesFromRole(oldStrPrivileges, role.RoleName) != 0)
                        {
                            success = false;
                        }
                    }

                    //Then add any new privileges
                    List<string> newPrivileges = role.GetPrivilegesAsStrings();
                    // New privileges are added only when every earlier step succeeded. For
                    // example, if the description update affected 0 rows, the old privileges are
                    // already removed and none are re-added.
                    if (success && newPrivileges != null && newPrivileges.Count > 0)
                    {
                        // Any nonzero return from AddPrivilegesToRole counts as failure; the list
                        // is known to be nonempty at this point, so AddPrivilegesToRole reaches
                        // the procedure rather than returning early.
                        if (this.AddPrivilegesToRole(newPrivileges, role.RoleName) != 0)
                        {
                            success = false;
                        }
                    }
                }
            }
            catch
            {
                success = false;
                throw;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }
            return success;
        }

        /// <summary>
        /// Renames a role within the application; returns false when the procedure affects no rows,
        /// for example when oldRoleName doesn't exist.
        /// </summary>
        public bool UpdateRoleName(string newRoleName, string oldRoleName)
        {
            bool success = true;
            SqlDataReader sqlDataReader = null;

            try
            {
                SqlConnection conn;

                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);

                    //UPDATE ROLENAME
                    sqlDataReader = new SqlCommand("dbo.aspnet_Roles_UpdateRoleName", conn)
                    {
                        CommandTimeout = _CommandTimeout,
                        CommandType = System.Data.CommandType.StoredProcedure,
                        Parameters =
                    {
                        this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName),
                        this.CreateInputParam("@OldRoleName", System.Data.SqlDbType.NVarChar, oldRoleName),
                        this.CreateInputParam("@NewRoleName", System.Data.SqlDbType.NVarChar, newRoleName)
                    }
                    }.ExecuteReader();

                    // Zero affected rows is reported as false rather than as an exception.
                    if (sqlDataReader.RecordsAffected == 0)
                    {
                        success = false;
                    }
                }
            }
            catch
            {
                success = false;
                throw;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }
            return success;
        }

        /// <summary>
        /// Takes in an SyrinexRole object in order to create a new role,
        /// bu passing all available fields of the Role object, this method allows the object
        /// to be reused by the caller
        /// </summary>
        /// <param name="role">An SyrinexRole object containing all data to be inserted</param>
        /// <returns>The id of the new role, or Guid.Empty if no role was created</returns>
        public Guid CreateRoleFromObject(SyrinexRole role)
        {
            SqlDataReader sqlDataReader = null;

            Guid roleId = Guid.Empty;

            try
            {
                SqlConnection conn;

                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);

                    // Sends name, description and category in one call so the procedure can create
                    // the role and attach it to its category together.
                    SqlCommand command = new SqlCommand("dbo.aspnet_Roles_CreateRoleWithData", conn)
                    {
                        CommandTimeout = _CommandTimeout,
                        CommandType = System.Data.CommandType.StoredProcedure,
                        Parameters =
                        {
                            this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName),
                            this.CreateInputParam("@RoleName", System.Data.SqlDbType.NVarChar, role.RoleName),
                            this.CreateInputParam("@RoleDescription", System.Data.SqlDbType.NVarChar, role.Description),
                            this.CreateInputParam("@RoleCategory", System.Data.SqlDbType.NVarChar, role.RoleCategory)
                        }
                    };

                    // This is a true OUTPUT parameter, unlike the ReturnValue ones made by
                    // CreateOutputParam, and it carries the new role's id back from the procedure.
                    SqlParameter outputRoleIdParam = new SqlParameter("@ReturnedRoleId", System.Data.SqlDbType.UniqueIdentifier);
                    outputRoleIdParam.Direction = ParameterDirection.Output;

                    command.Parameters.Add(outputRoleIdParam);

                    sqlDataReader = command.ExecuteReader();
                    // The reader is closed straight away because output parameter values and
                    // RecordsAffected are only dependable after the result set is closed.
                    sqlDataReader.Close();

                    // When no rows were affected the id stays Guid.Empty, which callers treat as
                    // "nothing created".
                    if (sqlDataReader.RecordsAffected != 0)
                    {
                        roleId = (Guid)outputRoleIdParam.Value;
                    }

                    // Privileges are attached by role name after the role exists; role.Privileges
                    // must not be null. The return value of AddPrivilegesToRole is not checked, so
                    // a failure here still returns the new id.
                    if (role.Privileges.Count > 0)
                    {
                        this.AddPrivilegesToRole(role.GetPrivilegesAsStrings(), role.RoleName);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }
            return roleId;
        }

        /// <summary>
        /// Returns all roles in a specified SyrinexRoleCategory
        /// </summary>
        /// <param name="roleCategory">The category clasification to get roles from</param>
        /// <returns>A list with all available roles inside the specified category</returns>
        public List<string> GetAllRolesInRoleCategory(string roleCategory)
        {
            List<string> roleNames = new List<string>();
            // Validates roleCategory through the shared helper, which takes it by reference and
            // runs before any connection is opened.
            SecUtility.CheckParameter(ref roleCategory, true, true, false, 0, "roleCategory");

            SqlDataReader sqlDataReader = null;
            try
            {
                SqlConnection conn;

                // Switches to the hosting process identity before opening the connection, as the
                // privilege and search methods below also do.
                HostingEnvironment.Impersonate();

                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);

                    sqlDataReader = new SqlCommand("dbo.syrinex_RolesInCategories_GetRolesInRoleCategory", conn)
                    {
                        CommandTimeout = _CommandTimeout,
                        CommandType = System.Data.CommandType.StoredProcedure,
                        Parameters =
                        {
                            this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName),
                            this.CreateInputParam("@RoleCategoryName", System.Data.SqlDbType.NVarChar, roleCategory)
                        }
                    }.ExecuteReader();

                    // Each row contributes its RoleName, or null when that column is missing or
                    // NULL, so the list can contain null entries.
                    while (sqlDataReader.Read())
                    {
                        roleNames.Add(GetString("RoleName", null, sqlDataReader));
                    }
                }
            }
            catch {
                throw;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }
            return roleNames;
        }

        /// <summary>
        /// Returns all fully populated SyrinexRole objects in a given role category
        /// </summary>
        /// <param name="roleCategory">The category clasification to get roles from</param>
        /// <returns>A list with all available roles inside the specified category</returns>
        public List<SyrinexRole> GetAllSyrinexRoleObjectsInRoleCategory(string roleCategory)
        {
            List<SyrinexRole> syrinexRoles = new List<SyrinexRole>();
            // Same validation as GetAllRolesInRoleCategory; the procedure here returns full role
            // rows rather than names only.
            SecUtility.CheckParameter(ref roleCategory, true, true, false, 0, "roleCategory");

            SqlDataReader sqlDataReader = null;
            try
            {
                SqlConnection conn;

                SyrinexRole role;

                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);

                    sqlDataReader = new SqlCommand("dbo.syrinex_RolesInCategories_GetRolesDataInRoleCategory", conn)
                    {
                        CommandTimeout = _CommandTimeout,
                        CommandType = System.Data.CommandType.StoredProcedure,
                        Parameters =
                        {
                            this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName),
                            this.CreateInputParam("@RoleCategoryName", System.Data.SqlDbType.NVarChar, roleCategory)
                        }
                    }.ExecuteReader();

                    while (sqlDataReader.Read())
                    {
                        // A fresh role object per row keeps list entries independent.
                        role = new SyrinexRole();
                        role.RoleName = GetString("RoleName", "", sqlDataReader);
                        role.RoleId = GetGuid("RoleId", sqlDataReader);
                        // The category comes from the argument, not from the row, so every
                        // returned role carries exactly the string that was passed in.
                        role.RoleCategory = roleCategory;
                        role.Description = GetString("Description", "", sqlDataReader);
                        // Loads privileges with one extra query and connection per role while this
                        // reader is still open, so a category with 20 roles makes 21 database
                        // calls.
                        role.Privileges = this.GetPrivilegesInRole(role.RoleName);

                        syrinexRoles.Add(role);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }
            return syrinexRoles;
        }

        /// <summary>
        /// Returns all fully populated Privileges in a given role category
        /// </summary>
        /// <param name="roleCategory">The category from which to find privileges</param>
        /// <returns>A list with all privileges in the specified category</returns>
        public List<SyrinexPrivilege> GetAllPrivilegesInRoleCategory(string roleCategory)
        {
            List<SyrinexPrivilege> privileges = new List<SyrinexPrivilege>();
            // Validates roleCategory before any connection is opened.
            SecUtility.CheckParameter(ref roleCategory, true, true, false, 0, "roleCategory");
            SqlDataReader sqlDataReader = null;
            try
            {
                SqlConnection conn;

                HostingEnvironment.Impersonate();

                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);

                    sqlDataReader = new SqlCommand("dbo.syrinex_RolesInCategories_GetPrivilegesInRoleCategory", conn)
                    {
                        CommandTimeout = _CommandTimeout,
                        CommandType = System.Data.CommandType.StoredProcedure,
                        Parameters =
                        {
                            this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName),
                            this.CreateInputParam("@RoleCategoryName", System.Data.SqlDbType.NVarChar, roleCategory)
                        }
                    }.ExecuteReader();

                    // Missing or NULL text columns become null, and a missing PrivilegeId becomes
                    // Guid.Empty.
                    while (sqlDataReader.Read())
                    {
                        SyrinexPrivilege priv = new SyrinexPrivilege();
                        priv.Name = GetString("Name", null, sqlDataReader);
                        priv.DisplayName = GetString("DisplayName", null, sqlDataReader);
                        priv.PrivilegeGrouping = GetString("PrivilegeGrouping", null, sqlDataReader);
                        priv.PrivilegeId = GetGuid("PrivilegeId", sqlDataReader);
                        priv.RoleCategoryName = GetString("RoleCategoryName", null, sqlDataReader);
                        privileges.Add(priv);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }
            return privileges;
        }

        /// <summary>
        /// Returns all privileges assigned to a particular user through roles
        /// </summary>
        /// <param name="userName">The username to check all roles for, then get privileges</param>
        /// <returns>A list with fully populated privilege objects</returns>
        public List<SyrinexPrivilege> GetPrivilegesForUser(string userName)
        {
            List<SyrinexPrivilege> privileges = new List<SyrinexPrivilege>();
            // Validates userName before any connection is opened; the privileges are resolved
            // through the user's roles inside the procedure.
            SecUtility.CheckParameter(ref userName, true, true, false, 0, "userName");
            SqlDataReader sqlDataReader = null;
            try
            {
                SqlConnection conn;

                HostingEnvironment.Impersonate();

                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);

                    sqlDataReader = new SqlCommand("dbo.syrinex_Privileges_GetPrivilegesForUser", conn)
                    {
                        CommandTimeout = _CommandTimeout,
                        CommandType = System.Data.CommandType.StoredProcedure,
                        Parameters =
                        {
                            this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName),
                            this.CreateInputParam("@UserName", System.Data.SqlDbType.NVarChar, userName)
                        }
                    }.ExecuteReader();

                    // Rows map to privilege objects the same way as in
                    // GetAllPrivilegesInRoleCategory and GetPrivilegesInRole.
                    while (sqlDataReader.Read())
                    {
                        SyrinexPrivilege priv = new SyrinexPrivilege();
                        priv.Name = GetString("Name", null, sqlDataReader);
                        priv.DisplayName = GetString("DisplayName", null, sqlDataReader);
                        priv.PrivilegeGrouping = GetString("PrivilegeGrouping", null, sqlDataReader);
                        priv.PrivilegeId = GetGuid("PrivilegeId", sqlDataReader);
                        priv.RoleCategoryName = GetString("RoleCategoryName", null, sqlDataReader);
                        privileges.Add(priv);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }
            return privileges;
        }

        /// <summary>
        /// Adds specified privilege names (strings) in a collection to the given role.
        /// The result is read from the ReturnValue parameter of the stored procedure.
        /// </summary>
        /// <param name="privilegeNames">A list of privileges(string) to add in the specified role</param>
        /// <param name="roleName">The the owner of the privileges</param>
        /// <returns>The stored procedure's return value, or 1 if there are no privileges to add</returns>
        public int AddPrivilegesToRole(List<string> privilegeNames, string roleName)
        {
            int ret;
            ret = 0;

            SqlDataReader sqlDataReader = null;

            // roleName is validated before the empty-list shortcut, so a bad role name throws even
            // when there is nothing to add.
            SecUtility.CheckParameter(ref roleName, true, true, false, 0, "roleName");

            //no privileges to add, return success code
            if (privilegeNames == null || privilegeNames.Count <= 0)
            {
                // Returns 1 without touching the database when the list is null or empty.
                return 1;
            }

            try
            {
                SqlConnection conn;

                HostingEnvironment.Impersonate();

                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);

                    SqlCommand command = new SqlCommand("dbo.syrinex_PrivilegesInRoles_AddPrivilegesToRole", conn);
                    command.CommandTimeout = _CommandTimeout;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.Add(this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName));
                    // The names travel as one comma-separated string, for example "Edit,View"; a
                    // name that itself contains a comma would arrive split in two.
                    command.Parameters.Add(this.CreateInputParam("@PrivilegeNames", System.Data.SqlDbType.NVarChar, this.GetStringFromList(privilegeNames, ",")));
                    command.Parameters.Add(this.CreateInputParam("@RoleName", System.Data.SqlDbType.NVarChar, roleName));
                    // Receives the procedure's integer return value, which becomes this method's
                    // result.
                    command.Parameters.Add(this.CreateOutputParam("@ReturnValue", System.Data.SqlDbType.Int));
                    sqlDataReader = command.ExecuteReader();
                    // Closing the reader first lets ADO.NET fill in the return value.
                    sqlDataReader.Close();

                    // When the return value is missing or not an int, the method returns 0.
                    if (command.Parameters["@ReturnValue"] != null &&
                        command.Parameters["@ReturnValue"].Value != null &&
                        command.Parameters["@ReturnValue"].Value is int)
                    {
                        ret = (int)command.Parameters["@ReturnValue"].Value;
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }
            return ret;
        }

        /// <summary>
        /// Removes specified privilege names (strings) in a collection from the given role.
        /// The result is read from the ReturnValue parameter of the stored procedure.
        /// </summary>
        /// <param name="privilegeNames">A list of privileges(string) to remove from the specified role</param>
        /// <param name="roleName">The the owner of the privileges</param>
        /// <returns>The stored procedure's return value, or 1 if there are no privileges to remove</returns>
        public int RemovePrivilegesFromRole(List<string> privilegeNames, string roleName)
        {
            int ret;
            ret = 0;

            SqlDataReader sqlDataReader = null;

            // roleName is validated before the empty-list shortcut, as in AddPrivilegesToRole.
            SecUtility.CheckParameter(ref roleName, true, true, false, 0, "roleName");

            //no privileges to remove, return success code
            if (privilegeNames == null || privilegeNames.Count <= 0)
            {
                // Returns 1 without touching the database when there is nothing to remove.
                return 1;
            }

            try
            {
                SqlConnection conn;

                HostingEnvironment.Impersonate();

                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);

                    SqlCommand command = new SqlCommand("dbo.syrinex_PrivilegesInRoles_RemovePrivilegesFromRole", conn);
                    command.CommandTimeout = _CommandTimeout;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.Add(this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName));
                    // Privilege names are joined with commas exactly as in AddPrivilegesToRole.
                    command.Parameters.Add(this.CreateInputParam("@PrivilegeNames", System.Data.SqlDbType.NVarChar, this.GetStringFromList(privilegeNames, ",")));
                    command.Parameters.Add(this.CreateInputParam("@RoleName", System.Data.SqlDbType.NVarChar, roleName));
                    command.Parameters.Add(this.CreateOutputParam("@ReturnValue", System.Data.SqlDbType.Int));
                    sqlDataReader = command.ExecuteReader();
                    sqlDataReader.Close();
                    // When the return value is missing or not an int, the method returns 0.
                    if (command.Parameters["@ReturnValue"] != null &&
                        command.Parameters["@ReturnValue"].Value != null &&
                        command.Parameters["@ReturnValue"].Value is int)
                    {
                        ret = (int)command.Parameters["@ReturnValue"].Value;
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }
            return ret;
        }

        /// <summary>
        /// Gets all fully populated privilege objects for a given role name
        /// </summary>
        /// <param name="roleName">The the owner of the privileges</param>
        /// <returns>A list with fully populated privilege objects</returns>
        public List<SyrinexPrivilege> GetPrivilegesInRole(string roleName)
        {
            List<SyrinexPrivilege> privileges = new List<SyrinexPrivilege>();
            SecUtility.CheckParameter(ref roleName, true, true, false, 0, "roleName");
            SqlDataReader sqlDataReader = null;
            try
            {
                SqlConnection conn;

                HostingEnvironment.Impersonate();

                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);

                    sqlDataReader = new SqlCommand("dbo.syrinex_Privileges_GetPrivilegesInRole", conn)
                    {
                        CommandTimeout = _CommandTimeout,
                        CommandType = System.Data.CommandType.StoredProcedure,
                        Parameters =
                        {
                            this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName),
                            this.CreateInputParam("@RoleName", System.Data.SqlDbType.NVarChar, roleName)
                        }
                    }.ExecuteReader();

                    while (sqlDataReader.Read())
                    {
                        SyrinexPrivilege priv = new SyrinexPrivilege();
                        priv.Name = GetString("Name", null, sqlDataReader);
                        priv.DisplayName = GetString("DisplayName", null, sqlDataReader);
                        priv.PrivilegeGrouping = GetString("PrivilegeGrouping", null, sqlDataReader);
                        priv.PrivilegeId = GetGuid("PrivilegeId", sqlDataReader);
                        priv.RoleCategoryName = GetString("RoleCategoryName", null, sqlDataReader);
                        privileges.Add(priv);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }
            return privileges;
        }

        /// <summary>
        /// Checks if a user is in a specified privilege
        /// </summary>
        /// <param name="userName">The username to check</param>
        /// <param name="privilegeName">The privilege to check if they are in</param>
        /// <returns>True if they are in the privilege, false if they are not</returns>
        public bool IsUserInPrivilege(string userName, string privilegeName)
        {
            bool found = false;
            // Both arguments are validated before any connection is opened.
            SecUtility.CheckParameter(ref userName, true, true, false, 0, "userName");
            SecUtility.CheckParameter(ref privilegeName, true, true, false, 0, "privilegeName");
            SqlDataReader sqlDataReader = null;
            try
            {
                SqlConnection conn;

                HostingEnvironment.Impersonate();

                SqlCommand command;
                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);

                    command = new SqlCommand("dbo.syrinex_Privileges_IsUserInPrivilege", conn);
                    command.CommandTimeout = _CommandTimeout;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.Add(this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName));
                    command.Parameters.Add(this.CreateInputParam("@UserName", System.Data.SqlDbType.NVarChar, userName));
                    command.Parameters.Add(this.CreateInputParam("@PrivilegeName", System.Data.SqlDbType.NVarChar, privilegeName));
                    // The procedure's integer return value carries the answer.
                    command.Parameters.Add(this.CreateOutputParam("@ReturnValue", System.Data.SqlDbType.Int));
                    sqlDataReader = command.ExecuteReader();
                    // The reader is closed before the return value is read, since it is only
                    // filled once the result set is closed.
                    sqlDataReader.Close();
                    if (command.Parameters["@ReturnValue"] != null &&
                        command.Parameters["@ReturnValue"].Value != null &&
                        command.Parameters["@ReturnValue"].Value is int)
                    {
                        // Only a return value of exactly 1 means "in privilege"; 0, any other
                        // number or a missing value yields false.
                        if ((int)command.Parameters["@ReturnValue"].Value == 1)
                            found = true;
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }
            return found;
        }

        /// <summary>
        /// Finds users who are in a given role category (privilege)
        /// </summary>
        /// <param name="roleCategoryName">The privilege(category) name to search</param>
        /// <param name="profilePropertyName">The custom profile field name to search in</param>
        /// <param name="profilePropertyValue">The custom profile field value to compare against</param>
        /// <param name="profilePropertyName2">A second custom profile field name to search in</param>
        /// <param name="profilePropertyValue2">A second custom profile field value to compare against</param>
        /// <param name="userName">The username to compare against</param>
        /// <param name="pageIndex">For paging, the index result set to use</param>
        /// <param name="pageSize">For paging, how many records to return per page</param>
        /// <param name="filterLockedOut">Filters for the locked only</param>
        /// <param name="filterDisabled">Filters for disabled only</param>
        /// <param name="filterOffline">Filters for offline (recently) only</param>
        /// <param name="minsElapsedSinceInactive">The number of minutes between comparison,to the last activity date, to filter for offline</param>
        /// <param name="excludeRoles">Excludes any users from certain role names</param>
        /// <param name="excludeMissingPropertyValues">Excludes any users whose properties do not yet exist in the database tables</param>
        /// <param name="sortColumn">The column to sort by, passed to the stored procedure</param>
        /// <param name="sortOrder">The sort order, passed to the stored procedure</param>
        /// <param name="includePartialMatches">Toggles whether to include users who partially match a custom profile field</param>
        /// <param name="totalRecords">Used for paging to pass out the total number of records the query returned</param>
        /// <returns>The users found for the requested page</returns>
        public MembershipUserCollection FindUsersInRoleCategoryForProfiles(string roleCategoryName,
            string profilePropertyName, string profilePropertyValue, string profilePropertyName2,
            string profilePropertyValue2, string userName, int pageIndex, int pageSize,
            bool filterLockedOut, bool filterDisabled, bool filterOffline, int minsElapsedSinceInactive,
            string[] excludeRoles, string excludeMissingPropertyValues, string sortColumn, 
            string sortOrder, bool includePartialMatches, out int totalRecords)
        {
            // Paging arguments are checked before anything else, so invalid paging throws
            // ArgumentException without opening a connection.
            if (pageIndex < 0)
                throw new ArgumentException("PageIndex cannot be less than 0");
            if (pageSize < 1)
                throw new ArgumentException("PageSize cannot be less than 1");

            // Rejects pages whose last row index would pass Int32.MaxValue. For pageIndex 2 and
            // pageSize 10 the last index is 2*10+10-1 = 29; for pageIndex 214748364 and pageSize
            // 10 it is 2147483649 and throws. The values are cast to long so the check itself
            // can't overflow.
            if ((long)pageIndex * (long)pageSize + (long)pageSize - 1L > 2147483647L)
            {
                throw new ArgumentException("PageIndex/PageSize combination invalid");
            }

            // Every returned user is bound to the default membership provider name read in
            // Initialize, so search can't proceed without it.
            if (String.IsNullOrEmpty(this._defaultMembershipProvider))
            {
                throw new ProviderException("DefaultMembership Provider must be specified");
            }

            totalRecords = 0;
            MembershipUserCollection users = new MembershipUserCollection();

            SqlDataReader sqlDataReader = null;

            try
            {
                SqlConnection conn = null;

                HostingEnvironment.Impersonate();

                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);

                    SqlCommand command = new SqlCommand("dbo.syrinex_RolesInCategories_FindUsersInRoleCategoryForProfiles", conn);
                    command.CommandTimeout = _CommandTimeout;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.Add(this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName));
                    command.Parameters.Add(this.CreateInputParam("@PageIndex", System.Data.SqlDbType.Int, pageIndex));
                    command.Parameters.Add(this.CreateInputParam("@PageSize", System.Data.SqlDbType.Int, pageSize));
                    // Each optional filter is added only when it is non-empty, letting the
                    // procedure apply its own default for any parameter that is left out.
                    if (!String.IsNullOrEmpty(roleCategoryName))
                    {
                        command.Parameters.Add(this.CreateInputParam("@RoleCategoryName", System.Data.SqlDbType.NVarChar, roleCategoryName));
                    }
                    if (!String.IsNullOrEmpty(profilePropertyName))
                    {
                        command.Parameters.Add(this.CreateInputParam("@ProfilePropertyName", System.Data.SqlDbType.NVarChar, profilePropertyName));
                    }
                    if (!String.IsNullOrEmpty(profilePropertyValue))
                    {
                        command.Parameters.Add(this.CreateInputParam("@ProfilePropertyValue", System.Data.SqlDbType.NVarChar, profilePropertyValue));
                    }
                    if (!String.IsNullOrEmpty(profilePropertyName2))
                    {
                        command.Parameters.Add(this.CreateInputParam("@ProfilePropertyName2", System.Data.SqlDbType.NVarChar, profilePropertyName2));
                    }
                    if (!String.IsNullOrEmpty(profilePropertyValue2))
                    {
                        command.Parameters.Add(this.CreateInputParam("@ProfilePropertyValue2", System.Data.SqlDbType.NVarChar, profilePropertyValue2));
                    }
                    if (!String.IsNullOrEmpty(userName))
                    {
                        command.Parameters.Add(this.CreateInputParam("@Username", System.Data.SqlDbType.NVarChar, userName));
                    }
                    // A true flag sends @IsLockedOut = 1; a false flag omits the parameter rather
                    // than sending 0.
                    if (filterLockedOut)
                    {
                        command.Parameters.Add(this.CreateInputParam("@IsLockedOut", System.Data.SqlDbType.Bit, true));
                    }
                    if (filterDisabled)
                    {
                        // The disabled filter is expressed as @IsApproved = 0, and like the other
                        // flags it is omitted when false.
                        command.Parameters.Add(this.CreateInputParam("@IsApproved", System.Data.SqlDbType.Bit, false));
                    }
                    if (filterOffline)
                    {
                        // The offline filter sends @IsOnline = 0, which the procedure pairs with
                        // the minutes window and current UTC time sent next.
                        command.Parameters.Add(this.CreateInputParam("@IsOnline", System.Data.SqlDbType.Bit, false));
                    }
                    // The minutes window and the current UTC time are always sent, whether or not
                    // the offline filter is on.
                    command.Parameters.Add(this.CreateInputParam("@UserOnlineSinceMins", System.Data.SqlDbType.Int, minsElapsedSinceInactive));
                    command.Parameters.Add(this.CreateInputParam("@CurrTimeUTC", System.Data.SqlDbType.DateTime, DateTime.UtcNow));
                    // excludeRoles must not be null; pass an empty array when no roles should be
                    // excluded.
                    if (excludeRoles.Length > 0)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (string role in excludeRoles)
                        {
                            if (sb.Length > 0) { sb.Append(","); }
                            // Each role is wrapped in single quotes with inner quotes doubled, so
                            // ["Admin", "O'Neil"] becomes 'Admin','O''Neil'; a null entry becomes
                            // ''.
                            sb.Append("'"); sb.Append(role == null ? null : role.Replace("'", "''")); sb.Append("'");
                        }
                        command.Parameters.Add(this.CreateInputParam("@ExcludeRoles", System.Data.SqlDbType.NVarChar, sb.ToString()));
                    }
                    if (!String.IsNullOrEmpty(excludeMissingPropertyValues))
                    {
                        StringBuilder sb = new StringBuilder();
                        // The single value is wrapped and escaped the same way, for example
                        // "Company" becomes 'Company'.
                        sb.Append("'"); sb.Append(excludeMissingPropertyValues.Replace("'", "''")); sb.Append("'");
                        command.Parameters.Add(this.CreateInputParam("@ExcludeMissingPropertyValues", System.Data.SqlDbType.NVarChar, sb.ToString()));
                    }
                    // Sort column and order are always sent, as DBNull when null.
                    command.Parameters.Add(this.CreateInputParam("@SortColumn", System.Data.SqlDbType.NVarChar, sortColumn));
                    command.Parameters.Add(this.CreateInputParam("@SortOrder", System.Data.SqlDbType.NVarChar, sortOrder));
                    // Partial matching is sent only when requested; otherwise the parameter is
                    // omitted.
                    if (includePartialMatches)
                    {
                        command.Parameters.Add(this.CreateInputParam("@IncludePartialMatches", System.Data.SqlDbType.Bit, true));
                    }

                    // The procedure returns the total row count across all pages as its return
                    // value, which becomes totalRecords.
                    SqlParameter returnValue = new SqlParameter("@ReturnValue", System.Data.SqlDbType.Int);
                    returnValue.Direction = ParameterDirection.ReturnValue;
                    command.Parameters.Add(returnValue);

                    try
                    {
                        // The using block disposes the reader before the finally below runs, which
                        // is what lets the return value be read there.
                        using (sqlDataReader = command.ExecuteReader())
                        {
                            while (sqlDataReader.Read())
                            {
                                Guid userId = GetGuid("UserId", sqlDataReader);
                                string retUserName = GetString("UserName", null, sqlDataReader);

                                // Dates from the row are converted to local time; a missing or
                                // NULL date starts as DateTime.MinValue before the conversion.
                                DateTime lastLoginDate = GetDateTime("LastLoginDate", sqlDataReader).ToLocalTime();
                                DateTime lastActivityDate = GetDateTime("LastActivityDate", sqlDataReader).ToLocalTime();
                                bool isApproved = GetBoolean("IsApproved", sqlDataReader);
                                bool isLockedOut = GetBoolean("IsLockedOut", sqlDataReader);
                                string comment = GetString("Comment", null, sqlDataReader);

                                // Fields the search doesn't return are passed as null or
                                // DateTime.MinValue.
                                SyrinexMembershipUser u = new SyrinexMembershipUser(this._defaultMembershipProvider,
                                                        retUserName,
                                                        userId,
                                                        null,
                                                        null,
                                                        comment,
                                                        isApproved,
                                                        isLockedOut,
                                                        DateTime.MinValue,
                                                        lastLoginDate,
                                                        lastActivityDate,
                                                        DateTime.MinValue,
                                                        DateTime.MinValue);

                                users.Add(u);

                            }
                        }
                    }
                    finally
                    {
                        // totalRecords stays 0 when the return value is missing or isn't an int.
                        if (returnValue.Value != null && returnValue.Value is int)
                        {
                            totalRecords = (int)returnValue.Value;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                    sqlDataReader = null;
                }
            }

            return users;
        }

        /// <summary>
        /// Unlocks all users in a locked role category
        /// </summary>
        /// <param name="roleCategoryName">The privilege(category) name to search</param>
        /// <param name="profilePropertyName">The custom profile field name to search in</param>
        /// <param name="profilePropertyValue">The custom profile field value to compare against</param>
        /// <param name="profilePropertyName2">A second custom profile field name to search in</param>
        /// <param name="profilePropertyValue2">A second custom profile field value to compare against</param>
        /// <param name="userName">The username to compare against</param>
        /// <param name="filterDisabled">Filters for disabled only</param>
        /// <param name="filterOffline">Filters for offline (recently) only</param>
        /// <param name="minsElapsedSinceInactive">The number of minutes between comparison,to the last activity date, to filter for offline</param>
        /// <param name="excludeRoles">Excludes any users from certain role names</param>
        /// <param name="excludeMissingPropertyValues">Excludes any users whose properties do not yet exist in the database tables</param>
        /// <returns>The value returned by the stored procedure for the unlock</returns>
        public int UnlockUsersInRoleCategoryForProfiles(string roleCategoryName,
            string profilePropertyName, string profilePropertyValue, string profilePropertyName2,
            string profilePropertyValue2, string userName,
            bool filterDisabled, bool filterOffline, int minsElapsedSinceInactive,
            string[] excludeRoles, string excludeMissingPropertyValues)
        {
            // Passes getCountOnly as false, so the shared procedure unlocks the matching users
            // rather than only counting them.
            return GetCountOrUnlockUsersInRoleCategoryForProfiles(roleCategoryName, profilePropertyName, profilePropertyValue,
                                                          profilePropertyName2, profilePropertyValue2, userName,
                                                          filterDisabled, filterOffline, minsElapsedSinceInactive,
                                                          excludeRoles, excludeMissingPropertyValues, false);
        }

        /// <summary>
        /// Same filters as UnlockUsersInRoleCategoryForProfiles, but passes getCountOnly as true,
        /// so the procedure only reports how many users match and leaves them unchanged.
        /// </summary>
        public int GetCountLockedUsersInRoleCategoryForProfiles(string roleCategoryName,
    string profilePropertyName, string profilePropertyValue, string profilePropertyName2,
    string profilePropertyValue2, string userName,
    bool filterDisabled, bool filterOffline, int minsElapsedSinceInactive,
    string[] excludeRoles, string excludeMissingPropertyValues)
        {
            return GetCountOrUnlockUsersInRoleCategoryForProfiles(roleCategoryName, profilePropertyName, profilePropertyValue,
                                                          profilePropertyName2, profilePropertyValue2, userName,
                                                          filterDisabled, filterOffline, minsElapsedSinceInactive,
                                                          excludeRoles, excludeMissingPropertyValues, true);
        }

        private int GetCountOrUnlockUsersInRoleCategoryForProfiles(string roleCategoryName,
    string profilePropertyName, string profilePropertyValue, string profilePropertyName2,
    string profilePropertyValue2, string userName,
    bool filterDisabled, bool filterOffline, int minsElapsedSinceInactive,
    string[] excludeRoles, string excludeMissingPropertyValues, bool getCountOnly)
        {
            int retValue = 0;

            try
            {
                SqlConnection conn = null;

                HostingEnvironment.Impersonate();

                using (conn = OpenConnection())
                {
                    CheckSchemaVersion(conn);

                    SqlCommand command = new SqlCommand("dbo.syrinex_RolesInCategories_UnlockUsersInRoleCategoryForProfiles", conn);
                    command.CommandTimeout = _CommandTimeout;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.Add(this.CreateInputParam("@ApplicationName", System.Data.SqlDbType.NVarChar, this.ApplicationName));
                    // Optional filters are added only when set, mirroring
                    // FindUsersInRoleCategoryForProfiles minus paging, sorting and partial
                    // matching.
                    if (!String.IsNullOrEmpty(roleCategoryName))
                    {
                        command.Parameters.Add(this.CreateInputParam("@RoleCategoryName", System.Data.SqlDbType.NVarChar, roleCategoryName));
                    }
                    if (!String.IsNullOrEmpty(profilePropertyName))
                    {
                        command.Parameters.Add(this.CreateInputParam("@ProfilePropertyName", System.Data.SqlDbType.NVarChar, profilePropertyName));
                    }
                    if (!String.IsNullOrEmpty(profilePropertyValue))
                    {
                        command.Parameters.Add(this.CreateInputParam("@ProfilePropertyValue", System.Data.SqlDbType.NVarChar, profilePropertyValue));
                    }
                    if (!String.IsNullOrEmpty(profilePropertyName2))
                    {
                        command.Parameters.Add(this.CreateInputParam("@ProfilePropertyName2", System.Data.SqlDbType.NVarChar, profilePropertyName2));
                    }
                    if (!String.IsNullOrEmpty(profilePropertyValue2))
                    {
                        command.Parameters.Add(this.CreateInputParam("@ProfilePropertyValue2", System.Data.SqlDbType.NVarChar, profilePropertyValue2));
                    }
                    if (!String.IsNullOrEmpty(userName))
                    {
                        command.Parameters.Add(this.CreateInputParam("@Username", System.Data.SqlDbType.NVarChar, userName));
                    }
                    if (filterDisabled)
                    {
                        command.Parameters.Add(this.CreateInputParam("@IsApproved", System.Data.SqlDbType.Bit, false));
                    }
                    if (filterOffline)
                    {
                        command.Parameters.Add(this.CreateInputParam("@IsOnline", System.Data.SqlDbType.Bit, false));
                    }
                    // The minutes window and current UTC time are always sent, as in the search
                    // method.
                    command.Parameters.Add(this.CreateInputParam("@UserOnlineSinceMins", System.Data.SqlDbType.Int, minsElapsedSinceInactive));
                    command.Parameters.Add(this.CreateInputParam("@CurrTimeUTC", System.Data.SqlDbType.DateTime, DateTime.UtcNow));
                    // Roles are quoted and escaped exactly as in
                    // FindUsersInRoleCategoryForProfiles, for example 'Admin','O''Neil'.
                    if (excludeRoles.Length > 0)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (string role in excludeRoles)
                        {
                            if (sb.Length > 0) { sb.Append(","); }
                            sb.Append("'"); sb.Append(role == null ? null : role.Replace("'", "''")); sb.Append("'");
                        }
                        command.Parameters.Add(this.CreateInputParam("@ExcludeRoles", System.Data.SqlDbType.NVarChar, sb.ToString()));
                    }
                    if (!String.IsNullOrEmpty(excludeMissingPropertyValues))
                    {
                        StringBuilder sb = new StringBuilder();
                        // The single property value is wrapped in quotes with inner quotes
                        // doubled.
                        sb.Append("'"); sb.Append(excludeMissingPropertyValues.Replace("'", "''")); sb.Append("'");
                        command.Parameters.Add(this.CreateInputParam("@ExcludeMissingPropertyValues", System.Data.SqlDbType.NVarChar, sb.ToString()));
                    }
                    // Convert.ToInt16 turns the flag into 1 or 0 for the Bit parameter.
                    command.Parameters.Add(this.CreateInputParam("@GetCountOnly", System.Data.SqlDbType.Bit, Convert.ToInt16(getCountOnly)));

                    SqlParameter returnValue = new SqlParameter("@ReturnValue", System.Data.SqlDbType.Int);
                    returnValue.Direction = ParameterDirection.ReturnValue;
                    command.Parameters.Add(returnValue);

                    try
                    {
                        // No rows are read, so ExecuteNonQuery is used; the procedure reports its
                        // result only through the return value.
                        command.ExecuteNonQuery();
                    }
                    finally
                    {
                        // The return value is read in finally so it is captured even when
                        // execution throws; retValue stays 0 when it is missing or isn't an int.
                        if (returnValue.Value != null && returnValue.Value is int)
                        {
                            retValue = (int)returnValue.Value;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }

            return retValue;
        }
        #endregion

        #endregion
    }
}
