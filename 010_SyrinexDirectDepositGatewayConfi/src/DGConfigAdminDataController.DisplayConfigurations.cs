/*
 * Stored-procedure data access for display configurations, scanners and a few
 * capture-configuration and institution checks, all through Enterprise Library's SqlDatabase. Each
 * method gets a database from GetDatabase, builds a command for one named procedure, binds typed
 * parameters, and maps reader rows, scalars or output parameters into objects. Display
 * configurations travel to and from the database as an XML string, produced by WriteDisplayConfig
 * and parsed by ReadDisplayConfig. Add, update and remove open their own connection and
 * transaction so the row change and its AddConfigurationChangeLog entry commit or roll back
 * together. Updates first pass an optimistic timestamp check, so callers must send the
 * LastModifiedDate they originally read.
 */
namespace Syrinex.Direct.DepositGateway.Configuration
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using Microsoft.Practices.EnterpriseLibrary.Data;
	using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

	#region Using XML serialization of configuration object in database

	public partial class DGConfigAdminDataController
	{
		/// <summary>
		/// Sends the configuration's id and LastModifiedDate to the procedure and returns its
		/// integer output parameter as a CRUDOperationStatus, the capture-configuration counterpart
		/// of CheckDisplayConfigurationTimeStamp.
		/// </summary>
		public static CRUDOperationStatus CheckDeviceConfigurationTimeStamp(DeviceConfiguration deviceConfiguration)
		{
			SqlDatabase database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("CheckCaptureConfigurationTimeStamp");

			database.AddInParameter(dbCommand, "@CaptureConfigurationId", SqlDbType.UniqueIdentifier, deviceConfiguration.DeviceConfigId);
			database.AddInParameter(dbCommand, "@LastModifiedDate", SqlDbType.DateTime, deviceConfiguration.LastModifiedDate);
			database.AddOutParameter(dbCommand, "@ReturnValue", SqlDbType.Int, 8);

			database.ExecuteNonQuery(dbCommand);

			// The output value comes back boxed as an int and is unboxed straight into the enum,
			// so the procedure must set @ReturnValue to a defined status number.
			return (CRUDOperationStatus)database.GetParameterValue(dbCommand, "@ReturnValue");
		}

		/// <summary>
		/// Returns institutions as LightWeightConfigObject items tagged Institution for one capture
		/// configuration id, one item per row, and an empty list when the procedure returns no
		/// rows.
		/// </summary>
		public static List<LightWeightConfigObject> GetNonConformedInstitutionsForVirtualTellerStamp(Guid deviceConfigurationId)
		{
			var result = new List<LightWeightConfigObject>();

			SqlDatabase database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("GetNonConformedInstitutionsForVirtualTellerStamp");

			database.AddInParameter(dbCommand, "@CaptureConfigurationId", SqlDbType.UniqueIdentifier, deviceConfigurationId);

			using (var reader = database.ExecuteReader(dbCommand))
			{
			    while (reader.Read())
			    {
			        var item = new LightWeightConfigObject
			        {
			            Id = (Guid)reader["InstitutionId"],
			            Name = (string)reader["Name"],
			            ConfigType = ConfigObjectType.Institution
			        };
			        result.Add(item);
			    }
			}

			return result;
		}

		/// <summary>
		/// True when the procedure's first column of the first row is greater than zero; zero or a
		/// negative count gives false.
		/// </summary>
		public static bool CanAssociateCaptureProfile(Guid institutionId, Guid deviceConfigurationId)
		{
			SqlDatabase database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("CanAssociateCaptureProfile");

			database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
			database.AddInParameter(dbCommand, "@CaptureConfigurationId", SqlDbType.UniqueIdentifier, deviceConfigurationId);

			// ExecuteScalar yields null when no row comes back, and unboxing null to int throws
			// here instead of returning false.
			if ((int) database.ExecuteScalar(dbCommand) > 0)
			    return true;

			return false;
		}

		/// <summary>
		/// Same scalar-count pattern as CanAssociateCaptureProfile, keyed only by institution id.
		/// </summary>
		public static bool CanUpdateAddress(Guid institutionId)
		{
			SqlDatabase database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("CanUpdateAddress");

			database.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
			
			if ((int)database.ExecuteScalar(dbCommand) > 0)
				return true;

			return false;
		}

        /// <summary>
        /// Picks one of three list procedures by schema name and maps every row to a
        /// LightWeightConfigObject tagged DisplayConfiguration.
        /// </summary>
        public static List<LightWeightConfigObject> GetDisplayConfigurations(string schemaName)
		{
            var result = new List<LightWeightConfigObject>();

            SqlDatabase database = GetDatabase();

            DbCommand dbCommand;
            // The match is an exact, case-sensitive string comparison, so "branch" or "Branch "
            // falls through to the general GetDisplayConfigurationList procedure.
            if (schemaName == "Branch")
			{
                dbCommand = database.GetStoredProcCommand("GetBranchDisplayConfigurationList");
			}
            else if (schemaName == MerchantEntity)
            {
                dbCommand = database.GetStoredProcCommand("GetMerchantDisplayConfigurationList");
            }
            else
			{
                dbCommand = database.GetStoredProcCommand("GetDisplayConfigurationList");               
			}

		    // CommandTimeout is measured in seconds, so 100000 lets the list query run for more
		    // than a day before timing out.
		    dbCommand.CommandTimeout = 100000;

            using (var reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    var item = new LightWeightConfigObject
                    {
                        Id = (Guid)reader["DisplayConfigurationId"],
                        Name = (string)reader["Name"],
                        ConfigType = ConfigObjectType.DisplayConfiguration
                    };

                    result.Add(item);
                }
            }

            return result;
        }

		/// <summary>
		/// Returns null when no row matches the id; only the first row is read even if the
		/// procedure returns more.
		/// </summary>
		public static DisplayConfiguration GetDisplayConfiguration(Guid displayConfigurationId)
		{
			DisplayConfiguration displayConfiguration = null;

		    SqlDatabase database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("GetDisplayConfiguration");
		    dbCommand.CommandTimeout = 100000;

			database.AddInParameter(dbCommand, "@DisplayConfigurationId", SqlDbType.UniqueIdentifier, displayConfigurationId);

			using (var reader = database.ExecuteReader(dbCommand))
			{
				if (reader.Read())
				{
                    // ObjectState.Read marks the object as loaded from storage; the string casts
                    // throw if Name, Description or DepositSchemaName come back as DBNull.
                    displayConfiguration = new DisplayConfiguration(ObjectState.Read)
                    {
                        DisplayConfigurationId = (Guid)reader["DisplayConfigurationId"],
                        Name = (string)reader["Name"],
                        Description = (string)reader["Description"],
                        DepositSchemaName = (string)reader["DepositSchemaName"]
                    };
					// Parses the stored XML into the object's display settings;
					// AddDisplayConfiguration and UpdateDisplayConfiguration write the same column
					// with WriteDisplayConfig.
					displayConfiguration.ReadDisplayConfig((string)reader["DisplayConfig"]);
					// This timestamp is what UpdateDisplayConfiguration later sends to
					// CheckDisplayConfigurationTimeStamp, so it must stay the value read here.
					displayConfiguration.LastModifiedDate = (DateTime)reader["LastModifiedDate"];
				}
			}

			return displayConfiguration;
		}

	    /// <summary>
	    /// Returns null both when the merchant group has no row and when its PayeeEndorsement
	    /// column is DBNull; otherwise the raw string goes to the PayeeEndorsement constructor.
	    /// </summary>
	    public static PayeeEndorsement LoadInstitutionPayeeEndorsement(Guid merchantGroupID)
	    {
	        PayeeEndorsement payeeEndorsement = null;

	        SqlDatabase database = GetDatabase();

	        DbCommand dbCommand = database.GetStoredProcCommand("GetInstitutionPayeeEndorsement");
	        dbCommand.CommandTimeout = 100000;

	        database.AddInParameter(dbCommand, "@MerchantGroupId", SqlDbType.UniqueIdentifier, merchantGroupID);

	        using (var reader = database.ExecuteReader(dbCommand))
	        {
	            // Short-circuit order matters: the column is indexed only after Read has returned
	            // true.
	            if (reader.Read() && (reader["PayeeEndorsement"] != DBNull.Value))
	            {
	                payeeEndorsement = new PayeeEndorsement((string) reader["PayeeEndorsement"]);
	            }
	        }

	        return payeeEndorsement;
	    }

		/// <summary>
		/// Inserts the display configuration and its Add change-log entry in one transaction and
		/// returns true once committed.
		/// </summary>
		public static bool AddDisplayConfiguration(DisplayConfiguration displayConfiguration, string userName)
		{
			bool isAdded = false;

			SqlDatabase database = GetDatabase();

		    DbCommand dbCommand = database.GetStoredProcCommand("AddDisplayConfiguration");

			database.AddInParameter(dbCommand, "@DisplayConfigurationId", SqlDbType.UniqueIdentifier, displayConfiguration.DisplayConfigurationId);
			database.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, displayConfiguration.Name);
			database.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, displayConfiguration.Description);
			database.AddInParameter(dbCommand, "@DepositSchemaName", SqlDbType.VarChar, displayConfiguration.DepositSchemaName);
			// The whole configuration object is serialized to an XML string and bound as an
			// Xml-typed parameter.
			string xmlDisplayConfig = displayConfiguration.WriteDisplayConfig();
			database.AddInParameter(dbCommand, "@DisplayConfig", SqlDbType.Xml, xmlDisplayConfig);

		    // A dedicated connection is opened so the insert and the change-log write can share
		    // one transaction object.
		    DbConnection connection = database.CreateConnection();
		    connection.Open();
		    DbTransaction transaction = connection.BeginTransaction();

		    try
		    {
		        // The insert counts as done only when exactly one row is affected; the flag is
		        // OR-ed with the log result below, so it ends true when either step reports
		        // success.
		        isAdded |= (database.ExecuteNonQuery(dbCommand, transaction) == 1);

		        var log = new ConfigurationChangeLogEntry(userName, ConfigObjectType.DisplayConfiguration, displayConfiguration.DisplayConfigurationId, displayConfiguration.Name, OperationType.Add, string.Empty);
		        // The change log is written through the same transaction, so a rollback also
		        // discards the log entry.
		        isAdded |= AddConfigurationChangeLog(log, transaction);

		        if (isAdded)
		        {
		            transaction.Commit();
		        }
		        else
		        {
		            // Nothing succeeded, so both writes are undone and false is returned; the
		            // finally block still runs before the method returns.
		            transaction.Rollback();
		            connection.Close();
		            return false;
		        }
		    }
		    catch
		    {
		        // Any exception from either write undoes the transaction and is rethrown to the
		        // caller unchanged.
		        transaction.Rollback();
		        throw;
		    }
		    finally
		    {
		        connection.Close();
		    }

		    return true;
		}

		/// <summary>
		/// Returns the timestamp check's status untouched when it isn't Success; otherwise updates
		/// the row, possibly logs it, and returns Success or Fail.
		/// </summary>
		public static CRUDOperationStatus UpdateDisplayConfiguration(DisplayConfiguration displayConfiguration, string userName)
		{
			// The check runs on its own call outside the transaction below, before any parameters
			// are built.
			var cachedUpdateResult = CheckDisplayConfigurationTimeStamp(displayConfiguration);

			if (cachedUpdateResult != CRUDOperationStatus.Success)
				return cachedUpdateResult;

			SqlDatabase database = GetDatabase();

			// DepositSchemaName isn't sent here, so an update changes only name, description and
			// the XML settings.
			DbCommand dbCommand = database.GetStoredProcCommand("UpdateDisplayConfiguration");

			database.AddInParameter(dbCommand, "@DisplayConfigurationId", SqlDbType.UniqueIdentifier, displayConfiguration.DisplayConfigurationId);
			database.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, displayConfiguration.Name);
			database.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, displayConfiguration.Description);
		    database.AddInParameter(dbCommand, "@DisplayConfig", SqlDbType.Xml, displayConfiguration.WriteDisplayConfig());

			bool isUpdated = false;

		    DbConnection connection = database.CreateConnection();
		    connection.Open();
		    DbTransaction transaction = connection.BeginTransaction();

		    try
		    {
		        // Exactly one affected row counts as updated.
		        isUpdated |= (database.ExecuteNonQuery(dbCommand, transaction) == 1);

		        // Do not log changes for general section as it contains internal information
                if (!string.Equals(displayConfiguration.ModifiedData.Trim(), "General Information", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(displayConfiguration.ModifiedData.Trim(), "Main", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(displayConfiguration.ModifiedData.Trim(), "Capture", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(displayConfiguration.ModifiedData.Trim(), "Correct", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(displayConfiguration.ModifiedData.Trim(), "Balance", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(displayConfiguration.ModifiedData.Trim(), "History", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(displayConfiguration.ModifiedData.Trim(), "Deposit Item History", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(displayConfiguration.ModifiedData.Trim(), "Search", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(displayConfiguration.ModifiedData.Trim(), "Deposit Approval", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(displayConfiguration.ModifiedData.Trim(), "Deposit Approval Detail", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Reached only when the trimmed ModifiedData matches none of the listed
                    // section names in any letter case; for example " main " trims to "main",
                    // equals "Main", and skips logging, leaving the result to depend only on the
                    // row count.
                    var log = new ConfigurationChangeLogEntry(userName, ConfigObjectType.DisplayConfiguration, displayConfiguration.DisplayConfigurationId, displayConfiguration.Name, OperationType.Modify, displayConfiguration.ModifiedData);
                    // As in the add path, the log result is OR-ed in, so a successful log write
                    // alone also leads to commit.
                    isUpdated |= AddConfigurationChangeLog(log, transaction);
                }

		        if (isUpdated)
		        {
		            transaction.Commit();
		        }
		        else
		        {
		            // Neither the update nor a log write succeeded, so the transaction is undone
		            // and Fail is returned.
		            transaction.Rollback();
		            connection.Close();
		            return CRUDOperationStatus.Fail;
		        }
		    }
		    catch
		    {
		        transaction.Rollback();
		        throw;
		    }
		    finally
		    {
		        connection.Close();
		    }

		    return CRUDOperationStatus.Success;
		}

		/// <summary>
		/// Loads the configuration first, both to return silently when the id doesn't exist and to
		/// get the Name recorded in the Remove log entry.
		/// </summary>
		public static void RemoveDisplayConfiguration(Guid displayConfigurationId, string userName)
		{
			bool isRemoved = false;

			// This read uses a separate connection and happens before the transaction opens.
			DisplayConfiguration displayConfiguration = GetDisplayConfiguration(displayConfigurationId);
			if (displayConfiguration == null)
				return;

			SqlDatabase database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("RemoveDisplayConfiguration");

			database.AddInParameter(dbCommand, "@DisplayConfigurationId", SqlDbType.UniqueIdentifier, displayConfigurationId);

            DbConnection connection = database.CreateConnection();
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

		    try
		    {
		        // Exactly one deleted row counts as removed; the flag is then OR-ed with the log
		        // result.
		        isRemoved |= (database.ExecuteNonQuery(dbCommand, transaction) == 1);

		        var log = new ConfigurationChangeLogEntry(userName, ConfigObjectType.DisplayConfiguration, displayConfiguration.DisplayConfigurationId, displayConfiguration.Name, OperationType.Remove, string.Empty);
		        isRemoved |= AddConfigurationChangeLog(log, transaction);

		        // The method returns nothing either way, so callers can't tell a commit from a
		        // rollback.
		        if (isRemoved)
		        {
		            transaction.Commit();
		        }
		        else
		        {
		            transaction.Rollback();
		            connection.Close();
		        }
		    }
		    catch
		    {
		        // Exceptions undo both the delete and the log entry before propagating.
		        transaction.Rollback();
		        throw;
		    }
		    finally
		    {
		        connection.Close();
		    }
		}

		/// <summary>
		/// Get the CaptureFields for user to select
		/// </summary>
		/// <returns>List of CaptureField</returns>
		public static List<CaptureField> GetDepositItemsFields(string schemaName)
		{
			// An empty list is returned for unmatched schemas, never null.
			var result = new List<CaptureField>();

			SqlDatabase database = GetDatabase();
		    DbCommand dbCommand = null;

		    // Only the merchant and "Branch" schema names select a procedure here; any other
		    // schema has no item fields and gets an empty list.
		    switch (schemaName)
		    {                
                // A case label needs a compile-time constant, so MerchantEntity must be a const
                // string for this switch to build.
                case MerchantEntity:
                    dbCommand = database.GetStoredProcCommand("GetMerchantDepositItemsFields");
                    break;
				case "Branch":
                    dbCommand = database.GetStoredProcCommand("GetBranchDepositItemsFields");
                    break;
				default:
					return result;
		    }

            // Only the result's column metadata is used; no rows are read, so the procedure's
            // column list defines the available fields.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
			{
                for(int i = 0; i < reader.FieldCount; i++) 
				{
                    // Name and DisplayName both start as the column name; FieldType is the CLR
                    // type's short name, for example "Int32" for an int column or "String" for a
                    // varchar one.
                    var item = new CaptureField
                    {
                        Name = reader.GetName(i),
                        DisplayName = reader.GetName(i),
                        FieldType = reader.GetFieldType(i).Name
                    };

                    result.Add(item);
                }
            }

			return result;
		}

        /// <summary>
        /// Get the deposit fields for user to select
        /// </summary>
        /// <returns>List of CaptureField</returns>
        public static List<CaptureField> GetDepositsFields()
        {
            var result = new List<CaptureField>();

            SqlDatabase database = GetDatabase();
            var    dbCommand = database.GetStoredProcCommand("GetDepositsFields");

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    var item = new CaptureField
                    {
                        Name = reader.GetName(i),
                        DisplayName = reader.GetName(i),
                        FieldType = reader.GetFieldType(i).Name
                    };

                    result.Add(item);
                }
            }

            return result;
        }

		/// <summary>
		/// Compares the caller's LastModifiedDate with the stored one for optimistic concurrency;
		/// UpdateDisplayConfiguration proceeds only when this returns Success.
		/// </summary>
		public static CRUDOperationStatus CheckDisplayConfigurationTimeStamp(DisplayConfiguration displayConfiguration)
		{
			SqlDatabase database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("CheckDisplayConfigurationTimeStamp");

			database.AddInParameter(dbCommand, "@DisplayConfigurationId", SqlDbType.UniqueIdentifier, displayConfiguration.DisplayConfigurationId);
			database.AddInParameter(dbCommand, "@LastModifiedDate", SqlDbType.DateTime, displayConfiguration.LastModifiedDate);
			database.AddOutParameter(dbCommand, "@ReturnValue", SqlDbType.Int, 8);

			database.ExecuteNonQuery(dbCommand);

			// The output parameter is unboxed as an int into the enum, so it must hold a defined
			// status value.
			return (CRUDOperationStatus)database.GetParameterValue(dbCommand, "@ReturnValue");
		}

		/// <summary>
		/// The available flag is passed through as a bit filter; each row becomes a
		/// LightWeightConfigObject tagged Scanner.
		/// </summary>
		public static List<LightWeightConfigObject> GetScanners(bool available)
		{
			var result = new List<LightWeightConfigObject>();

			SqlDatabase database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("GetScannerList");

			database.AddInParameter(dbCommand, "@Available", SqlDbType.Bit, available);

			using (var reader = database.ExecuteReader(dbCommand))
			{
				while (reader.Read())
				{
					var item = new LightWeightConfigObject
					{
						Id = (Guid)reader["ScannerId"],
						Name = (string)reader["Name"],
						ConfigType = ConfigObjectType.Scanner
					};
		
					result.Add(item);		
				}
			}

			return result;
		}

	    /// <summary>
	    /// Builds full Scanner objects for one merchant; column names differ from property names,
	    /// for example DreamInline feeds DreamInLine and SupportFor64Bit feeds Is64BitSupported.
	    /// </summary>
	    public static List<Scanner> GetScannersByMerchantId(Guid merchantId)
	    {
	        var result = new List<Scanner>();

			SqlDatabase database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("GetScannerListByMerchant");

	        database.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);

			using (var reader = database.ExecuteReader(dbCommand))
			{
				while (reader.Read())
				{
					// Every cast is direct, so a DBNull in any of these columns throws
					// InvalidCastException for the whole call.
					var scnnerItem = new Scanner
					{
					    ScannerId = (Guid) reader["ScannerId"],
					    Name = (string) reader["Name"],
					    Description = (string) reader["Description"],
					    Brand = (string) reader["Brand"],
					    Model = (string) reader["Model"],
					    DeviceLibrary = (string) reader["DeviceLibrary"], 
					    DreamInLine = (bool) reader["DreamInline"],
					    DreamDownStream = (bool) reader["DreamDownStream"],
					    IsAvailable = (bool) reader["Available"],
					    Is64BitSupported = (bool) reader["SupportFor64Bit"],
                        IsNetworkEnabled = (bool)reader["IsNetworkEnabled"]
					};

				    result.Add(scnnerItem);		
				}
			}

			return result;
	    }

		/// <summary>
		/// Writes the flag without reading any result, so an unknown scanner id gives no error
		/// here.
		/// </summary>
		public static void SetScannerAvailable(Guid scannerId, bool available)
		{
			SqlDatabase database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("SetScannerAvailable");

			database.AddInParameter(dbCommand, "@ScannerId", SqlDbType.UniqueIdentifier, scannerId);
			database.AddInParameter(dbCommand, "@Available", SqlDbType.Bit, available);

			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Check whether scanner is assigned to any capture configurations
		/// </summary>
		/// <param name="scannerId"></param>
		/// <returns>true if assigned, false is not assigned</returns>
		public static bool IsScannerAssigned(Guid scannerId)
		{
			SqlDatabase database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("IsScannerAssigned");

			database.AddInParameter(dbCommand, "@ScannerId", SqlDbType.UniqueIdentifier, scannerId);
			// Bit output parameters take size 0, as the size matters only for variable-length
			// types.
			database.AddOutParameter(dbCommand, "@IsAssigned", SqlDbType.Bit, 0);

			database.ExecuteNonQuery(dbCommand);

			// Reads the value straight from the command's parameter collection; if the procedure
			// leaves it unset, it is DBNull and the bool cast throws.
			return (bool)dbCommand.Parameters["@IsAssigned"].Value;
		}

		/// <summary>
		/// Same column mapping as GetScannersByMerchantId for a single id; returns null when no row
		/// matches.
		/// </summary>
		public static Scanner GetScanner(Guid scannerId)
		{
			Scanner scanner = null;

            SqlDatabase database = GetDatabase();

			DbCommand dbCommand = database.GetStoredProcCommand("GetScanner");

			database.AddInParameter(dbCommand, "@ScannerId", SqlDbType.UniqueIdentifier, scannerId);

			using (var reader = database.ExecuteReader(dbCommand))
			{
				if (reader.Read())
				{
				    scanner = new Scanner
				    {
				        ScannerId = (Guid)reader["ScannerId"],
				        Name = (string)reader["Name"],
				        Description = (string)reader["Description"],
				        Brand = (string)reader["Brand"],
				        Model = (string)reader["Model"],
				        DeviceLibrary = (string)reader["DeviceLibrary"],
				        DreamInLine = (bool)reader["DreamInline"],
				        DreamDownStream = (bool)reader["DreamDownStream"],
				        IsAvailable = (bool)reader["Available"],
				        Is64BitSupported = (bool)reader["SupportFor64Bit"],
                        IsNetworkEnabled = (bool)reader["IsNetworkEnabled"]
				    };
				}
			}

			return scanner;
		}
	}

	#endregion
}
