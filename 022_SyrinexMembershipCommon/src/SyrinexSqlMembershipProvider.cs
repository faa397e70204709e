using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Configuration;
using System.Configuration.Provider;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.Hosting;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Xml.Xsl;
using System.IO;
using System.Web.Management;

namespace Syrinex.Membership.Common
{
	public class SyrinexSqlMembershipProvider : SqlMembershipProvider
	{
		#region Private Fields

		//
		// Global connection string, generic exception message.
		//

		protected const string _membershipPasswordExceptionMessage =
			"The password supplied does not conform to the password security policy.";
		/// <summary>
		/// Command timeout in seconds for the SqlCommands that set CommandTimeout. Initialize reads
		/// it from the "commandTimeout" attribute, and the read-only CommandTimeout property
		/// exposes it.
		/// </summary>
		private int _CommandTimeout;
		/// <summary>
		/// Passed by ref to SecUtility.CheckSchemaVersion on each checked connection, so that
		/// helper can keep its state in this field between calls; it starts at 0.
		/// </summary>
		private int _SchemaVersionCheck = 0;
		/// <summary>
		/// Filled once in Initialize from the named connection string. OpenConnection builds every
		/// SqlConnection from it, so no database call here can work before Initialize has run.
		/// </summary>
		private string _sqlConnectionString = String.Empty;
		/// <summary>
		/// How many past passwords CleanPasswordHistoryTable asks the database to keep. A value of
		/// 0 also skips the extra history call in ChangePasswordAdmin.
		/// </summary>
		private int _passwrdHistoryCount = 0;
		/// <summary>
		/// Days a password stays valid after its last change. A value of 0 turns expiry off:
		/// CaclulateDaysTillPasswordExpires then returns 0, and BuildSyrinexMembershipUser skips
		/// the expiry status.
		/// </summary>
		private int _passwrdExpirationInDays = 0;
		/// <summary>
		/// Warning window in days before expiry. A value of 0 means the WarnPasswordAboutToExpire
		/// status is never set.
		/// </summary>
		private int _passwrdExpirationReminderInDays = 0;
		/// <summary>
		/// When true, new accounts and admin changes leave the must-change flag off, so only expiry
		/// forces a change. Initialize sets it to true when the attribute is absent, so this false
		/// initializer holds only before Initialize.
		/// </summary>
		private bool _onlyForceChangeOnExpiration = false;
		/// <summary>
		/// Switches GetEncryptedPassword and GetDecryptedPassword between real encryption and
		/// pass-through, which changes how every incoming and outgoing password argument is read.
		/// </summary>
		private bool _encryptTransmittedPasswords = false;
		private string _customPasswrdRulesMessage;
		private string _dataAccessProvider = string.Empty;
		/// <summary>
		/// Maximum number of voluntary password changes per user that the database counts. A value
		/// of 0 or less makes MorePasswordChangesAreAllowed allow every change without a query.
		/// </summary>
		private int _passwordChangesByUserPerDay = 0;
		/// <summary>
		/// When false, ThrowIfPwdContainsUserName rejects any password that contains the user name.
		/// </summary>
		private bool _allowUsernameInPassword = true;
		/// <summary>
		/// Days during which ValidateUser still accepts the password that was last replaced. A
		/// value of 0 disables that fallback.
		/// </summary>
		private int _honorPreviousPasswordInDays = 0;

		#endregion

		#region Custom Properties: PasswordBlackList, DataAccessProvider, PasswordExpirationInDays, PasswordExpirationReminderInDays,
		//                               OnlyForceChangeOnExpiration, EncryptTransmittedPasswords, CustomPasswordRulesMessage, PasswordHistoryCount

		public string[] PasswordBlackList { get; set; }

		/// <summary>
		/// Read from "passwordHistoryDays"; a missing or non-numeric value becomes 0. It is sent
		/// with the history count to the history cleanup procedure.
		/// </summary>
		public int PasswordHistoryDays { get; set; }

		public int PasswordHistoryCount
		{
			get { return _passwrdHistoryCount; }
			set { _passwrdHistoryCount = value; }
		}

		public int PasswordExpirationInDays
		{
			get { return _passwrdExpirationInDays; }
			set { _passwrdExpirationInDays = value; }
		}

		public int PasswordExpirationReminderInDays
		{
			get { return _passwrdExpirationReminderInDays; }
			set { _passwrdExpirationReminderInDays = value; }
		}

		public bool OnlyForceChangeOnExpiration
		{
			get { return _onlyForceChangeOnExpiration; }
			set { _onlyForceChangeOnExpiration = value; }
		}

		/// <summary>
		/// Changing this after start-up changes how every later password argument is interpreted.
		/// Callers must send Base64 ciphertext exactly while it is true.
		/// </summary>
		public bool EncryptTransmittedPasswords
		{
			get { return _encryptTransmittedPasswords; }
			set { _encryptTransmittedPasswords = value; }
		}

		public string CustomPasswordRulesMessage
		{
			get { return _customPasswrdRulesMessage; }
			set { _customPasswrdRulesMessage = value; }
		}

		public string DataAccessProvider
		{
			get { return _dataAccessProvider; }
			set { _dataAccessProvider = value; }
		}
		/// <summary>
		/// Private and read-only, so only Initialize sets the value behind it.
		/// </summary>
		private int CommandTimeout
		{
			get { return _CommandTimeout; }
		}

		/// <summary>
		/// Checked only for voluntary changes. ChangePassword skips the limit when the user has a
		/// pending forced-change reason.
		/// </summary>
		public int PasswordChangesByUserPerDay
		{
			get { return _passwordChangesByUserPerDay; }
			set { _passwordChangesByUserPerDay = value; }
		}

		public int HonorPreviousPasswordInDays
		{
			get
			{
				return _honorPreviousPasswordInDays;
			}
			set
			{
				_honorPreviousPasswordInDays = value;
			}
		}
		#endregion

		/// <summary>
		/// Starts as an empty array so ThrowIfBlacklisted can run, matching nothing, even before
		/// Initialize replaces the list.
		/// </summary>
		public SyrinexSqlMembershipProvider()
		{
			PasswordBlackList = new string[] { };
		}

		/// <summary>
		/// Builds a random password whose length is MinRequiredPasswordLength and which has at
		/// least MinRequiredNonAlphanumericCharacters non-alphanumeric characters. The result is
		/// returned as plain text; it is not passed through GetEncryptedPassword.
		/// </summary>
		public override string GeneratePassword()
		{
			return
				System.Web.Security.Membership.GeneratePassword(this.MinRequiredPasswordLength, this.MinRequiredNonAlphanumericCharacters);
		}

		//
		//	Membership provider minimum; initialize parameters
		//	private fields
		//	database connection string
		//
		public override void Initialize(string name, NameValueCollection config)
		{
			// A missing name falls back to the class name, so the base Initialize always receives
			// a non-empty name.
			if (String.IsNullOrEmpty(name))
			{
				name = "SyrinexSqlMembershipProvider";
			}
			// The commandTimeout attribute is left in config because the base
			// SqlMembershipProvider also accepts it.
			this._CommandTimeout = SecUtility.GetIntValue(config, "commandTimeout", 30, true, 0);
			// The attribute names an entry in the connectionStrings section, not a connection
			// string itself. It also stays in config for the base provider.
			string value = config["connectionStringName"];
			if (value == null || value.Length < 1)
			{
				throw new ProviderException(@"Connection name not specified");
			}
			// Looked up through WebConfigurationManager, so the entry must exist in the
			// application's configuration.
			ConnectionStringSettings ConnectionStringSettings = WebConfigurationManager.ConnectionStrings[value];
			if (ConnectionStringSettings == null)
			{
				throw new ProviderException(@"Connection string not found");
			}
			// A missing entry and an entry with an empty string both end start-up with the same
			// message.
			this._sqlConnectionString = ConnectionStringSettings.ConnectionString;
			if (this._sqlConnectionString == null || this._sqlConnectionString.Length < 1)
			{
				throw new ProviderException(@"Connection string not found");
			}
			// Absent or empty means no history (0). A negative number throws inside the try on
			// purpose, so the catch turns both a parse failure and a negative value into one
			// ProviderException quoting the input. For example, "-2" and "two" give the same
			// error.
			string value2 = config["passwordHistoryCount"];
			if (String.IsNullOrEmpty(value2))
			{
				this._passwrdHistoryCount = 0;
			}
			else
			{
				try
				{
					this._passwrdHistoryCount = Int32.Parse(value2);
					if (this._passwrdHistoryCount < 0)
					{
						throw new ProviderException();
					}
				}
				catch (Exception)
				{
					throw new ProviderException("passwordHistoryCount must a number greater than or equal to zero. Supplied value: " + value2);
				}
			}

			// Unlike the count, this value is never rejected: a TryParse failure, including a
			// missing attribute, just leaves 0.
			var historyDays = 0;
			if (!Int32.TryParse(config["passwordHistoryDays"], out historyDays))
			{
				historyDays = 0;
			}
			PasswordHistoryDays = historyDays;

			// Same pattern as passwordHistoryCount: empty means 0, and both "abc" and "-5" are
			// rejected with the supplied text in the message.
			string value3 = config["passwordExpirationInDays"];
			if (String.IsNullOrEmpty(value3))
			{
				this._passwrdExpirationInDays = 0;
			}
			else
			{
				try
				{
					this._passwrdExpirationInDays = Int32.Parse(value3);
					if (this._passwrdExpirationInDays < 0)
					{
						throw new ProviderException();
					}
				}
				catch (Exception)
				{
					throw new ProviderException("passwordExpirationInDays must a number greater than or equal to zero. Supplied value: " + value3);
				}
			}

			// Same rules as the expiry days. The two values are not checked against each other;
			// with expiry 90 and reminder 14, the warning starts once fewer than 14 whole days
			// remain.
			string value4 = config["passwordExpirationReminderInDays"];
			if (String.IsNullOrEmpty(value4))
			{
				this._passwrdExpirationReminderInDays = 0;
			}
			else
			{
				try
				{
					this._passwrdExpirationReminderInDays = Int32.Parse(value4);
					if (this._passwrdExpirationReminderInDays < 0)
					{
						throw new ProviderException();
					}
				}
				catch (Exception)
				{
					throw new ProviderException("passwordExpirationReminderInDays must a number greater than or equal to zero. Supplied value: " + value4);
				}
			}

			// Absent means true, which differs from the field's initializer. Boolean.Parse accepts
			// "true" or "false" in any letter case, and anything else throws here.
			string value5 = config["onlyForceChangeOnExpiration"];
			if (String.IsNullOrEmpty(value5))
			{
				this._onlyForceChangeOnExpiration = true;
			}
			else
			{
				try
				{
					this._onlyForceChangeOnExpiration = Boolean.Parse(value5);
				}
				catch (Exception)
				{
					throw new ProviderException("onlyForceChangeOnExpiration must either 'true' or 'false'. Supplied value: " + value5);
				}
			}

			// Absent means false, so passwords pass through unencrypted unless the attribute says
			// "true".
			string value6 = config["encryptTransmittedPasswords"];
			if (String.IsNullOrEmpty(value6))
			{
				this._encryptTransmittedPasswords = false;
			}
			else
			{
				try
				{
					this._encryptTransmittedPasswords = Boolean.Parse(value6);
				}
				catch (Exception)
				{
					throw new ProviderException("encryptTransmittedPasswords must be either 'true' or 'false'. Supplied value: " + value6);
				}
			}

			// The null-coalescing keeps both properties non-null when the attributes are missing.
			this.CustomPasswordRulesMessage = config["customPasswordRulesMessage"] ?? String.Empty;
			this.DataAccessProvider = config["dataAccessProvider"] ?? String.Empty;

			// Empty means no daily limit. A value that is not an integer throws, and a parsed
			// number goes straight into the field through the out argument.
			string value8 = config["passwordChangesByUserPerDay"];
			if (String.IsNullOrEmpty(value8))
			{
				this._passwordChangesByUserPerDay = 0;
			}
			else if (!Int32.TryParse(value8, out this._passwordChangesByUserPerDay))
			{
				throw new ProviderException("passwordChangesByUserPerDay must a number greater than or equal to zero. Supplied value: " + value8);
			}

			// A null from FromAppConfig falls back to a freshly built default section, so the
			// Blacklist access never runs on null.
			PasswordBlacklistConfigurationElement blacklist =
				(PasswordConfigurationSection.FromAppConfig(config["passwordConfiguration"]) ?? new PasswordConfigurationSection()).Blacklist;

			// Only an enabled blacklist contributes words. A disabled or missing one yields an
			// empty array, and ThrowIfBlacklisted then matches nothing.
			this.PasswordBlackList = blacklist != null && blacklist.Enabled 
				? blacklist.Words
				           .ToList()
				           .Select(item => item.Value)
				           .ToArray()
				: new string[] { };

			// A blank or whitespace value keeps the default true, so the username check stays off
			// unless the attribute parses as false.
			string allowUsernameInPassword = config["allowUsernameInPassword"] ?? String.Empty;
			if (String.IsNullOrWhiteSpace(allowUsernameInPassword))
			{
				_allowUsernameInPassword = true;
			}
			else if (!Boolean.TryParse(allowUsernameInPassword, out _allowUsernameInPassword))
			{
				throw new ProviderException(
					"allowUsernameInPassword must be either 'true' or 'false'. Supplied value:  Supplied value: " + allowUsernameInPassword);
			}
			// Empty means 0, which leaves ValidateUser without the previous-password fallback.
			string honorPreviousPasswordInDays = config["honorPreviousPasswordInDays"];
			if (String.IsNullOrEmpty(honorPreviousPasswordInDays))
			{
				_honorPreviousPasswordInDays = 0;
			}
			else if (!Int32.TryParse(honorPreviousPasswordInDays, out _honorPreviousPasswordInDays) &&
				_honorPreviousPasswordInDays < 0)
			{
				throw new ProviderException(
					"honorPreviousPasswordInDays must a valid integer greater than or equal to zero. Supplied value: " + honorPreviousPasswordInDays);
			}

			//	Remove local attributes before validate web.config settings
			//
			config.Remove("passwordHistoryCount");
			config.Remove("passwordHistoryDays");
			config.Remove("passwordExpirationInDays");
			config.Remove("passwordExpirationReminderInDays");
			config.Remove("onlyForceChangeOnExpiration");
			config.Remove("encryptTransmittedPasswords");
			config.Remove("customPasswordRulesMessage");
			config.Remove("dataAccessProvider");
			config.Remove("passwordConfiguration");
			config.Remove("passwordChangesByUserPerDay");
			config.Remove("allowUsernameInPassword");
			config.Remove("honorPreviousPasswordInDays");

			// Runs last, on the trimmed collection. The base SqlMembershipProvider throws a
			// ProviderException for any attribute it does not recognize, so a new custom attribute
			// must be read above and removed before this call.
			base.Initialize(name, config);
		}

