/*
 * Loads and saves ASP.NET profile properties through stored procedures, and adds searches across
 * users by property value. GetPropertyValues builds one value for each requested property and
 * resolves ProviderSpecific formats to String or Xml. GetPropertyValuesFromDatabase and
 * FillPropertyValue then read the stored rows back into those values. SetPropertyValues writes
 * only changed values, and SetPropertyParameters chooses between the string and binary columns:
 * strings over 3000 characters go to the binary column as UTF-16 bytes, which the read path
 * decodes again. Each database method opens its own connection from the connection string that
 * Initialize reads, so Initialize must run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Configuration.Provider;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace Syrinex.Membership.Common
{
    public class SearchableSqlProfileProvider : SqlProfileProvider
    {
        private const string _providerName = "SearchableProfileProvider";
        private const string _providerDescription = "Extends the SqlProfileProvider to support searching through properties.";
        /// <summary>
        /// Stays empty until Initialize finds the named connection string; every query method
        /// builds its SqlConnection from it.
        /// </summary>
        protected string _connectionString = string.Empty;
        private string _dataAccessProvider = string.Empty;
        /// <summary>
        /// Defaults to 30 and is replaced by the configured commandTimeout value in Initialize.
        /// </summary>
        protected int _commandTimeout = 30;

        public SearchableSqlProfileProvider()
            : base()
        {
        }

        /// <summary>
        /// Holds the dataAccessProvider configuration attribute; Initialize sets it, and it is
        /// empty when the attribute is absent.
        /// </summary>
        public string DataAccessProvider
        {
            get { return this._dataAccessProvider; }
            set { this._dataAccessProvider = value; }
        }

        /// <summary>
        /// Returns one value per requested property, all marked clean. An empty request returns an
        /// empty collection without touching the database. An empty or missing UserName in the
        /// context leaves every value unfilled.
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext sc, SettingsPropertyCollection properties)
        {
            SettingsPropertyValueCollection svc = new SettingsPropertyValueCollection();
            if (properties.Count == 0)
                return svc;

            // For properties with explicitly-set SerializeAs values of ProviderSpecific, 
            // change the SerializeAs value on the property to the correct serialization format depending on the underlying type

            foreach (SettingsProperty prop in properties)
            {
                // The format is rewritten on the shared SettingsProperty itself, so
                // FillPropertyValue and later saves see String or Xml and do not hit its default
                // branch for these properties. For example, an int or string property becomes
                // String, while a DateTime or a custom class becomes Xml.
                if (prop.SerializeAs == SettingsSerializeAs.ProviderSpecific)
                {
                    if (prop.PropertyType.IsPrimitive ||
                               prop.PropertyType == typeof(string))
                    {
                        prop.SerializeAs = SettingsSerializeAs.String;
                    }
                    else
                    {
                        prop.SerializeAs = SettingsSerializeAs.Xml;
                    }
                }

                SettingsPropertyValue spv = new SettingsPropertyValue(prop);
                // Marked clean so that a later SetPropertyValues skips properties the caller never
                // changed.
                spv.IsDirty = false;
                svc.Add(spv);
            }

            // UserName is read from the settings context by key, and a missing key yields null.
            string username = (string)sc["UserName"];

            if (!String.IsNullOrEmpty(username))
                GetPropertyValuesFromDatabase(username, svc);

            return svc;
        }

        /// <summary>
        /// Writes each value that is dirty and not on its default through
        /// aspnet_Profile_SetProperties, reusing one command whose per-property parameters
        /// SetPropertyParameters overwrites each time. The connection opens only on the first value
        /// to write, so a batch with no changes never connects. A call that reports zero affected
        /// rows throws ProviderException; values written before it are not undone.
        /// </summary>
        public override void SetPropertyValues(SettingsContext sc, SettingsPropertyValueCollection properties)
        {
            HttpContext context = HttpContext.Current;

            // @IsUserAnonymous receives this flag. It is false when the current request is
            // authenticated and true otherwise, including when there is no HTTP context.
            bool userIsAuthenticated = true;

            if (context != null && context.Request != null && context.Request.IsAuthenticated)
            {
                userIsAuthenticated = false;
            }

            string username = (string)sc["UserName"];

            SqlCommand cmd = new SqlCommand("aspnet_Profile_SetProperties");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@ApplicationName", SqlDbType.NVarChar),
				new SqlParameter("@PropertyName", SqlDbType.NVarChar),
				new SqlParameter("@PropertyValueString", SqlDbType.NVarChar),
				new SqlParameter("@PropertyValueBinary", SqlDbType.VarBinary),
				new SqlParameter("@UserName", SqlDbType.NVarChar),
				new SqlParameter("@IsUserAnonymous", SqlDbType.Bit),
				new SqlParameter("@CurrentTimeUtc", SqlDbType.DateTime)
			});
            // These parameters are set once for every property; @PropertyName and the two value
            // parameters change per property.
            cmd.Parameters["@ApplicationName"].Value = this.ApplicationName;
            cmd.Parameters["@UserName"].Value = username;
            cmd.Parameters["@IsUserAnonymous"].Value = userIsAuthenticated;
            cmd.Parameters["@CurrentTimeUtc"].Value = DateTime.UtcNow;

            using (SqlConnection cn = new SqlConnection(_connectionString))
            {
                try
                {
                    cmd.Connection = cn;

                    foreach (SettingsPropertyValue propertyValue in properties)
                    {
                        if (!propertyValue.UsingDefaultValue && propertyValue.IsDirty)
                        {
                            if (cn.State == ConnectionState.Closed)
                            {
                                cmd.Connection = cn;
                                cn.Open();
                            }
                            SetPropertyParameters(cmd, propertyValue);
                            if (cmd.ExecuteNonQuery() == 0)
                                throw (new ProviderException("Unable to update the database with new property values."));
                        }
                    }
                }
                finally
                {
                    // Runs when a write throws as well, so the connection is released before the
                    // exception leaves the method.
                    if (cn != null) cn.Close();
                }
            }
        }

        public bool UpdateProfiles(string propertyName, string oldPropertyValue, string newPropertyValue)
        {
            bool rowUpdated = false;

            SqlCommand cmd = new SqlCommand("aspnet_Profile_UpdateProfiles");

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@PropertyName", SqlDbType.NVarChar),
				new SqlParameter("@OldPropertyValue", SqlDbType.NVarChar),
				new SqlParameter("@NewPropertyValue", SqlDbType.NVarChar),
                new SqlParameter("@CurrentTimeUtc", SqlDbType.DateTime),
                new SqlParameter("@ReturnValue", SqlDbType.Int),
			});
            cmd.Parameters["@PropertyName"].Value = propertyName;
            cmd.Parameters["@OldPropertyValue"].Value = oldPropertyValue;
            cmd.Parameters["@NewPropertyValue"].Value = newPropertyValue;
            cmd.Parameters["@CurrentTimeUtc"].Value = DateTime.UtcNow;
            // Declaring a ReturnValue parameter makes ADO.NET capture the procedure's RETURN
            // status after execution.
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;

            using (SqlConnection cn = new SqlConnection(_connectionString))
            {
                try
                {
                    cmd.Connection = cn;

                    if (cn.State == ConnectionState.Closed)
                    {
                        cmd.Connection = cn;
                        cn.Open();
                    }
                    cmd.ExecuteNonQuery();
                    SqlParameter returnValue = cmd.Parameters["@ReturnValue"];
                    // A null Value maps to -1 and therefore false; any other status, for example
                    // 1, also yields false.
                    if (((returnValue.Value != null) ? (int)returnValue.Value : -1) == 0)
                        rowUpdated = true;
                }
                finally
                {
                    if (cn != null) cn.Close();
                }
            }

            return rowUpdated;
        }

        /// <summary>
        /// dataAccessProvider is read and removed before base.Initialize, because the base provider
        /// rejects configuration attributes it does not recognise. connectionStringName and
        /// commandTimeout are read first because the base consumes them.
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            string connectionStringName = config["connectionStringName"];
            string commandTimeoutString = config["commandTimeout"];
            _dataAccessProvider = config["dataAccessProvider"] != null ? config["dataAccessProvider"] : string.Empty;
            config.Remove("dataAccessProvider");

            base.Initialize(name, config);

            ConnectionStringSettings ConnectionStringSettings = ConfigurationManager.ConnectionStrings[connectionStringName];

            // When the named connection string is absent, the field stays empty and later Open
            // calls fail.
            if (ConnectionStringSettings != null)
            {
                this._connectionString = ConnectionStringSettings.ConnectionString;
            }

            if (!string.IsNullOrEmpty(commandTimeoutString))
            {
                // Convert.ToInt32 throws FormatException for a non-numeric value such as "abc",
                // which aborts initialization.
                this._commandTimeout = Convert.ToInt32(commandTimeoutString);
            }
        }

        public ProfileInfoCollection FindUsersByPropertyValue(SettingsProperty property, ProfileSearchOperator searchOperator, object value, string userName)
        {
            ProfileInfoCollection ProfileInfos = new ProfileInfoCollection();

            using (SqlConnection cn = new SqlConnection(this._connectionString))
            {
                SqlCommand cmd = new SqlCommand("aspnet_Profile_FindProfiles", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddRange(new SqlParameter[] {
					new SqlParameter("@ApplicationName", SqlDbType.NVarChar),
					new SqlParameter("@PropertyName", SqlDbType.NVarChar),
					new SqlParameter("@OperatorType", SqlDbType.Int),
					new SqlParameter("@PropertyValue", SqlDbType.NVarChar),
					new SqlParameter("@UserName", SqlDbType.NVarChar)
				});

                try
                {
                    cmd.Parameters["@ApplicationName"].Value = this.ApplicationName;
                    cmd.Parameters["@PropertyName"].Value = property.Name;
                    cmd.Parameters["@OperatorType"].Value = (int)searchOperator;

                    object serializedValue = PropertyValueSerializer.GetSerializedPropertyValue(property, value);
                    // Only values kept in the string column can be matched. SetPropertyParameters
                    // puts non-strings and strings over 3000 characters in the binary column, so
                    // those are rejected here before the connection opens. For example, a
                    // 2999-character string passes and a 3001-character one throws.
                    if (!(serializedValue is string) || ((string)serializedValue).Length > 3000)
                        throw new ProviderException("Cannot search for binary values or strings greater than 3,000 bytes in length.");

                    cmd.Parameters["@PropertyValue"].Value = serializedValue;
                    cmd.Parameters["@UserName"].Value = userName;

                    cn.Open();

                    // CloseConnection closes the connection together with the reader. The Close in
                    // finally then does nothing, but it still covers failures before the reader
                    // exists.
                    using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (reader.Read())
                        {
                            // Columns are read by position, so the procedure must return user
                            // name, anonymity flag, last activity date and last update date in
                            // that order. The size argument is always 0.
                            ProfileInfos.Add(
                                new ProfileInfo(
                                    reader.GetString(0), // Username
                                    reader.GetBoolean(1), // IsAnonymous
                                    reader.GetDateTime(2), // LastActivityDate
                                    reader.GetDateTime(3), // LastUpdatedDate
                                    0
                                )
                            );
                        }
                    }
                }
                finally
                {
                    if (cn != null) cn.Close();
                }
            }
            return ProfileInfos;
        }

        /// <summary>
        /// Lists one property's stored value for every row the procedure returns, reading three
        /// string columns by position. A NULL in any of them makes GetString throw
        /// SqlNullValueException, unlike GetProfilesForUsers, which maps NULLs to null.
        /// </summary>
        public UserProfilePropertyCollection FindUsersByProfile(SettingsProperty property)
        {
            List<UserProfileProperty> list = new List<UserProfileProperty>();

            using (SqlConnection cn = new SqlConnection(this._connectionString))
            {
                SqlCommand cmd = new SqlCommand("aspnet_Profile_FindProfileValues", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddRange(new SqlParameter[] {
					new SqlParameter("@ApplicationName", SqlDbType.NVarChar),
					new SqlParameter("@PropertyName", SqlDbType.NVarChar)
				});
                try
                {
                    cmd.Parameters["@ApplicationName"].Value = this.ApplicationName;
                    cmd.Parameters["@PropertyName"].Value = property.Name;

                    cn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (reader.Read())
                        {
                            list.Add(new UserProfileProperty(reader.GetString(0), reader.GetString(1), reader.GetString(2)));
                        }
                    }
                }
                finally
                {
                    if (cn != null) cn.Close();
                }
            }

            return new UserProfilePropertyCollection(list.ToArray());
        }

        /// <summary>
        /// Sends all user names as one XML document, so a single call covers them all. Each
        /// returned row yields one user name, property name and string value.
        /// </summary>
        public UserProfilePropertyCollection GetProfilesForUsers(List<string> userNames)
        {
            List<UserProfileProperty> list = new List<UserProfileProperty>();

            string Usernamelist = ConvertStringListToXml(userNames);

            using (SqlConnection cn = new SqlConnection(this._connectionString))
            {
                SqlCommand cmd = new SqlCommand("aspnet_Profile_GetAllProfilesForUsers", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddRange(new SqlParameter[] {
					new SqlParameter("@ApplicationName", SqlDbType.NVarChar),
					new SqlParameter("@xmlDoc", SqlDbType.Xml)
				});
                try
                {
                    cmd.Parameters["@ApplicationName"].Value = this.ApplicationName;
                    cmd.Parameters["@xmlDoc"].Value = Usernamelist;

                    cn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (reader.Read())
                        {
                            // Columns are read by name through GetString, so a missing column or a
                            // NULL gives null. Properties kept only in the binary column therefore
                            // arrive with a null value.
                            string username = GetString("UserName", null, reader);
                            string propertyName = GetString("PropertyName", null, reader);
                            string value = GetString("PropertyValueString", null, reader);

                            list.Add(new UserProfileProperty(username, propertyName, value));
                        }
                    }
                }
                finally
                {
                    if (cn != null) cn.Close();
                }
            }

            return new UserProfilePropertyCollection(list.ToArray());
        }

        /// <summary>
        /// Fills values in returnCollection from the rows aspnet_Profile_GetProperties returns for
        /// the user. Rows naming a property not in the collection are skipped, and properties with
        /// no row stay untouched.
        /// </summary>
        private void GetPropertyValuesFromDatabase(string userName, SettingsPropertyValueCollection returnCollection)
        {
            using (SqlConnection cn = new SqlConnection(_connectionString))
            {
                SqlCommand cmd = new SqlCommand("aspnet_Profile_GetProperties", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddRange(new SqlParameter[] {
				new SqlParameter("@ApplicationName", SqlDbType.NVarChar),
				new SqlParameter("@UserName", SqlDbType.NVarChar),
                new SqlParameter("@CurrentTimeUtc", SqlDbType.DateTime)
			});
                try
                {
                    cn.Open();
                    cmd.Parameters["@ApplicationName"].Value = this.ApplicationName;
                    cmd.Parameters["@UserName"].Value = userName;
                    cmd.Parameters["@CurrentTimeUtc"].Value = DateTime.UtcNow;

                    using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (reader.Read())
                        {
                            string propertyName = reader.GetString(reader.GetOrdinal("PropertyName"));

                            SettingsPropertyValue value = returnCollection[propertyName];

                            if (value != null)
                            {
                                FillPropertyValue(value, reader);
                            }
                        }
                    }
                }
                finally
                {
                    if (cn != null) cn.Close();
                }
            }
        }


        /// <summary>
        /// Turns one row back into a value using the property's SerializeAs, reading whichever of
        /// the two value columns SetPropertyParameters filled. It then marks the value deserialized
        /// and clean. A ProviderSpecific or other unhandled format reaches the default branch and
        /// throws InvalidProgramException.
        /// </summary>
        private void FillPropertyValue(SettingsPropertyValue value, SqlDataReader reader)
        {
            SettingsSerializeAs sa = value.Property.SerializeAs;

            switch (sa)
            {

                case SettingsSerializeAs.String:
                    // A NULL string column means the text was over 3000 characters and stored as
                    // UTF-16 bytes, so the binary column is decoded with Encoding.Unicode.
                    if (reader.IsDBNull(reader.GetOrdinal("PropertyValueString")))
                    {
                        System.Data.SqlTypes.SqlBinary binaryData = reader.GetSqlBinary(reader.GetOrdinal("PropertyValueBinary"));
                        value.SerializedValue = Encoding.Unicode.GetString(binaryData.Value);
                    }
                    else
                        value.SerializedValue = reader.GetString(reader.GetOrdinal("PropertyValueString"));
                    // Convert.ChangeType parses the text into the declared type, for example "42"
                    // into the int 42 or "True" into a bool. Text that does not parse throws
                    // FormatException.
                    value.PropertyValue = Convert.ChangeType(value.SerializedValue, value.Property.PropertyType);
                    value.Deserialized = true;
                    break;


                case SettingsSerializeAs.Binary:
                    // Binary values come only from the binary column and are deserialized with
                    // BinaryFormatter, so the stored bytes must be BinaryFormatter output.
                    System.Data.SqlTypes.SqlBinary data = reader.GetSqlBinary(reader.GetOrdinal("PropertyValueBinary"));
                    value.SerializedValue = data.Value;
                    BinaryFormatter formatter = new BinaryFormatter();
                    Stream s = new MemoryStream((byte[])value.SerializedValue);
                    value.PropertyValue = formatter.Deserialize(s);
                    value.Deserialized = true;
                    value.IsDirty = false;
                    break;

                case SettingsSerializeAs.Xml:
                    if (reader.IsDBNull(reader.GetOrdinal("PropertyValueString")))
                    {
                        System.Data.SqlTypes.SqlBinary xmlData = reader.GetSqlBinary(reader.GetOrdinal("PropertyValueBinary"));
                        value.SerializedValue = Encoding.Unicode.GetString(xmlData.Value);
                    }
                    else
                        value.SerializedValue = reader.GetString(reader.GetOrdinal("PropertyValueString"));
                    // XmlSerializer rebuilds the declared property type from the text, so the
                    // stored XML must match that type's serialized shape.
                    XmlSerializer xs = new XmlSerializer(value.Property.PropertyType);
                    TextReader t = new StringReader((string)value.SerializedValue);
                    value.PropertyValue = xs.Deserialize(t); ;
                    value.Deserialized = true;
                    break;
                default:
                    throw new InvalidProgramException("Could not determine correct serialization format for properties in Profile");
            }
            value.IsDirty = false;
        }

        /// <summary>
        /// Serializes the value, stores the result on value.SerializedValue, and routes it to
        /// exactly one of the two value columns, setting the other to DBNull.
        /// </summary>
        private void SetPropertyParameters(SqlCommand cmd, SettingsPropertyValue value)
        {
            cmd.Parameters["@PropertyName"].Value = value.Property.Name;
            value.SerializedValue = PropertyValueSerializer.GetSerializedPropertyValue(value.Property, value.PropertyValue);

            if (value.SerializedValue is string)
            {
                // 3000 characters is the cut-off for the string column. Longer text goes to the
                // binary column as UTF-16 at two bytes per character, so a 4000-character string
                // becomes 8000 bytes. FillPropertyValue and FindUsersByPropertyValue depend on
                // this same limit.
                if (((string)value.SerializedValue).Length <= 3000)
                {
                    cmd.Parameters["@PropertyValueString"].Value = value.SerializedValue;
                    cmd.Parameters["@PropertyValueBinary"].Value = DBNull.Value;
                }
                else
                {
                    cmd.Parameters["@PropertyValueString"].Value = DBNull.Value;
                    cmd.Parameters["@PropertyValueBinary"].Value = Encoding.Unicode.GetBytes(value.SerializedValue.ToString());
                }
            }
            else
            {
                // Any non-string serialized form is passed straight to the VarBinary parameter.
                cmd.Parameters["@PropertyValueString"].Value = DBNull.Value;
                cmd.Parameters["@PropertyValueBinary"].Value = value.SerializedValue;
            }
        }

        /// <summary>
        /// Builds the Users document that GetProfilesForUsers sends, with one User element carrying
        /// a UserName attribute per name, in list order. An empty list gives
        /// "&lt;Users&gt;&lt;/Users&gt;".
        /// </summary>
        private string ConvertStringListToXml(List<string> userNames)
        {
            StringBuilder XmlString = new System.Text.StringBuilder();
            XmlString.Append("<Users>");
            for (int i = 0; i < userNames.Count; i++)
            {
                // The ampersand is replaced first so the entities added by the later replacements
                // are not escaped twice. For example, a<b&c becomes a&lt;b&amp;c.
                StringBuilder escapedUsername = new StringBuilder(userNames[i])
                .Replace("&", "&amp;")
                .Replace("<", "&lt;")
                .Replace(">", "&gt;")
                .Replace("\"", "&quot;")
                .Replace("'", "&apos;");

                XmlString.Append("<User UserName=\"");
                XmlString.Append(escapedUsername.ToString());
                XmlString.Append("\"></User>");
            }
            XmlString.Append("</Users>");
            return XmlString.ToString();
        }
        #region Helper Methods

        /// <summary>
        /// Returns the column's value, or replaceNullWith when the column is NULL or absent. The
        /// IndexOutOfRangeException that GetOrdinal throws for an unknown name is caught, so the
        /// index stays -1.
        /// </summary>
        private object GetValue(string colName, object replaceNullWith, SqlDataReader rdr)
        {
            int indexOfCol = -1;
            try
            {
                indexOfCol = rdr.GetOrdinal(colName);
            }
            catch (IndexOutOfRangeException) { }

            if (indexOfCol != -1 && !rdr.IsDBNull(indexOfCol))
                return rdr.GetValue(indexOfCol);
            else
                return replaceNullWith;
        }
        /// <summary>
        /// Converts a found value with Convert.ToString, and returns null when both the value and
        /// the replacement are null.
        /// </summary>
        private string GetString(string colName, string replaceNullWith, SqlDataReader rdr)
        {
            object val = GetValue(colName, replaceNullWith, rdr);
            if (val != null) return Convert.ToString(val);
            return null;
        }
        #endregion
    }
}