		public void ThrowIfBlacklisted(string password)
		{
			// Finds the first listed word that occurs anywhere in the password, ignoring case
			// under the invariant culture. With the list {"password", "qwerty"}, "MyPassword1"
			// matches "password" at index 2 and throws with that word. "Secret-99" matches
			// nothing, so FirstOrDefault returns null and the method returns. An empty entry would
			// match every password, since IndexOf of an empty string is 0.
			var blacklistedWord = this.PasswordBlackList
			                          .FirstOrDefault(
				                          item => 0 <= password.IndexOf(item, StringComparison.InvariantCultureIgnoreCase));

			if (blacklistedWord != null)
			{
				throw new BlacklistedPasswordException(blacklistedWord);
			}
		}
		/// <summary>
		/// Applies only when allowUsernameInPassword is false, as a case-insensitive ordinal
		/// substring test. User "bob" with password "Bob-77!" fails, while "B0b-77!" passes. The
		/// generic policy message is used, so callers cannot tell this failure apart from other
		/// policy failures.
		/// </summary>
		public void ThrowIfPwdContainsUserName(string userName, string pwd)
		{
			if (!_allowUsernameInPassword)
			{
				if (pwd.IndexOf(userName, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					throw new MembershipPasswordException(_membershipPasswordExceptionMessage);
				}
			}
		}

		/// <summary>
		/// Checks the daily limit, then decrypts and screens the new password, and then lets the
		/// base class verify the old password and store the new one. A true result clears the
		/// must-change flag and, for a forced change, writes the forcing reason to the history. A
		/// false result from the base class is returned as is, after only the first history cleanup
		/// has run.
		/// </summary>
		public override bool ChangePassword(string username, string oldPassword, string newPassword)
		{
			bool retVal;
			var reason = PasswordChangeReason.None;
			// Reads the user's pending change reason. The cast relies on GetUser returning a
			// SyrinexMembershipUser, which both GetUser overrides in this class build. A missing
			// user keeps the reason None.
			var user = (SyrinexMembershipUser) GetUser(username, false);
			if (user != null)
			{
				reason = user.PasswordInfo.PasswordChangeReason;
			}
			// Only voluntary changes count against the limit; a forced reason such as
			// ExpiredPassword bypasses it. Example: with a limit of 2 and two changes already
			// counted, reason None throws here before anything is written.
			if (reason == PasswordChangeReason.None && !MorePasswordChangesAreAllowed(username))
			{
				throw new PasswordChangesByUserPerDayLimitExhaustionException(PasswordChangesByUserPerDay);
			}
			// Decryption comes first because the blacklist and username checks need the plain
			// text. The old password is decrypted separately, in the base call.
			newPassword = GetDecryptedPassword(newPassword);
			ThrowIfBlacklisted(newPassword);
			ThrowIfPwdContainsUserName(username, newPassword);
			// History is trimmed once here, before the base class stores the change, and again
			// after a successful change, each time with the configured count and days.
			CleanPasswordHistoryTable(username);
			try
			{
				retVal = base.ChangePassword(username, GetDecryptedPassword(oldPassword), newPassword);
			}
			catch (MembershipPasswordException e)
			{
				// Any MembershipPasswordException from the base change is re-thrown with the
				// generic policy message, and the original is kept as the inner exception. Other
				// exceptions pass through unchanged.
				throw new MembershipPasswordException(_membershipPasswordExceptionMessage, e);
			}
			// False means the base class refused the change, for example because of a wrong old
			// password. The flags stay as they were, so a pending forced change remains pending.
			if (!retVal)
			{
				return retVal;
			}
			// After every successful change, the must-change flag is cleared and the stored reason
			// is reset to None.
			UpdateUserPasswordInfo(username, false, PasswordChangeReason.None);
			CleanPasswordHistoryTable(username);
			// Uses the reason captured before the change, because UpdateUserPasswordInfo has just
			// reset the stored reason to None.
			if (reason != PasswordChangeReason.None)
			{
				UpdateChangeReasonInPasswordHistory(username, reason);
			}
			return retVal;
		}

		/// <summary>
		/// Either returns true or throws PasswordChangesByUserPerDayLimitExhaustionException
		/// carrying the configured limit; it never returns false.
		/// </summary>
		public bool IsMorePasswordChangesAreAllowed(string username)
		{
			if (MorePasswordChangesAreAllowed(username))
			{
				return true;
			}
			throw new PasswordChangesByUserPerDayLimitExhaustionException(PasswordChangesByUserPerDay);
		}

		/// <summary>
		/// Differs from ChangePassword: there is no daily limit and no must-change lookup. Unless
		/// onlyForceChangeOnExpiration is on, the user is left with a forced change marked
		/// AdminForced. The current password is still required, and the base class checks it.
		/// </summary>
		public virtual bool ChangePasswordAdmin(string username, string oldPword, string newPword)
		{
			bool retVal = false;
			newPword = GetDecryptedPassword(newPword);
			ThrowIfBlacklisted(newPword);
			ThrowIfPwdContainsUserName(username, newPword);
			CleanPasswordHistoryTable(username);
			try
			{
				retVal = base.ChangePassword(username, GetDecryptedPassword(oldPword), newPword);
				// Runs only after a change, and only when a password history is kept at all.
				if (retVal && _passwrdHistoryCount != 0)
				{
					// This extra call shares the try with the base change, so a database failure
					// here throws after the password has already been changed. Only
					// MembershipPasswordException is rewrapped.
					using (SqlConnection connect = OpenConnection())
					{
						using (HostingEnvironment.Impersonate())
						{
							CheckSchemaVersion(connect);
							// Runs dbo.syrinex_RemoveMostRecentPasswordFromHistory for this user
							// and application. No result from it is read.
							SqlCommand cmd = new SqlCommand("dbo.syrinex_RemoveMostRecentPasswordFromHistory", connect)
							{
								CommandTimeout = CommandTimeout,
								CommandType = CommandType.StoredProcedure,
								Parameters =
									{	// Add the input parameters.
										CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName),
										CreateInputParam("@username", SqlDbType.NVarChar, username)
									}
							};
							cmd.ExecuteNonQuery();
						}
					}
				}
			}
			catch (MembershipPasswordException e)
			{
				throw new MembershipPasswordException(_membershipPasswordExceptionMessage, e);
			}
			if (!retVal)
			{
				return retVal;
			}
			// With the attribute set to false, the stored flag now demands another change with
			// reason AdminForced. With it true, the stored flags are left as they were.
			if (!_onlyForceChangeOnExpiration)
			{
				UpdateUserPasswordInfo(username, true, PasswordChangeReason.AdminForced);
			}
			// A second trim after the flags are written, matching the trim done before the change.
			CleanPasswordHistoryTable(username);
			return retVal;
		}

		//
		//	MembershipProvider.CreateUser
		//
		//status enum values: Success, InvalidEmail, DuplicateEmail, InvalidPassword, InvalidAnswer, InvalidQuestion,
		//DuplicateUserName, InvalidUserName, ProviderError, UserRejected;
		public override MembershipUser CreateUser(string username, string pwd, string email, string passwordQuestion,
		                                          string passwordAnswer, bool isApproved, object providerUserKey,
		                                          out MembershipCreateStatus status)
		{
			//	do not allow password to have user name contained within it
			//
			pwd = GetDecryptedPassword(pwd);
			// Both checks run on the decrypted password and on the username exactly as passed.
			// Trimming happens afterwards, so a name with stray spaces is matched with those
			// spaces in place.
			ThrowIfBlacklisted(pwd);
			ThrowIfPwdContainsUserName(username, pwd);
			username = username.Trim();
			// A null result means the base class refused the account. The out status says why, for
			// example DuplicateUserName, and nothing else is written.
			MembershipUser user = base.CreateUser(username, pwd, email, passwordQuestion,
			                                      passwordAnswer, isApproved, providerUserKey, out status);

			if (user == null)
			{
				return user;
			}
			// Trims history right after the first password is stored, using the same count and
			// days as the change paths.
			CleanPasswordHistoryTable(username);

			// Copies the base user into a SyrinexMembershipUser so the password status and reason
			// can be returned with it. The name comes from the base result, not from the argument.
			SyrinexMembershipUser syrinexUser = new SyrinexMembershipUser(user.ProviderName, user.UserName, user.ProviderUserKey, user.Email,
			                                                  user.PasswordQuestion, user.Comment, user.IsApproved, user.IsLockedOut,
			                                                  user.CreationDate, user.LastLoginDate, user.LastActivityDate,
			                                                  user.LastPasswordChangedDate, user.LastLockoutDate);
			//force password reset depending on the config entry only for forced expire
			if (!_onlyForceChangeOnExpiration)
			{
				// New accounts start with a forced change marked NewAccount. It is set both in the
				// database and on the returned object, so the two agree without a reload.
				this.UpdateUserPasswordInfo(username, true, PasswordChangeReason.NewAccount);
				syrinexUser.PasswordStatus = PasswordStatus.ForcePasswordChange;
				syrinexUser.PasswordInfo.PasswordChangeReason = PasswordChangeReason.NewAccount;
			}
			else
			{
				// Otherwise the flag is written explicitly as false with reason None.
				this.UpdateUserPasswordInfo(username, false, PasswordChangeReason.None);
				syrinexUser.PasswordStatus = PasswordStatus.None;
				syrinexUser.PasswordInfo.PasswordChangeReason = PasswordChangeReason.None;
			}

			// Counts expiry from the creation date. With expiry 0 this is 0; with 90 it is
			// typically 89, because TimeSpan.Days drops the part of a day already passed since
			// creation.
			syrinexUser.PasswordInfo.DaysToPasswordExpiration = this.CaclulateDaysTillPasswordExpires(user.CreationDate);
			return syrinexUser;
		}

		/// <summary>
		/// Convenience form of the container overload. It does the same lookup with the same
		/// not-found rule and hands the four values back as out parameters.
		/// </summary>
		public virtual void GetUserHashAndSalt(string username, out string legacyHash, out string currentHash, out string salt, out DateTime changed, bool throwIfNotFound = true)
		{
			var dataContainer = new PWordAndHashDataContainer();

			GetUserHashAndSalt(username, dataContainer, throwIfNotFound);
            
			legacyHash = dataContainer.LegacyHash;
			currentHash = dataContainer.CurrentHash;
			salt = dataContainer.Salt;
			changed = dataContainer.PWordChanged;
		}

		/// <summary>
		/// Reads the stored current and legacy hashes, the salt and the last change date of one
		/// user through dbo.syrinex_GetPasswordHashAndSalt. DBNull columns come back as empty
		/// strings, and a null change date comes back as DateTime.Now. With no row, throwIfNotFound
		/// chooses between a ProviderException and filling the container with empty strings and
		/// DateTime.MinValue, which is the shape MigrateUser expects.
		/// </summary>
		public virtual void GetUserHashAndSalt(string username, PWordAndHashDataContainer dataContainer, bool throwIfNotFound = true)
		{
			try
			{
				//allow use of machine key by code
				HostingEnvironment.Impersonate();

				using (SqlConnection connection = OpenConnection())
				{
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.syrinex_GetPasswordHashAndSalt", connection);
					command.CommandTimeout = CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName));
					command.Parameters.Add(CreateInputParam("@username", SqlDbType.NVarChar, username));

					using (var reader = command.ExecuteReader())
					{
						// Only the first row is used.
						if (reader.Read())
						{
							dataContainer.LegacyHash = reader["LegacyPassword"] == DBNull.Value
								                           ? String.Empty
								                           : reader["LegacyPassword"].ToString();

							dataContainer.CurrentHash = reader["Password"] == DBNull.Value
								                           ? String.Empty
								                           : reader["Password"].ToString();

							dataContainer.Salt = reader["PasswordSalt"] == DBNull.Value
								                     ? String.Empty
								                     : reader["PasswordSalt"].ToString();

							dataContainer.PWordChanged = (reader["LastPasswordChangedDate"] == DBNull.Value)
								                            ? DateTime.Now
								                            : (DateTime) reader["LastPasswordChangedDate"];
						}
						else
						{
							if (throwIfNotFound)
							{
								throw new ProviderException("Unable to locate record for user " + username);
							}
							dataContainer.LegacyHash = String.Empty;
							dataContainer.CurrentHash = String.Empty;
							dataContainer.Salt = String.Empty;
							dataContainer.PWordChanged = DateTime.MinValue;
						}
					}
				}
			}
			catch
			{
				// Re-throws unchanged, so callers see the original exception and stack trace; this
				// catch adds no handling.
				throw;
			}
		}

		public virtual void SetUserHashAndSalt(string username, string hash, string salt, DateTime changed)
		{
			try
			{
				//allow use of machine key by code
				HostingEnvironment.Impersonate();

				using (SqlConnection connection = OpenConnection())
				{
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.syrinex_SetPasswordHashAndSalt", connection)
						{
							CommandTimeout = CommandTimeout,
							CommandType = CommandType.StoredProcedure,
							Parameters =
								{
									CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName),
									CreateInputParam("@UserName", SqlDbType.NVarChar, username),
									CreateInputParam("@NewPassword", SqlDbType.NVarChar, hash),
									CreateInputParam("@PasswordSalt", SqlDbType.NVarChar, salt),
									CreateInputParam("@CurrentTimeUtc", SqlDbType.DateTime, changed),
									CreateInputParam("@PasswordFormat", SqlDbType.Int, 1)
								}
						};

					command.Parameters.Add("@ReturnVal", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
					command.ExecuteNonQuery();
				}
			}
			catch
			{
				throw;
			}
		}

		//
		// MembershipProvider.DeleteUser
		//

		public override bool DeleteUser(string username, bool deleteAllRelatedData)
		{
			// Parameter validation using SecUtil from teh aspnet membership provider
			SecUtility.CheckParameter(ref username, true, true, true, 256, "username");

			// True only when the procedure reports at least one table deleted from; a count of 0
			// gives false.
			bool retval;
			try
			{
				//allow use of machine key by code
				HostingEnvironment.Impersonate();

				SqlConnection connection = null;
				try
				{
					connection = OpenConnection();
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.aspnet_Users_DeleteUser", connection);
					command.CommandTimeout = CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName));
					command.Parameters.Add(CreateInputParam("@UserName", SqlDbType.NVarChar, username));

					if (deleteAllRelatedData)
					{
						// With related data, five flag bits are OR-ed together, giving 31.
						// Otherwise only the lowest bit, 1, is sent.
						command.Parameters.Add(CreateInputParam("@TablesToDeleteFrom", SqlDbType.Int, 1 | 2 | 4 | 8 | 16));
					}
					else
					{
						command.Parameters.Add(CreateInputParam("@TablesToDeleteFrom", SqlDbType.Int, 1));
					}

					SqlParameter p = new SqlParameter("@NumTablesDeletedFrom", SqlDbType.Int);
					p.Direction = ParameterDirection.Output;
					command.Parameters.Add(p);

					command.ExecuteNonQuery();

					// A null output value counts as -1, so the method returns false rather than
					// throwing.
					retval = ((p.Value != null ? (int) p.Value : -1) > 0);
				}
				finally
				{
					// Closed in finally, so the connection is released even when the procedure
					// throws.
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}

			return retval;
		}

		//
		// MembershipProvider.FindUsersByEmail
		//

		public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize,
		                                                          out int totalRecords)
		{
			// Parameter validation using SecUtil from teh aspnet membership provider
			SecUtility.CheckParameter(ref emailToMatch, false, false, false, 256, "emailToMatch");

			// The argument isn't exactly documented, but I assume it's supposed to be non-negative.
			if (pageIndex < 0)
			{
				throw new ArgumentException("PageIndex bad");
			}
			if (pageSize < 1)
			{
				throw new ArgumentException("PageSize bad");
			}
			// Make sure we don't get into arithmetic overflow situations with our paging logic. This value is semantically
			// meaningless anyway.
			if ((((long) pageIndex * pageSize) + (pageSize - 1)) > Int32.MaxValue)
			{
				// The sum is computed in long so the product itself cannot overflow. For example,
				// pageIndex 100000 with pageSize 30000 gives 3,000,000,000 + 29,999, which is
				// above Int32.MaxValue (2,147,483,647) and is rejected. Page 0 with any positive
				// size passes.
				throw new ArgumentException("PageIndex PageSize bad");
			}

			MembershipUserCollection users;
			try
			{
				SqlConnection connection = null;
				// Set to 0 first so the out parameter has a value even if the procedure fails
				// before reporting a total.
				totalRecords = 0;
				SqlParameter returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);
				returnValue.Direction = ParameterDirection.ReturnValue;

				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_FindUsersByEmail", connection);
					MembershipUserCollection users2 = new MembershipUserCollection();
					SqlDataReader reader = null;
					command.CommandTimeout = CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName));
					command.Parameters.Add(CreateInputParam("@EmailToMatch", SqlDbType.NVarChar, emailToMatch));
					command.Parameters.Add(CreateInputParam("@PageIndex", SqlDbType.Int, pageIndex));
					command.Parameters.Add(CreateInputParam("@PageSize", SqlDbType.Int, pageSize));
					command.Parameters.Add(returnValue);

					try
					{
						// SequentialAccess streams each row, so columns must be read in increasing
						// ordinal order, as the fixed 0 to 13 sequence below does. Reordering
						// these reads would throw.
						reader = command
							         .ExecuteReader(CommandBehavior.SequentialAccess);

						while (reader.Read())
						{
							string username = GetNullableString(reader, 0);
							string email = GetNullableString(reader, 1);
							string passwordQuestion = GetNullableString(reader, 2);
							string comment = GetNullableString(reader, 3);
							bool isApproved = reader.GetBoolean(4);
							// Stored times are treated as UTC: ToLocalTime treats an
							// unspecified-kind DateTime as UTC. UpdateUser converts back with
							// ToUniversalTime before writing.
							DateTime creationDate = reader.GetDateTime(5).ToLocalTime();
							DateTime lastLoginDate = reader.GetDateTime(6).ToLocalTime();
							DateTime lastActivityDate = reader.GetDateTime(7).ToLocalTime();
							DateTime lastPasswordChangedDate = reader.GetDateTime(8).ToLocalTime();
							Guid providerUserKey = reader.GetGuid(9);
							bool isLockedOut = reader.GetBoolean(10);
							DateTime lastLockedOutDate = reader.GetDateTime(11).ToLocalTime();
							bool mustChangePassword = reader.GetBoolean(12);
							// Column 13 holds the stored reason as an int, which is cast straight
							// to PasswordChangeReason. An int with no matching member still casts
							// without error.
							var changePasswrdReason = (PasswordChangeReason)reader.GetInt32(13);

							// BuildSyrinexMembershipUser turns the must-change flag and the last
							// change date into a password status, so each listed user carries the
							// same status that GetUser would give.
							users2.Add(BuildSyrinexMembershipUser(Name, username, providerUserKey, email, passwordQuestion, comment, isApproved, isLockedOut,
							                                  creationDate, lastLoginDate, lastActivityDate, lastPasswordChangedDate,
							                                  lastLockedOutDate, changePasswrdReason, mustChangePassword));
						}

						users = users2;
					}
					finally
					{
						if (reader != null)
						{
							reader.Close();
						}

						// A procedure's return value is only filled in once its reader is closed,
						// which is why it is read here after reader.Close(). It supplies
						// totalRecords across all pages, not just this page.
						if ((returnValue.Value != null) && (returnValue.Value is Int32))
						{
							totalRecords = (int) returnValue.Value;
						}
					}
				}
				finally
				{
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}

			return users;
		}

		//
		// MembershipProvider.FindUsersByName
		//

		public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize,
		                                                         out int totalRecords)
		{
			// Parameter validation using SecUtil from teh aspnet membership provider
			SecUtility.CheckParameter(ref usernameToMatch, true, true, false, 256, "usernameToMatch");

			// Same page checks and row layout as FindUsersByEmail; only the procedure and the
			// match parameter differ.
			if (pageIndex < 0)
			{
				throw new ArgumentException("PageIndex bad");
			}
			if (pageSize < 1)
			{
				throw new ArgumentException("PageSize bad");
			}
			// Make sure we don't get into arithmetic overflow situations with our paging logic. This value is semantically
			// meaningless anyway.
			if ((((long) pageIndex * pageSize) + (pageSize - 1)) > Int32.MaxValue)
			{
				throw new ArgumentException("PageIndex PageSize bad");
			}

			MembershipUserCollection users;
			try
			{
				SqlConnection connection = null;
				totalRecords = 0;
				SqlParameter returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);
				returnValue.Direction = ParameterDirection.ReturnValue;

				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_FindUsersByName", connection);
					MembershipUserCollection users2 = new MembershipUserCollection();
					SqlDataReader reader = null;
					command.CommandTimeout = CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName));
					// The pattern is passed as given; this method does no wildcard handling of its
					// own.
					command.Parameters.Add(CreateInputParam("@UserNameToMatch", SqlDbType.NVarChar, usernameToMatch));
					command.Parameters.Add(CreateInputParam("@PageIndex", SqlDbType.Int, pageIndex));
					command.Parameters.Add(CreateInputParam("@PageSize", SqlDbType.Int, pageSize));
					command.Parameters.Add(returnValue);

					try
					{
						reader = command
							         .ExecuteReader(CommandBehavior.SequentialAccess);

						while (reader.Read())
						{
							string username = GetNullableString(reader, 0);
							string email = GetNullableString(reader, 1);
							string passwordQuestion = GetNullableString(reader, 2);
							string comment = GetNullableString(reader, 3);
							bool isApproved = reader.GetBoolean(4);
							DateTime creationDate = reader.GetDateTime(5).ToLocalTime();
							DateTime lastLoginDate = reader.GetDateTime(6).ToLocalTime();
							DateTime lastActivityDate = reader.GetDateTime(7).ToLocalTime();
							DateTime lastPasswordChangedDate = reader.GetDateTime(8).ToLocalTime();
							Guid providerUserKey = reader.GetGuid(9);
							bool isLockedOut = reader.GetBoolean(10);
							DateTime lastLockedOutDate = reader.GetDateTime(11).ToLocalTime();
							bool mustChangePassword = reader.GetBoolean(12);
							var changePasswrdReason = (PasswordChangeReason)reader.GetInt32(13);

							users2.Add(BuildSyrinexMembershipUser(Name, username, providerUserKey, email, passwordQuestion, comment, isApproved, isLockedOut,
							                                  creationDate, lastLoginDate, lastActivityDate, lastPasswordChangedDate,
							                                  lastLockedOutDate, changePasswrdReason, mustChangePassword));
						}
						users = users2;
					}
					finally
					{
						if (reader != null)
						{
							reader.Close();
						}

						if ((returnValue.Value != null) && (returnValue.Value is Int32))
						{
							totalRecords = (int) returnValue.Value;
						}
					}
				}
				finally
				{
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}

			return users;
		}

		//
		// SyrinexMembershipProvider.GetUsersByProfile
		//

		public MembershipUserCollection GetUsersByProfile(int pageIndex, int pageSize, string propertyName,
		                                                  string propertyValue, out int totalRecords)
		{
			// Don't specify default values for pageIndex and pageSize in MembershipProvider
			// so we can't use Parameter validation from SecUtil

			// The argument isn't exactly documented, but I assume it's supposed to be non-negative.
			if (pageIndex < 0)
			{
				throw new ArgumentException("PageIndex bad");
			}

			if (pageSize < 1)
			{
				throw new ArgumentException("PageSize bad");
			}

			// Make sure we don't get into arithmetic overflow situations with our paging logic. This value is semantically
			// meaningless anyway.
			if ((((long) pageIndex * pageSize) + (pageSize - 1)) > Int32.MaxValue)
			{
				throw new ArgumentException("PageIndex PageSize bad");
			}

			// A property name is required. The value may be null, in which case CreateInputParam
			// sends it as DBNull.
			if (String.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentException("Profile PropertyName bad");
			}

			// Created before the query, so a procedure that returns no rows yields an empty
			// collection with totalRecords left at 0.
			MembershipUserCollection users = new MembershipUserCollection();
			totalRecords = 0;

			try
			{
				SqlConnection connection = null;
				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);
					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_GetUsersByProfile", connection);
					SqlDataReader reader = null;
					SqlParameter returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);

					command.CommandTimeout = CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName));
					command.Parameters.Add(CreateInputParam("@PageIndex", SqlDbType.Int, pageIndex));
					command.Parameters.Add(CreateInputParam("@PageSize", SqlDbType.Int, pageSize));
					command.Parameters.Add(CreateInputParam("@PropertyName", SqlDbType.NVarChar, propertyName));
					command.Parameters.Add(CreateInputParam("@PropertyValue", SqlDbType.NVarChar, propertyValue));
					returnValue.Direction = ParameterDirection.ReturnValue;
					command.Parameters.Add(returnValue);

					try
					{
						reader = command
							         .ExecuteReader(CommandBehavior.SequentialAccess); //Runs a row sequentially instead of randomly.

						while (reader.Read())
						{
							string username = GetNullableString(reader, 0);
							string email = GetNullableString(reader, 1);
							string passwordQuestion = GetNullableString(reader, 2);
							string comment = GetNullableString(reader, 3);
							bool isApproved = reader.GetBoolean(4);
							DateTime creationDate = reader.GetDateTime(5).ToLocalTime();
							DateTime lastLoginDate = reader.GetDateTime(6).ToLocalTime();
							DateTime lastActivityDate = reader.GetDateTime(7).ToLocalTime();
							DateTime lastPasswordChangedDate = reader.GetDateTime(8).ToLocalTime();
							Guid providerUserKey = reader.GetGuid(9);
							bool isLockedOut = reader.GetBoolean(10);
							DateTime lastLockedOutDate = reader.GetDateTime(11).ToLocalTime();
							bool mustChangePassword = reader.GetBoolean(12);
							var changePasswrdReason = (PasswordChangeReason)reader.GetInt32(13);

							users.Add(BuildSyrinexMembershipUser(Name, username, providerUserKey, email, passwordQuestion, comment, isApproved, isLockedOut,
							                                 creationDate, lastLoginDate, lastActivityDate, lastPasswordChangedDate,
							                                 lastLockedOutDate, changePasswrdReason, mustChangePassword));
						}
					}
					finally
					{
						if (reader != null)
						{
							reader.Close();
						}

						if ((returnValue.Value != null) && (returnValue.Value is Int32))
						{
							totalRecords = (int) returnValue.Value;
						}
					}

					// Returned from inside the try, after the reader's finally has set
					// totalRecords and before the outer finally closes the connection.
					return users;
				}
				finally
				{
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}
		}

		//
		// MembershipProvider.GetAllUsers
		//

		public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
		{
			// Don't specify default values for pageIndex and pageSize in MembershipProvider
			// so we can't use Parameter validation from SecUtil

			// The argument isn't exactly documented, but I assume it's supposed to be non-negative.
			if (pageIndex < 0)
			{
				throw new ArgumentException("PageIndex bad");
			}

			if (pageSize < 1)
			{
				throw new ArgumentException("PageSize bad");
			}

			// Make sure we don't get into arithmetic overflow situations with our paging logic. This value is semantically
			// meaningless anyway.
			if ((((long) pageIndex * pageSize) + (pageSize - 1)) > Int32.MaxValue)
			{
				throw new ArgumentException("PageIndex PageSize bad");
			}

			// Sends only ApplicationName, PageIndex and PageSize, so no filter narrows the result.
			// totalRecords comes from the procedure's return value.
			MembershipUserCollection users = new MembershipUserCollection();
			totalRecords = 0;

			try
			{
				SqlConnection connection = null;

				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);
					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_GetAllUsers", connection);
					SqlDataReader reader = null;
					SqlParameter returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);

					command.CommandTimeout = CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName));
					command.Parameters.Add(CreateInputParam("@PageIndex", SqlDbType.Int, pageIndex));
					command.Parameters.Add(CreateInputParam("@PageSize", SqlDbType.Int, pageSize));
					returnValue.Direction = ParameterDirection.ReturnValue;
					command.Parameters.Add(returnValue);

					try
					{
						reader = command
							         .ExecuteReader(CommandBehavior.SequentialAccess); //Runs a row sequentially instead of randomly.

						while (reader.Read())
						{
							string username = GetNullableString(reader, 0);
							string email = GetNullableString(reader, 1);
							string passwordQuestion = GetNullableString(reader, 2);
							string comment = GetNullableString(reader, 3);
							bool isApproved = reader.GetBoolean(4);
							DateTime creationDate = reader.GetDateTime(5).ToLocalTime();
							DateTime lastLoginDate = reader.GetDateTime(6).ToLocalTime();
							DateTime lastActivityDate = reader.GetDateTime(7).ToLocalTime();
							DateTime lastPasswordChangedDate = reader.GetDateTime(8).ToLocalTime();
							Guid providerUserKey = reader.GetGuid(9);
							bool isLockedOut = reader.GetBoolean(10);
							DateTime lastLockedOutDate = reader.GetDateTime(11).ToLocalTime();
							bool mustChangePassword = reader.GetBoolean(12);
							var changePasswrdReason = (PasswordChangeReason)reader.GetInt32(13);

							users.Add(BuildSyrinexMembershipUser(Name, username, providerUserKey, email, passwordQuestion, comment, isApproved, isLockedOut,
							                                 creationDate, lastLoginDate, lastActivityDate, lastPasswordChangedDate,
							                                 lastLockedOutDate, changePasswrdReason, mustChangePassword));
						}
					}
					finally
					{
						if (reader != null)
						{
							reader.Close();
						}

						if ((returnValue.Value != null) && (returnValue.Value is Int32))
						{
							totalRecords = (int) returnValue.Value;
						}
					}

					return users;
				}
				finally
				{
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}
		}

		//
		// MembershipProvider.GetUser(Guid, bool)
		//

		public override MembershipUser GetUser(Object providerUserKey, bool userIsOnline)
		{
			// The key must be a boxed Guid. Null and any other type, such as a Guid in string
			// form, are rejected before a connection opens.
			if (providerUserKey == null)
			{
				throw new ArgumentNullException("providerUserKey");
			}

			if (!(providerUserKey is Guid))
			{
				throw new ArgumentException("Membership InvalidProviderUserKey");
			}

			SqlDataReader reader = null;
			try
			{
				SqlConnection connection = null;
				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_GetUserByUserId", connection)
						         {
							         CommandTimeout = CommandTimeout,
							         CommandType = CommandType.StoredProcedure,
							         Parameters =
								         {
									         CreateInputParam("@UserId", SqlDbType.UniqueIdentifier, providerUserKey),
									         CreateInputParam("@UpdateLastActivity", SqlDbType.Bit, userIsOnline),
									         CreateInputParam("@CurrentTimeUtc", SqlDbType.DateTime, DateTime.UtcNow)
								         }
						         };

					SqlParameter returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);
					returnValue.Direction = ParameterDirection.ReturnValue;
					command.Parameters.Add(returnValue);

					// Uses default, non-sequential access, so the columns below could be read in
					// any order.
					reader = command.ExecuteReader();

					if (reader.Read())
					{
						// The layout differs from the list queries: ordinals run 0 to 12, email
						// comes first, and column 8 holds the user name because the key is already
						// known.
						string email = GetNullableString(reader, 0);
						string passwordQuestion = GetNullableString(reader, 1);
						string comment = GetNullableString(reader, 2);
						bool isApproved = reader.GetBoolean(3);
						DateTime creationDate = reader.GetDateTime(4).ToLocalTime();
						DateTime lastLoginDate = reader.GetDateTime(5).ToLocalTime();
						DateTime lastActivityDate = reader.GetDateTime(6).ToLocalTime();
						DateTime lastPasswordChangedDate = reader.GetDateTime(7).ToLocalTime();
						string username = GetNullableString(reader, 8);
						bool isLockedOut = reader.GetBoolean(9);
						DateTime lastLockedOutDate = reader.GetDateTime(10).ToLocalTime();
						bool mustChangePassword = reader.GetBoolean(11);
						var changePasswrdReason = (PasswordChangeReason)reader.GetInt32(12);

						// The caller's key object is passed on unchanged as ProviderUserKey.
						return BuildSyrinexMembershipUser(Name, username, providerUserKey, email, passwordQuestion, comment, isApproved, isLockedOut,
						                              creationDate, lastLoginDate, lastActivityDate, lastPasswordChangedDate,
						                              lastLockedOutDate, changePasswrdReason, mustChangePassword);
					}
				}
				finally
				{
					// The reader and the connection are both closed here, including after the
					// early return above.
					if (reader != null)
					{
						reader.Close();
						reader = null;
					}
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}

			// Reached only when the procedure returns no row.
			return (MembershipUser) null;
		}

		//
		// MembershipProvider.GetUser(String, Boolean)
		//

		public override MembershipUser GetUser(String username, bool userIsOnline)
		{
			// Parameter validation using SecUtil from teh aspnet membership provider
			SecUtility.CheckParameter(ref username, true, false, true, 256, "username");

			SqlDataReader reader = null;
			try
			{
				SqlConnection connection = null;
				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_GetUserByName", connection)
					                     {
						                     CommandTimeout = CommandTimeout,
						                     CommandType = CommandType.StoredProcedure,
						                     Parameters =
							                     {
								                     CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName),
								                     CreateInputParam("@UserName", SqlDbType.NVarChar, username),
								                     CreateInputParam("@UpdateLastActivity", SqlDbType.Bit, userIsOnline),
								                     CreateInputParam("@CurrentTimeUtc", SqlDbType.DateTime, DateTime.UtcNow)
							                     }
					                     };

					SqlParameter returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);
					returnValue.Direction = ParameterDirection.ReturnValue;
					command.Parameters.Add(returnValue);

					reader = command.ExecuteReader();

					if (reader.Read())
					{
						string email = GetNullableString(reader, 0);
						string passwordQuestion = GetNullableString(reader, 1);
						string comment = GetNullableString(reader, 2);
						bool isApproved = reader.GetBoolean(3);
						DateTime creationDate = reader.GetDateTime(4).ToLocalTime();
						DateTime lastLoginDate = reader.GetDateTime(5).ToLocalTime();
						DateTime lastActivityDate = reader.GetDateTime(6).ToLocalTime();
						DateTime lastPasswordChangedDate = reader.GetDateTime(7).ToLocalTime();
						// Column 8 is the user id here, whereas the key lookup reads the user name
						// from that position.
						Guid userId = reader.GetGuid(8);
						bool isLockedOut = reader.GetBoolean(9);
						DateTime lastLockedOutDate = reader.GetDateTime(10).ToLocalTime();
						bool mustChangePassword = reader.GetBoolean(11);
						var changePasswrdReason = (PasswordChangeReason)reader.GetInt32(12);

						// Opens a second connection while this one still holds an open reader,
						// because GetSSOLastLoginDate manages its own connection.
						DateTime ssoLastLoginDate = GetSSOLastLoginDate(username);
						// Keeps the later of the two sign-in times: a membership login at 10:00
						// and a single sign-on login at 12:00 give 12:00. DateTime.MinValue from
						// GetSSOLastLoginDate leaves the membership date in place.
						lastLoginDate = ssoLastLoginDate > lastLoginDate ? ssoLastLoginDate : lastLoginDate;

						// The user name here is the validated argument, not a value read from the
						// row.
						return BuildSyrinexMembershipUser(Name, username, userId, email, passwordQuestion, comment, isApproved, isLockedOut,
						                              creationDate, lastLoginDate, lastActivityDate, lastPasswordChangedDate,
						                              lastLockedOutDate, changePasswrdReason, mustChangePassword);
					}
				}
				finally
				{
					if (reader != null)
					{
						reader.Close();
						reader = null;
					}
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}

			return (MembershipUser) null;
		}

		/// <summary>
		/// Returns the SSOLastLoginDate from the rows the procedure returns, or DateTime.MinValue
		/// when none has a value. Only the user name is sent, without ApplicationName, and no
		/// schema check runs on this connection.
		/// </summary>
		private DateTime GetSSOLastLoginDate(string username)
		{
			using (SqlConnection connection = OpenConnection())
			{
				DateTime date = DateTime.MinValue;
				var reader = new SqlCommand(
					"dbo.GetSSOLastLoginDate", connection)
					             {
						             CommandTimeout = CommandTimeout,
						             CommandType = CommandType.StoredProcedure,
						             Parameters = {CreateInputParam("@UserName", SqlDbType.NVarChar, username)}
					             }.ExecuteReader();

				// With several rows, each non-null value overwrites the previous one, so the last
				// row read wins.
				while (reader.Read())
				{
					if (reader["SSOLastLoginDate"] != DBNull.Value)
						date = (DateTime) reader["SSOLastLoginDate"];
				}

				return date;
			}
		}

		//
		// MembershipProvider.UpdateUser
		//

		public override void UpdateUser(MembershipUser user)
		{
			if (user == null)
			{
				throw new ArgumentNullException("user");
			}

			// CheckParameter takes the value by ref. Of the two values checked, only the email is
			// written back to the user object.
			String username = user.UserName;
			// Parameter validation using SecUtil from teh aspnet membership provider
			SecUtility.CheckParameter(ref username, true, true, true, 256, "UserName");

			String email = user.Email;
			// Parameter validation using SecUtil from teh aspnet membership provider
			SecUtility.CheckParameter(ref email, RequiresUniqueEmail, RequiresUniqueEmail, false, 256, "Email");

			// Whatever CheckParameter left in the email is what reaches the database and stays on
			// the caller's object.
			user.Email = email;

			var syrinexUser = user as SyrinexMembershipUser;
			// Only a SyrinexMembershipUser can ask for a forced change; for a plain
			// MembershipUser, forcePasswordChange is false.
			bool forcePasswordChange = syrinexUser != null && syrinexUser.PasswordStatus == PasswordStatus.ForcePasswordChange;
			// A forced change needs a real reason. ForcePasswordChange with AdminForced is
			// accepted; with None, the method throws before any database call.
			if (forcePasswordChange && syrinexUser.PasswordInfo.PasswordChangeReason == PasswordChangeReason.None)
			{
				throw new ArgumentException("The password change reason cannot be 'None' if the password is being forcibly reset.",
				                            "PasswordChangeReason");
			}
			try
			{
				SqlConnection connection = null;
				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_UpdateUser", connection);
					command.CommandTimeout = CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName));
					command.Parameters.Add(CreateInputParam("@UserName", SqlDbType.NVarChar, user.UserName));
					command.Parameters.Add(CreateInputParam("@Email", SqlDbType.NVarChar, user.Email));
					command.Parameters.Add(CreateInputParam("@Comment", SqlDbType.NText, user.Comment));
					command.Parameters.Add(CreateInputParam("@IsApproved", SqlDbType.Bit, user.IsApproved ? 1 : 0));
					// Local times are converted back to UTC, mirroring the ToLocalTime applied
					// when users are read.
					command.Parameters.Add(CreateInputParam("@LastLoginDate", SqlDbType.DateTime, user.LastLoginDate.ToUniversalTime()));
					command.Parameters.Add(CreateInputParam("@LastActivityDate", SqlDbType.DateTime, user.LastActivityDate.ToUniversalTime()));
					// The base RequiresUniqueEmail setting is sent as 1 or 0.
					command.Parameters.Add(CreateInputParam("@UniqueEmail", SqlDbType.Int, RequiresUniqueEmail ? 1 : 0));
					command.Parameters.Add(CreateInputParam("@CurrentTimeUtc", SqlDbType.DateTime, DateTime.UtcNow));

					// The force-change parameters are sent only for SyrinexMembershipUser. A
					// plain MembershipUser leaves the stored procedure's own defaults in place.
					if (syrinexUser != null)
					{
						//for user provider admin to force password reset
						command.Parameters.Add(
							CreateInputParam(
								"@MustChangePassword", 
								SqlDbType.Bit,
								syrinexUser.PasswordStatus == PasswordStatus.ForcePasswordChange));

						command.Parameters.Add(
							CreateInputParam(
								"@MustChangePasswordReason", 
								SqlDbType.Int,
								(int)syrinexUser.PasswordInfo.PasswordChangeReason));
					}

					SqlParameter returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);
					returnValue.Direction = ParameterDirection.ReturnValue;
					command.Parameters.Add(returnValue);

					command.ExecuteNonQuery();

					// A missing return value becomes -1, which falls into the default case of
					// GetExceptionText and throws "Provider Error". Status 7, for example, gives
					// "Membership InvalidEmail".
					int status = ((returnValue.Value != null) ? (int) returnValue.Value : -1);

					if (status != 0)
					{
						throw new ProviderException(GetExceptionText(status));
					}
				}
				finally
				{
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}
		}

		//
		// MembershipProvider.ValidateUser
		//
		public override bool ValidateUser(string username, string password)
		{
			// Calculations should be done with decrypted passwords
			var decryptedPassword = GetDecryptedPassword(password);

			// The migration section is read on each call. Migration runs before base validation,
			// so a user still on the legacy hash is re-hashed first, and the base check in the
			// same call already sees the new value.
			if (PasswordMigrationSection.FromAppConfig().EnableMigration)
			{
				MigrateUser(username, decryptedPassword);
			}

			var validatedUser = base.ValidateUser(username, decryptedPassword);
			// The fallback applies only when the base check failed and the previous-password
			// window is set.
			if (!validatedUser && _honorPreviousPasswordInDays > 0)
			{
				MembershipUser user = null;
				try
				{
					// An ArgumentException from GetUser, such as one from its parameter check, is
					// swallowed, leaving user null and the result false.
					user = GetUser(username, false);
				}
				catch (ArgumentException)
				{
				}
				// Unapproved and locked-out users never get the fallback, so an old password
				// cannot open such an account.
				if (user != null && user.IsApproved && !user.IsLockedOut)
				{
					validatedUser = ValidatePreviousPassword(username, decryptedPassword);
				}
			}

			return validatedUser;
		}

		/// <summary>
		/// Upgrades one user from the legacy hash. This happens only when no current hash is stored
		/// and the password, hashed with the legacy algorithm and the stored salt, equals the
		/// legacy hash. The password is then hashed again with Membership.HashAlgorithmType and the
		/// same salt and stored.
		/// </summary>
		protected void MigrateUser(string username, string password)
		{
			// These start values match the not-found defaults, so the container is complete even
			// before the lookup.
			var dataContainer = new PWordAndHashDataContainer
				                    {
					                    CurrentHash = String.Empty,
					                    LegacyHash = String.Empty,
					                    Salt = String.Empty,
					                    PWordChanged = DateTime.MinValue
				                    };

			// With throwIfNotFound false, an unknown user gets empty strings. The computed legacy
			// hash is a non-empty Base64 string and cannot equal the empty LegacyHash, so nothing
			// is written, and rejecting the user is left to base validation.
			GetUserHashAndSalt(username, dataContainer, false);

			if (String.IsNullOrEmpty(dataContainer.CurrentHash) &&
			    String.Equals(
				    ComputeHashWithSalt(password, dataContainer.Salt, PasswordMigrationSection.FromAppConfig().LegacyHashAlgorithmType),
				    dataContainer.LegacyHash))
			{
				string hash = ComputeHashWithSalt(password, dataContainer.Salt, System.Web.Security.Membership.HashAlgorithmType);
				// Records DateTime.Now as the change time and keeps the existing salt.
				SetUserHashAndSalt(username, hash, dataContainer.Salt, DateTime.Now);
			}
		}

		/// <summary>
		/// Hashes the salt bytes followed by the UTF-16 bytes of the password and returns the
		/// digest in Base64. The salt must be Base64 text; an empty string gives zero salt bytes.
		/// Example: a 16-byte salt and the password "abc" (6 bytes in UTF-16) make a 22-byte
		/// buffer, with the salt at offsets 0 to 15 and the password at 16 to 21.
		/// </summary>
		protected string ComputeHashWithSalt(string password, string salt, string hashAlgorithmType)
		{
			// The algorithm is chosen by name through HashAlgorithm.Create, so the legacy and
			// current settings only need names that Create recognizes.
			using (HashAlgorithm hashAlgo = HashAlgorithm.Create(hashAlgorithmType))
			{
				byte[] saltBytes = Convert.FromBase64String(salt);
				byte[] passwordBytes = Encoding.Unicode.GetBytes(password);

				byte[] jointPasswordBytes = new byte[passwordBytes.Length + saltBytes.Length];

				Buffer.BlockCopy(saltBytes, 0, jointPasswordBytes, 0, saltBytes.Length);
				Buffer.BlockCopy(passwordBytes, 0, jointPasswordBytes, saltBytes.Length, passwordBytes.Length);

				return Convert.ToBase64String(hashAlgo.ComputeHash(jointPasswordBytes));
			}
		}

		/// <summary>
		/// Compares the password with the previous hash that the procedure returns for the
		/// configured day window. On a match, it resets the user's failed-attempt count. It returns
		/// false when there is no row or when either the hash or the salt is empty.
		/// </summary>
		protected bool ValidatePreviousPassword(string username, string password)
		{
			var currentHash = string.Empty;
			var sslt = string.Empty;
			var validatedUser = false;

			try
			{
				//allow use of machine key by code
				HostingEnvironment.Impersonate();

				using (SqlConnection connection = this.OpenConnection())
				{
					this.CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.syrinex_GetPreviousPasswordHashAndSalt", connection);
					command.CommandTimeout = this.CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(this.CreateInputParam("@username", SqlDbType.NVarChar, username));
					// The day window goes to the procedure, which decides which stored password
					// falls inside it.
					command.Parameters.Add(this.CreateInputParam("@honorpreviouspasswordindays", SqlDbType.Int, this._honorPreviousPasswordInDays));

					using (var reader = command.ExecuteReader())
					{
						// Only the first row is used.
						if (reader.Read())
						{
							currentHash = (reader["Password"] == DBNull.Value)
								              ? string.Empty
								              : reader["Password"].ToString();

							sslt = (reader["PasswordSalt"] == DBNull.Value)
								       ? string.Empty
								       : reader["PasswordSalt"].ToString();
						}
						else
						{
							currentHash = string.Empty;
							sslt = string.Empty;
						}
					}
				}
			}
			catch
			{
				throw;
			}

			if (!string.IsNullOrEmpty(currentHash) && !string.IsNullOrEmpty(sslt))
			{
				// Uses the current algorithm, so the previous password must be stored in the
				// current hash format, not the legacy one.
				validatedUser = (ComputeHashWithSalt(password, sslt, System.Web.Security.Membership.HashAlgorithmType) == currentHash);
				
				// Only a match resets the count. A mismatch leaves the failure as the base
				// ValidateUser call already recorded it.
				if (validatedUser)
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					using (SqlConnection connection = this.OpenConnection())
					{
						this.CheckSchemaVersion(connection);

						SqlCommand command = new SqlCommand("dbo.syrinex_ResetFailedPasswordAttemptCount", connection)
						{
							CommandTimeout = CommandTimeout,
							CommandType = CommandType.StoredProcedure,
							Parameters =
								{
									this.CreateInputParam("@ApplicationName", SqlDbType.NVarChar, this.ApplicationName),
									this.CreateInputParam("@username", SqlDbType.NVarChar, username)
								}
						};
						command.ExecuteNonQuery();
					}
				}
			}

			return validatedUser;
		}

		/// <summary>
		/// The base class returns the stored password as plain text. It is encrypted for the caller
		/// only when encryptTransmittedPasswords is on, the reverse of how incoming passwords are
		/// decrypted.
		/// </summary>
		public override string GetPassword(string username, string passwordAnswer)
		{
			var decodedPassword = base.GetPassword(username, passwordAnswer);
			return GetEncryptedPassword(decodedPassword);
		}
		
		/// <summary>
		/// Applies the same treatment to the new password produced by the base reset.
		/// </summary>
		public override string ResetPassword(string username, string passwordAnswer)
		{
			var resetPassword = base.ResetPassword(username, passwordAnswer);
			return GetEncryptedPassword(resetPassword);
		}

		/// <summary>
		/// Locks an account through dbo.aspnet_Membership_LockUser. Status 0 returns true, status 1
		/// throws a user-not-found ProviderException, and any other status returns false.
		/// </summary>
		public bool LockUser(string username)
		{
			bool retval = false;
			try
			{
				SqlConnection connection = null;
				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_LockUser", connection);
					command.CommandTimeout = CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName));
					command.Parameters.Add(CreateInputParam("@UserName", SqlDbType.NVarChar, username));
					command.Parameters.Add(CreateInputParam("@CurrentTimeUtc", SqlDbType.DateTime, DateTime.UtcNow));

					SqlParameter returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);
					returnValue.Direction = ParameterDirection.ReturnValue;
					command.Parameters.Add(returnValue);

					command.ExecuteNonQuery();

					// A missing return value counts as -1 and so yields false.
					int status = ((returnValue.Value != null) ? (int) returnValue.Value : -1);

					if (status == 0)
					{
						retval = true;
					}
					else if (status == 1)
					{
						throw new ProviderException("Membership User Not Found.");
					}
				}
				finally
				{
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}

			return retval;
		}

		//
		//	Extended results for paging
		public MembershipUserCollection FindUsersByMultiProfiles(
			int pageIndex, int pageSize, string username,
			string profilePropertyName, string profilePropertyValue,
			string profilePropertyName2, string profilePropertyValue2,
			string[] excludeRoles,
			string sortColumn, string sortOrder, out int totalRecords)
		{
			// Don't specify default values for pageIndex and pageSize in MembershipProvider
			// so we can't use Parameter validation from SecUtil

			// The argument isn't exactly documented, but I assume it's supposed to be non-negative.
			if (pageIndex < 0)
			{
				throw new ArgumentException("PageIndex bad");
			}

			if (pageSize < 1)
			{
				throw new ArgumentException("PageSize bad");
			}

			// Make sure we don't get into arithmetic overflow situations with our paging logic. This value is semantically
			// meaningless anyway.
			if ((((long) pageIndex * pageSize) + (pageSize - 1)) > Int32.MaxValue)
			{
				throw new ArgumentException("PageIndex PageSize bad");
			}

			MembershipUserCollection users = new MembershipUserCollection();
			totalRecords = 0;

			try
			{
				SqlConnection connection = null;
				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_FindUsersByMultiProfiles", connection);

					command.CommandTimeout = CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName)); //Required
					command.Parameters.Add(CreateInputParam("@PageIndex", SqlDbType.Int, pageIndex));
					command.Parameters.Add(CreateInputParam("@PageSize", SqlDbType.Int, pageSize));

					// Each optional filter is added only when non-empty, so an omitted filter
					// takes the procedure's own default rather than being sent as DBNull.
					if (!String.IsNullOrEmpty(username))
					{
						command.Parameters.Add(CreateInputParam("@Username", SqlDbType.NVarChar, username));
					}
					if (!String.IsNullOrEmpty(profilePropertyName))
					{
						command.Parameters.Add(CreateInputParam("@ProfilePropertyName", SqlDbType.NVarChar, profilePropertyName));
					}
					if (!String.IsNullOrEmpty(profilePropertyValue))
					{
						command.Parameters.Add(CreateInputParam("@ProfilePropertyValue", SqlDbType.NVarChar, profilePropertyValue));
					}
					if (!String.IsNullOrEmpty(profilePropertyName2))
					{
						command.Parameters.Add(CreateInputParam("@ProfilePropertyName2", SqlDbType.NVarChar, profilePropertyName2));
					}
					if (!String.IsNullOrEmpty(profilePropertyValue2))
					{
						command.Parameters.Add(CreateInputParam("@ProfilePropertyValue2", SqlDbType.NVarChar, profilePropertyValue2));
					}
					// excludeRoles must not be null; an empty array is fine. The roles are joined
					// as a quoted, comma-separated list, so {"Admin", "Guest"} becomes
					// 'Admin','Guest'.
					if (excludeRoles.Length != 0)
					{
						StringBuilder excluded = new StringBuilder();
						foreach (string excludeRole in excludeRoles)
						{
							if (excluded.Length > 0)
							{
								excluded.Append(",");
							}
							excluded.Append("'");
							excluded.Append(excludeRole);
							excluded.Append("'");
						}
						command.Parameters.Add(CreateInputParam("@ExcludeRoles", SqlDbType.NVarChar, excluded.ToString()));
					}
					// The sort column and sort order are always sent, as DBNull when null.
					command.Parameters.Add(CreateInputParam("@SortColumn", SqlDbType.NVarChar, sortColumn));
					command.Parameters.Add(CreateInputParam("@SortOrder", SqlDbType.NVarChar, sortOrder));
					var returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);
					returnValue.Direction = ParameterDirection.ReturnValue;
					command.Parameters.Add(returnValue);

					try
					{
						using (SqlDataReader reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								// Only the columns read by name are filled. Email, question and
								// comment stay null, and the creation and password-change dates
								// stay DateTime.MinValue, whatever the result set holds.
								Guid _UserId = GetGuid("UserId", reader);
								string _UserName = GetString("UserName", null, reader);
								string _Email = null;
								string _PasswordQuestion = null;
								string _Comment = null;
								DateTime _LastLoginDate = GetDateTime("LastLoginDate", reader);
								DateTime _LastActivityDate = GetDateTime("LastActivityDate", reader);
								bool _IsApproved = GetBoolean("IsApproved", reader);
								bool _IsLockedOut = GetBoolean("IsLockedOut", reader);
								DateTime _CreationDate = DateTime.MinValue;
								DateTime _LastPWChanged = DateTime.MinValue;

								// Built directly rather than through BuildSyrinexMembershipUser,
								// so no password status or expiry days are worked out.
								var u = new SyrinexMembershipUser(Name,
								                              _UserName,
								                              _UserId,
								                              _Email,
								                              _PasswordQuestion,
								                              _Comment,
								                              _IsApproved,
								                              _IsLockedOut,
								                              _CreationDate,
								                              _LastLoginDate,
								                              _LastActivityDate,
								                              _LastPWChanged,
								                              _LastPWChanged);
								users.Add(u);
							}
						}
					}
					finally
					{
						// By this point the using block has closed the reader, so the return value
						// is available.
						if ((returnValue.Value != null) && (returnValue.Value is Int32))
						{
							totalRecords = (int) returnValue.Value;
						}
					}
					return users;
				}
				finally
				{
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			} 
			catch 
			{
				throw;
			}
		}

		#region MembershipAudits

		/// <summary>
		/// Adds one login audit row and returns the procedure's scalar as an int; a null scalar
		/// becomes 0 through Convert.ToInt32. No impersonation or schema check happens here.
		/// </summary>
		public int AuditUserLogin(SyrinexUserAudit audit)
		{
			using (SqlConnection connection = OpenConnection())
			{
				return Convert.ToInt32
					(
						new SqlCommand("aspnet_Membership_AddUsersLoginAudit", connection)
							{
								CommandTimeout = CommandTimeout,
								CommandType = CommandType.StoredProcedure,
								Parameters =
									{
										CreateInputParam("@UserName", SqlDbType.VarChar, audit.UserName),
										CreateInputParam("@Status", SqlDbType.Int, audit.ValidPwd),
										CreateInputParam("@ActivityDate", SqlDbType.DateTime, audit.ActivityDate),
										CreateInputParam("@IsSSOLogin", SqlDbType.Bit, audit.IsSSOLogin),
										CreateInputParam("@IPAddress", SqlDbType.NVarChar, audit.IPAddress)
									}
							}.ExecuteScalar()
					);
			}
		}

		/// <summary>
		/// Records an IP address for a user by name and returns the scalar as an int, or 0 when it
		/// is null.
		/// </summary>
		public int AuditUserSystemIPAddress(string userName, string ipAddress)
		{
			using (SqlConnection connection = OpenConnection())
			{
				return Convert.ToInt32
				(
					new SqlCommand("aspnet_Membership_UpdateUsersIPAudit", connection)
					{
						CommandTimeout = CommandTimeout,
						CommandType = CommandType.StoredProcedure,
						Parameters =
							{
								CreateInputParam("@UserName", SqlDbType.VarChar, userName),
								CreateInputParam("@UserSystemIPAddress", SqlDbType.VarChar, ipAddress)
							}
					}.ExecuteScalar()
				);
			}
		}

		/// <summary>
		/// This is an iterator: nothing runs until the caller enumerates it, and the connection and
		/// reader stay open until enumeration ends or the enumerator is disposed, so it should be
		/// consumed with foreach. Each row becomes a SyrinexUserAudit whose flag is true when
		/// Status is 1 or more. Missing or null columns fall back to empty text, 0 or
		/// DateTime.MinValue.
		/// </summary>
		public IEnumerable<SyrinexUserAudit> GetUserAudit(DateTime startDate, DateTime endDate)
		{
			using (SqlConnection connection = OpenConnection())
			{
				var cmd = new SqlCommand("aspnet_Membership_GetUsersLoginAudit", connection)
					          {
						          CommandTimeout = CommandTimeout,
						          CommandType = CommandType.StoredProcedure,
						          Parameters =
							          {
								          CreateInputParam("@BeginDate", SqlDbType.DateTime, startDate),
								          CreateInputParam("@EndDate ", SqlDbType.DateTime, endDate)
							          }
					          };
				using (SqlDataReader userAuditEntries = cmd.ExecuteReader())
				{
					while (userAuditEntries.Read())
					{
						string userName = GetString("UserName", "", userAuditEntries);
						int validPwd = GetInt32("Status", userAuditEntries);
						int auditEntryId = GetInt32("AuditEntryId", userAuditEntries);
						DateTime activityDate = GetDateTime("ActivityDate", userAuditEntries);

						var userAudit = new SyrinexUserAudit(userName, validPwd >= 1, activityDate, auditEntryId);

						yield return userAudit;
					}
				}
			}
		}
		#endregion

		//
		//  Get users by multiple profile properties as xml
		//
		public XmlDocument FindUsersByMultiProfilesAsXml(
			string profilePropertyName,
			string profilePropertyName2,
			string profilePropertyName3)
		{
			// The first property name is required. The second and third are optional and are left
			// out when empty.
			if (String.IsNullOrEmpty(profilePropertyName))
			{
				throw new ArgumentException("profilePropertyName cannot be null or empty.");
			}

			//allow use of machine key by code
			HostingEnvironment.Impersonate();

			using (SqlConnection connection = OpenConnection())
			{
				CheckSchemaVersion(connection);

				// No CommandTimeout is set, so SqlCommand's default of 30 seconds applies instead
				// of the configured value. ExecuteXmlReader requires the procedure to return an
				// XML result.
				SqlCommand command = new SqlCommand("dbo.aspnet_Membership_FindUsersByMultiProfilesAsXml", connection)
					                     {
						                     CommandType = CommandType.StoredProcedure
					                     };
				command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName));
				if (!String.IsNullOrEmpty(profilePropertyName))
				{
					command.Parameters.Add(CreateInputParam("@ProfilePropertyName", SqlDbType.NVarChar, profilePropertyName));
				}
				if (!String.IsNullOrEmpty(profilePropertyName2))
				{
					command.Parameters.Add(CreateInputParam("@ProfilePropertyName2", SqlDbType.NVarChar, profilePropertyName2));
				}
				if (!String.IsNullOrEmpty(profilePropertyName3))
				{
					command.Parameters.Add(CreateInputParam("@ProfilePropertyName3", SqlDbType.NVarChar, profilePropertyName3));
				}

				using (XmlReader reader = command.ExecuteXmlReader())
				{
					var document = new XmlDocument();
					// The whole result is loaded into memory before the connection is disposed, so
					// the returned document does not depend on the reader.
					document.Load(reader);

					return document;
				}
			}
		}

		//
		// SyrinexMembershipProvider.FindUsers
		//
		public MembershipUserCollection FindUsers(int pageIndex, int pageSize, string propertyName, string propertyValue,
		                                          bool filterLockedOut, bool filterDisabled, bool filterOffline, int userOnlineTimeWindow,
		                                          DateTime currTimeUTC, string[] excludeRoles,
		                                          string sortColumn, string sortOrder, out int totalRecords)
		{
			// Don't specify default values for pageIndex and pageSize in MembershipProvider
			// so we can't use Parameter validation from SecUtil

			// The argument isn't exactly documented, but I assume it's supposed to be non-negative.
			if (pageIndex < 0)
			{
				throw new ArgumentException("PageIndex bad");
			}

			if (pageSize < 1)
			{
				throw new ArgumentException("PageSize bad");
			}

			// Make sure we don't get into arithmetic overflow situations with our paging logic. This value is semantically
			// meaningless anyway.
			if ((((long) pageIndex * pageSize) + (pageSize - 1)) > Int32.MaxValue)
			{
				throw new ArgumentException("PageIndex PageSize bad");
			}

			// Unlike FindUsersByMultiProfiles, this method requires a property name.
			if (String.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentException("Profile PropertyName bad");
			}

			MembershipUserCollection users = new MembershipUserCollection();
			totalRecords = 0;

			try
			{
				SqlConnection connection = null;

				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_FindUsers", connection);

					command.CommandTimeout = CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName));
					command.Parameters.Add(CreateInputParam("@PageIndex", SqlDbType.Int, pageIndex));
					command.Parameters.Add(CreateInputParam("@PageSize", SqlDbType.Int, pageSize));
					command.Parameters.Add(CreateInputParam("@PropertyName", SqlDbType.NVarChar, propertyName));

					if (!String.IsNullOrEmpty(propertyValue))
					{
						command.Parameters.Add(CreateInputParam("@PropertyValue", SqlDbType.NVarChar, propertyValue));
					}
					// Each flag adds a filter only when true; false leaves the parameter out.
					// filterDisabled sends IsApproved false and filterOffline sends IsOnline
					// false, so these flags select disabled users and offline users.
					if (filterLockedOut)
					{
						command.Parameters.Add(CreateInputParam("@IsLockedOut", SqlDbType.Bit, true));
					}
					if (filterDisabled)
					{
						command.Parameters.Add(CreateInputParam("@IsApproved", SqlDbType.Bit, false));
					}
					if (filterOffline)
					{
						command.Parameters.Add(CreateInputParam("@IsOnline", SqlDbType.Bit, false));
					}
					// The time window and current time are always sent, even when filterOffline is
					// false.
					command.Parameters.Add(CreateInputParam("@UserOnlineSinceMins", SqlDbType.Int, userOnlineTimeWindow));
					command.Parameters.Add(CreateInputParam("@CurrTimeUTC", SqlDbType.DateTime, currTimeUTC));
					if (excludeRoles.Length != 0)
					{
						StringBuilder excluded = new StringBuilder();
						foreach (string excludeRole in excludeRoles)
						{
							if (excluded.Length > 0)
							{
								excluded.Append(",");
							}
							excluded.Append("'");
							excluded.Append(excludeRole);
							excluded.Append("'");
						}
						command.Parameters.Add(CreateInputParam("@ExcludeRoles", SqlDbType.NVarChar, excluded.ToString()));
					}
					command.Parameters.Add(CreateInputParam("@SortColumn", SqlDbType.NVarChar, sortColumn));
					command.Parameters.Add(CreateInputParam("@SortOrder", SqlDbType.NVarChar, sortOrder));
					var returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);
					returnValue.Direction = ParameterDirection.ReturnValue;
					command.Parameters.Add(returnValue);

					try
					{
						using (SqlDataReader reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								Guid _UserId = GetGuid("UserId", reader);
								string _UserName = GetString("UserName", null, reader);
								string _Email = null;
								string _PasswordQuestion = null;
								string _Comment = null;
								DateTime _LastLoginDate = GetDateTime("LastLoginDate", reader); // return MinValue to avoid null reference exception
								DateTime _LastActivityDate = GetDateTime("LastActivityDate", reader); // return MinValue to avoid null reference exception
								bool _IsApproved = GetBoolean("IsApproved", reader);
								bool _IsLockedOut = GetBoolean("IsLockedOut", reader);
								DateTime _CreationDate = DateTime.MinValue;
								DateTime _LastPWChanged = DateTime.MinValue;

								// As in FindUsersByMultiProfiles, rows skip
								// BuildSyrinexMembershipUser, so the expiry settings play no part
								// in these results.
								var u = new SyrinexMembershipUser(Name,
								                              _UserName,
								                              _UserId,
								                              _Email,
								                              _PasswordQuestion,
								                              _Comment,
								                              _IsApproved,
								                              _IsLockedOut,
								                              _CreationDate,
								                              _LastLoginDate,
								                              _LastActivityDate,
								                              _LastPWChanged,
								                              _LastPWChanged);
								users.Add(u);
							}
						}
					}
					finally
					{
						if ((returnValue.Value != null) && (returnValue.Value is Int32))
						{
							totalRecords = (int) returnValue.Value;
						}
					}
					return users;
				}
				finally
				{
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}
		}

		//
		//	Locked users
		public int GetCountLockedUsersForMultiProfiles(string username,
		                                               string profilePropertyName, string profilePropertyValue,
		                                               string profilePropertyName2, string profilePropertyValue2,
		                                               string[] excludeRoles)
		{
			// Counts the users the procedure matches without changing them.
			// UnlockUsersForMultiProfiles sends the same filters with the flag off.
			const bool getCountOnly = true;

			int retval = GetAndUpdateLockedUsersForMultiProfiles(username,
			                                                     profilePropertyName, profilePropertyValue,
			                                                     profilePropertyName2, profilePropertyValue2,
			                                                     excludeRoles, getCountOnly);

			return retval;
		}

		public int UnlockUsersForMultiProfiles(string username,
		                                       string profilePropertyName, string profilePropertyValue,
		                                       string profilePropertyName2, string profilePropertyValue2,
		                                       string[] excludeRoles)
		{
			// Sends the same filters as the count method with GetCountOnly false, so the procedure
			// acts on the matches. The int result is the procedure's return value.
			const bool getCountOnly = false;

			int retval = GetAndUpdateLockedUsersForMultiProfiles(username,
			                                                     profilePropertyName, profilePropertyValue,
			                                                     profilePropertyName2, profilePropertyValue2,
			                                                     excludeRoles, getCountOnly);

			return retval;
		}

		public int GetCountLockedUsers(string propertyName, string propertyValue, bool filterDisabled, bool filterOffline,
		                               int userOnlineTimeWindow, DateTime currTimeUTC, string[] excludeRoles)
		{
			// Count-only form of UnlockUsers; the property name is checked inside the shared
			// method.
			const bool getCountOnly = true;

			int retval = GetAndUpdateLockedUsers(propertyName, propertyValue, filterDisabled, filterOffline,
			                                     userOnlineTimeWindow, currTimeUTC, excludeRoles, getCountOnly);

			return retval;
		}

		public int UnlockUsers(string propertyName, string propertyValue, bool filterDisabled, bool filterOffline,
		                       int userOnlineTimeWindow, DateTime currTimeUTC, string[] excludeRoles)
		{
			// Acting form; the returned int is whatever the procedure returns in this mode.
			const bool getCountOnly = false;

			int retval = GetAndUpdateLockedUsers(propertyName, propertyValue, filterDisabled, filterOffline,
			                                     userOnlineTimeWindow, currTimeUTC, excludeRoles, getCountOnly);

			return retval;
		}

		/// <summary>
		/// Encrypts the password used when transmitting it over the network
		/// </summary>
		/// <param name="password"></param>
		/// <returns>password encrypted and base 64 encoded</returns>
		public string GetEncryptedPassword(string password)
		{
			// When enabled, takes the ASCII bytes, encrypts them with the base
			// MembershipProvider.EncryptPassword, which uses the machine key, and returns Base64.
			// Otherwise the text is returned unchanged.
			if (EncryptTransmittedPasswords)
			{
				byte[] decryptedData = new ASCIIEncoding().GetBytes(password);
				var encryptedPassword = Convert.ToBase64String(this.EncryptPassword(decryptedData));

				return encryptedPassword;
			}
			else
				return password;
		}

		/// <summary>
		/// Decrypts an encrypted password used when transmitting it over the network
		/// </summary>
		/// <param name="password"></param>
		/// <returns>Origional password</returns>
		public string GetDecryptedPassword(string password)
		{
			if (EncryptTransmittedPasswords)
			{
				// When encryption is on, the input must be valid Base64; anything else makes
				// FromBase64String throw a FormatException. ChangePassword, CreateUser and
				// ValidateUser call this before any other check.
				byte[] encryptedPassword = Convert.FromBase64String(password);
				byte[] decryptedPassword = this.DecryptPassword(encryptedPassword);

				var decryptedData = new ASCIIEncoding().GetString(decryptedPassword);
				return decryptedData;
			}
			else
				return password;
		}

		private bool MorePasswordChangesAreAllowed(string userName)
		{
			bool morePasswordChangesAreAllowed = true;
        
			// A limit of 0 or less skips the database entirely and allows the change.
			if (PasswordChangesByUserPerDay > 0)
			{
				var timesAlreadyChanged = 0;
				//allow use of machine key by code
				HostingEnvironment.Impersonate();
				using (SqlConnection connection = OpenConnection())
				{
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.PasswordChangesByUserInADayCount", connection)
						                     {
							                     CommandTimeout = CommandTimeout,
							                     CommandType = CommandType.StoredProcedure,
							                     Parameters =
								                     {
									                     CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName),
									                     CreateInputParam("@UserName", SqlDbType.NVarChar, userName)
								                     }
						                     };

					using (var reader = command.ExecuteReader())
					{
						if (reader.Read())
						{
							// Reads the count from the first row; with no row the count stays 0.
							timesAlreadyChanged = ((int?) reader["TimesPasswordAlreadyChanged"]) ?? 0;
						}
					}
				}
				// Example: with a limit of 3 and 3 changes counted, 3 <= 3 refuses the change;
				// with 2 changes counted it is still allowed.
				if (PasswordChangesByUserPerDay <= timesAlreadyChanged)
				{
					morePasswordChangesAreAllowed = false;
				}
			}
			return morePasswordChangesAreAllowed;
		}

		/// <summary>
		/// Stores the given reason through dbo.UpdateMostRecentPasswordReasonInHistory.
		/// ChangePassword calls it only after a successful forced change.
		/// </summary>
		private void UpdateChangeReasonInPasswordHistory(string username, PasswordChangeReason reason)
		{
			//allow use of machine key by code
			HostingEnvironment.Impersonate();
			using (SqlConnection connection = OpenConnection())
			{
				CheckSchemaVersion(connection);

				SqlCommand command = new SqlCommand("dbo.UpdateMostRecentPasswordReasonInHistory", connection)
					                     {
						                     CommandTimeout = CommandTimeout,
						                     CommandType = CommandType.StoredProcedure,
						                     Parameters =
							                     {
								                     CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName),
								                     CreateInputParam("@UserName", SqlDbType.NVarChar, username),
								                     CreateInputParam("@MustChangePasswordReason", SqlDbType.Int, (int) reason)
							                     }
					                     };
				command.ExecuteNonQuery();
			}
		}
		/// <summary>
		/// The one-argument form, which is the one the change and create paths here call.
		/// </summary>
		private void CleanPasswordHistoryTable(string username)
		{
			CleanPasswordHistoryTable(username, false);
		}

		/// <summary>
		/// Asks the procedure to trim the user's history by the configured count and day window. A
		/// return status of 1 throws a ProviderException; no other status raises an error.
		/// </summary>
		private void CleanPasswordHistoryTable(string username, bool adminReset)
		{
			//allow use of machine key by code
			HostingEnvironment.Impersonate();
			using (SqlConnection connection = OpenConnection())
			{
				CheckSchemaVersion(connection);

				SqlCommand command = new SqlCommand("dbo.aspnet_Membership_CleanPasswordHistory", connection)
					                     {
						                     CommandTimeout = CommandTimeout,
						                     CommandType = CommandType.StoredProcedure,
						                     Parameters =
							                     {
								                     CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName),
								                     CreateInputParam("@UserName", SqlDbType.NVarChar, username),
								                     CreateInputParam("@PasswordHistoryCount", SqlDbType.Int, _passwrdHistoryCount),
								                     CreateInputParam("@PasswordHistoryDays", SqlDbType.Int, PasswordHistoryDays)
							                     }
					                     };

				SqlParameter returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int)
					                           {
						                           Direction = ParameterDirection.ReturnValue
					                           };
				command.Parameters.Add(returnValue);

				command.ExecuteNonQuery();

				// A null return value becomes -1, which is not 1, so nothing is thrown.
				int status = ((returnValue.Value != null) ? (int) returnValue.Value : -1);

				if (status == 1)
				{
					throw new ProviderException("Membership User Not Found.");
				}
			}
		}

		/// <summary>
		/// Works out the password status. A stored must-change flag wins and keeps the incoming
		/// reason. Otherwise, with expiry on, a negative day count forces a change with reason
		/// ExpiredPassword, and a count inside the reminder window gives a warning with reason
		/// None. Example: with expiry 90 and reminder 14, a last change 80.5 days ago gives 9 days
		/// and a warning, while 92 days ago gives -2 and a forced change.
		/// </summary>
		private SyrinexMembershipUser BuildSyrinexMembershipUser(string providerName, string name, object providerUserKey,
		                                                 string email, string passwordQuestion, string comment, bool isApproved,
		                                                 bool isLockedOut, DateTime creationDate, DateTime lastLoginDate,
		                                                 DateTime lastActivityDate, DateTime lastPasswordChangedDate,
		                                                 DateTime lastLockoutDate, PasswordChangeReason changePasswrdReason, bool mustChangePassword)
		{
			PasswordStatus passwordStatus = PasswordStatus.None;
			var daysToPasswordExpire = -1;

			//for admin forced password reset
			if (mustChangePassword)
			{
				passwordStatus = PasswordStatus.ForcePasswordChange;
			}
			else if (_passwrdExpirationInDays != 0)
			{
				daysToPasswordExpire = CaclulateDaysTillPasswordExpires(lastPasswordChangedDate);
				if (daysToPasswordExpire < 0)
				{
					passwordStatus = PasswordStatus.ForcePasswordChange;
					changePasswrdReason = PasswordChangeReason.ExpiredPassword;
				}
				else
				{
					if (_passwrdExpirationReminderInDays != 0 && daysToPasswordExpire < _passwrdExpirationReminderInDays)
					{
						passwordStatus = PasswordStatus.WarnPasswordAboutToExpire;
						// We're not forcing the change, so there's not really any reason that should show up
						// (e.g. no NewAccount, AdminForced, PasswrodTest, or ExpiredPassword).
						changePasswrdReason = PasswordChangeReason.None;
					}
				}
			}
			// Adds one in every branch. -1, the value left when nothing is computed or when the
			// password expired less than a day ago, is stored as 0; 9 becomes 10, and -2 becomes
			// -1.
			daysToPasswordExpire++; //make it always a positive flag
			return new SyrinexMembershipUser(Name, name, providerUserKey, email, passwordQuestion, comment, isApproved, isLockedOut, creationDate,
			                             lastLoginDate, lastActivityDate, lastPasswordChangedDate, lastLockoutDate, passwordStatus, changePasswrdReason, daysToPasswordExpire);
		}

		/// <summary>
		/// Returns the whole days from now until the last change plus the expiry period, or 0 when
		/// expiry is off.
		/// </summary>
		private int CaclulateDaysTillPasswordExpires(DateTime datePasswordLastSet)
		{
			if (_passwrdExpirationInDays == 0)
			{
				return 0;
			}
			DateTime datePasswrdExpires = datePasswordLastSet.AddDays(_passwrdExpirationInDays);
			TimeSpan passwordExpireCountDown = datePasswrdExpires - DateTime.Now;
			int daysTillPasswordExpires = passwordExpireCountDown.Days;
			// TimeSpan.Days truncates toward zero, so a password that expired six hours ago
			// (TotalDays -0.25) would read as 0 days and look valid. Any span between 0 and -1 day
			// is therefore mapped to -1 so it counts as expired.
			if (passwordExpireCountDown.TotalDays < 0D && passwordExpireCountDown.TotalDays > -1D)
			{
				daysTillPasswordExpires = -1; //flag False value
			}
			return daysTillPasswordExpires;
		}

		/// <summary>
		/// Checks the database for version "1" of the Common and Membership features.
		/// _SchemaVersionCheck is passed by ref so the helper can keep its state between calls.
		/// </summary>
		private void CheckSchemaVersion(SqlConnection connection)
		{
			SecUtility.CheckSchemaVersion(this, connection,
			                              new string[] {"Common", "Membership"}, "1", ref _SchemaVersionCheck);
		}

		private SqlParameter CreateInputParam(string paramName, SqlDbType dbType, object objValue)
		{
			SqlParameter param = new SqlParameter(paramName, dbType);

			// A null value is sent as DBNull. ADO.NET treats a parameter whose Value is null as
			// having no value, which the stored procedure would see as a missing argument.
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
		/// Maps a stored-procedure status to message text. 0 gives empty text, 1 to 7 and 99 have
		/// their own text, and any other value becomes "Provider Error". UpdateUser is the only
		/// caller.
		/// </summary>
		private string GetExceptionText(int status)
		{
			if (status == 0)
			{
				return String.Empty;
			}
			string str;
			switch (status)
			{
				case 1:
					str = "Membership UserNotFound";
					break;
				case 2:
					str = "Membership WrongPassword";
					break;
				case 3:
					str = "Membership WrongAnswer";
					break;
				case 4:
					str = "Membership InvalidPassword";
					break;
				case 5:
					str = "Membership InvalidQuestion";
					break;
				case 6:
					str = "Membership InvalidAnswer";
					break;
				case 7:
					str = "Membership InvalidEmail";
					break;
				case 99:
					str = "Membership AccountLockOut";
					break;
				default:
					str = "Provider Error";
					break;
			}
			return str;
		}

		/// <summary>
		/// Ordinal counterpart of GetString. DBNull gives null; otherwise it uses reader.GetString,
		/// which throws if the column is not a string type.
		/// </summary>
		private string GetNullableString(SqlDataReader reader, int col)
		{
			if (reader.IsDBNull(col))
			{
				return null;
			}
			return reader.GetString(col);
		}

		#region connection/transaction objects
		/// <summary>
		/// Opens a new connection on each call. The caller owns it and must close or dispose it, as
		/// the methods here do with using blocks or finally.
		/// </summary>
		private SqlConnection OpenConnection()
		{
			SqlConnection connection = new SqlConnection(_sqlConnectionString);
			connection.Open();
			return connection;
		}
		#endregion

		/// <summary>
		/// Sets the must-change flag and reason for one user. ChangePassword, ChangePasswordAdmin
		/// and CreateUser call it after the password itself has been stored. Only status 1 raises
		/// an error, a user-not-found ProviderException.
		/// </summary>
		protected void UpdateUserPasswordInfo(string userName, bool mustChangePassword, PasswordChangeReason passwordChangeReason)
		{
			try
			{
				SqlConnection connection = null;
				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_UpdateUserPasswordInfo", connection)
						                     {
							                     CommandTimeout = CommandTimeout,
							                     CommandType = CommandType.StoredProcedure,
							                     Parameters =
								                     {
									                     CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName),
									                     CreateInputParam("@UserName", SqlDbType.NVarChar, userName),
									                     CreateInputParam("@MustChangePassword", SqlDbType.Bit, mustChangePassword),
									                     CreateInputParam("@MustChangePasswordReason", SqlDbType.Int,
									                                      (int) passwordChangeReason)
								                     }
						                     };

					SqlParameter returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);
					returnValue.Direction = ParameterDirection.ReturnValue;
					command.Parameters.Add(returnValue);

					command.ExecuteNonQuery();

					// A missing return value counts as -1.
					int status = ((returnValue.Value != null) ? (int) returnValue.Value : -1);

					if (status != 0)
					{
						if (status == 1)
						{
							throw new ProviderException("Membership User Not Found.");
						}
					}
				}
				finally
				{
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Shared body of the count and unlock methods for the multi-profile filters. The same
		/// procedure runs in both cases, with getCountOnly sent as a bit. The result is the
		/// procedure's return value, or 0 if it returns none.
		/// </summary>
		private int GetAndUpdateLockedUsersForMultiProfiles(String username, string profilePropertyName, string profilePropertyValue,
		                                                    string profilePropertyName2, string profilePropertyValue2,
		                                                    string[] excludeRoles, bool getCountOnly)
		{
			int retval = 0;

			try
			{
				SqlConnection connection = null;
				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_UnlockUsersForMultiProfiles", connection);

					command.CommandTimeout = CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName));
					if (!String.IsNullOrEmpty(username))
					{
						command.Parameters.Add(CreateInputParam("@Username", SqlDbType.NVarChar, username));
					}
					if (!String.IsNullOrEmpty(profilePropertyName))
					{
						command.Parameters.Add(CreateInputParam("@ProfilePropertyName", SqlDbType.NVarChar, profilePropertyName));
					}
					if (!String.IsNullOrEmpty(profilePropertyValue))
					{
						command.Parameters.Add(CreateInputParam("@ProfilePropertyValue", SqlDbType.NVarChar, profilePropertyValue));
					}
					if (!String.IsNullOrEmpty(profilePropertyName2))
					{
						command.Parameters.Add(CreateInputParam("@ProfilePropertyName2", SqlDbType.NVarChar, profilePropertyName2));
					}
					if (!String.IsNullOrEmpty(profilePropertyValue2))
					{
						command.Parameters.Add(CreateInputParam("@ProfilePropertyValue2", SqlDbType.NVarChar, profilePropertyValue2));
					}
					// Uses the same quoting as FindUsersByMultiProfiles; excludeRoles must not be
					// null.
					if (excludeRoles.Length != 0)
					{
						StringBuilder excluded = new StringBuilder();
						foreach (string excludeRole in excludeRoles)
						{
							if (excluded.Length > 0)
							{
								excluded.Append(",");
							}
							excluded.Append("'");
							excluded.Append(excludeRole);
							excluded.Append("'");
						}
						command.Parameters.Add(CreateInputParam("@ExcludeRoles", SqlDbType.NVarChar, excluded.ToString()));
					}
					// Convert.ToInt16 turns true into 1 and false into 0 for the bit parameter.
					command.Parameters.Add(CreateInputParam("@GetCountOnly", SqlDbType.Bit, Convert.ToInt16(getCountOnly)));
					var returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);
					returnValue.Direction = ParameterDirection.ReturnValue;
					command.Parameters.Add(returnValue);

					try
					{
						command.ExecuteNonQuery();
					}
					finally
					{
						if ((returnValue.Value != null) && (returnValue.Value is Int32))
						{
							retval = (int) returnValue.Value;
						}
					}

					return retval;
				}
				finally
				{
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}
		}

		private int GetAndUpdateLockedUsers(string propertyName, string propertyValue, bool filterDisabled, bool filterOffline,
		                                    int userOnlineTimeWindow, DateTime currTimeUTC, string[] excludeRoles, bool getCountOnly)
		{
			// The property name is required; it is checked here rather than in the public
			// wrappers.
			if (String.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentException("Profile PropertyName bad");
			}

			int retval = 0;

			try
			{
				SqlConnection connection = null;
				try
				{
					//allow use of machine key by code
					HostingEnvironment.Impersonate();

					connection = OpenConnection();
					CheckSchemaVersion(connection);

					SqlCommand command = new SqlCommand("dbo.aspnet_Membership_UnlockUsers", connection);

					command.CommandTimeout = CommandTimeout;
					command.CommandType = CommandType.StoredProcedure;

					command.Parameters.Add(CreateInputParam("@ApplicationName", SqlDbType.NVarChar, ApplicationName));
					command.Parameters.Add(CreateInputParam("@PropertyName", SqlDbType.NVarChar, propertyName));

					if (!String.IsNullOrEmpty(propertyValue))
					{
						command.Parameters.Add(CreateInputParam("@PropertyValue", SqlDbType.NVarChar, propertyValue));
					}
					if (filterDisabled)
					{
						command.Parameters.Add(CreateInputParam("@IsApproved", SqlDbType.Bit, false));
					}
					if (filterOffline)
					{
						command.Parameters.Add(CreateInputParam("@IsOnline", SqlDbType.Bit, false));
					}
					command.Parameters.Add(CreateInputParam("@UserOnlineSinceMins", SqlDbType.Int, userOnlineTimeWindow));
					command.Parameters.Add(CreateInputParam("@CurrTimeUTC", SqlDbType.DateTime, currTimeUTC));
					if (excludeRoles.Length != 0)
					{
						StringBuilder excluded = new StringBuilder();
						foreach (string excludeRole in excludeRoles)
						{
							if (excluded.Length > 0)
							{
								excluded.Append(",");
							}
							excluded.Append("'");
							excluded.Append(excludeRole);
							excluded.Append("'");
						}
						command.Parameters.Add(CreateInputParam("@ExcludeRoles", SqlDbType.NVarChar, excluded.ToString()));
					}
					command.Parameters.Add(CreateInputParam("@GetCountOnly", SqlDbType.Bit, Convert.ToInt16(getCountOnly)));
					var returnValue = new SqlParameter("@ReturnValue", SqlDbType.Int);
					returnValue.Direction = ParameterDirection.ReturnValue;
					command.Parameters.Add(returnValue);

					try
					{
						command.ExecuteNonQuery();
					}
					finally
					{
						if ((returnValue.Value != null) && (returnValue.Value is Int32))
						{
							retval = (int) returnValue.Value;
						}
					}

					return retval;
				}
				finally
				{
					if (connection != null)
					{
						connection.Close();
						connection = null;
					}
				}
			}
			catch
			{
				throw;
			}
		}

		//
		// UTILITY FUNCTIONS
		//

		private object GetValue(string colName, object replaceNullWith, SqlDataReader rdr)
		{
			// -1 marks a missing column. GetOrdinal throws IndexOutOfRangeException for an unknown
			// name, which is swallowed, so an absent column and a DB null both return
			// replaceNullWith.
			int length = -1;
			try
			{
				length = rdr.GetOrdinal(colName);
			}
			catch (IndexOutOfRangeException)
			{
			}
			if (length != -1 && !rdr.IsDBNull(length))
			{
				return rdr.GetValue(length);
			}
			return replaceNullWith;
		}

		private string GetString(string colName, string replaceNullWith, SqlDataReader rdr)
		{
			object o = GetValue(colName, replaceNullWith, rdr);
			// Returns null only when replaceNullWith is null and the value is missing or null. Any
			// other value goes through Convert.ToString.
			if (o != null)
			{
				return Convert.ToString(o);
			}
			return null;
		}

		private bool GetBoolean(string colName, SqlDataReader rdr)
		{
			// A missing or null value reads as false.
			object o = GetValue(colName, null, rdr);
			if (o != null && Convert.ToBoolean(o))
			{
				return true;
			}
			return false;
		}

		private Int32 GetInt32(string colName, SqlDataReader rdr)
		{
			// A missing or null value gives 0. A value that Convert.ToInt32 cannot convert throws.
			return Convert.ToInt32(GetValue(colName, 0, rdr));
		}

		private Decimal GetDecimal(string colName, SqlDataReader rdr)
		{
			return Convert.ToDecimal(GetValue(colName, 0, rdr));
		}

		private Guid GetGuid(string colName, SqlDataReader rdr)
		{
			// A uniqueidentifier value is formatted as text and parsed back. A missing or empty
			// value gives Guid.Empty, and text that is not a Guid throws a FormatException.
			string s = GetString(colName, String.Empty, rdr);
			if (!String.IsNullOrEmpty(s))
			{
				return new Guid(s);
			}
			return Guid.Empty;
		}

		private DateTime GetDateTime(string colName, SqlDataReader rdr)
		{
			// A missing or null value gives DateTime.MinValue. No ToLocalTime is applied here,
			// unlike the ordinal readers.
			return Convert.ToDateTime(GetValue(colName, DateTime.MinValue, rdr));
		}
	}
}
