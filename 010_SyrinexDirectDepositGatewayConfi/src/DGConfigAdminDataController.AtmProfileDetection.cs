/*
 * Scores stored ATM profiles against device identifiers to pick the best match, and reads and
 * writes vendor profiles, ATM devices and dashboard monitor, alert message, alert group and
 * notification group records through stored procedures. GetBestMatch pads the identifiers to four,
 * adds up weighted GetConfidence scores per profile, and uses ValidProfile to rule out any profile
 * with a mismatched Id. GetWincorATMProfile looks only at the first identifier; GetMatchConfidence
 * turns '*' and '?' patterns into a regular expression. Each Add or Update method writes its
 * record and a configuration change log entry in one transaction, committing only when both
 * succeed.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Xml.Serialization;
using System.Data.SqlTypes;
using System.Linq;
using System.Text.RegularExpressions;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {
        #region Profile detection
        /// <summary>
        /// Returns the profile with the highest total score, or null when none scores above zero.
        /// The seed entry holds score 0, and the first entry with the maximum score wins. So on a
        /// tie the seed or the earlier profile in list order is chosen, and a best score of 0
        /// yields null.
        /// </summary>
        private static ATMProfilesWithProperties GetBestMatch(List<ATMProfilesWithProperties> profiles, string[] identifiers)
        {
            // Seed entry with Guid.Empty and score 0. Because of it, Max never runs on an empty
            // list, and profiles with a total of zero or less can never be returned.
            List<ProfileWithConfidence> profilesWithConfidence = new List<ProfileWithConfidence>() { new ProfileWithConfidence() { ATMProfileID = Guid.Empty, Confidence = 0 } };

            // With null identifiers no profile is scored, so the seed wins and the method returns
            // null.
            if (identifiers != null)
            {
                // Confirm we have 4 id strings to compare against
                var paddedIdentifiers = new string[4];
                // Exactly four identifiers are used as they are. Otherwise missing slots stay null
                // and extras beyond four are ignored, e.g. {"A","B"} becomes {"A","B",null,null},
                // and the null slots are then treated as empty identifiers.
                if (identifiers.Length == 4)
                {
                    paddedIdentifiers = identifiers;
                }
                else // identifiers count != 4
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (identifiers.Length > i)
                        {
                            paddedIdentifiers[i] = identifiers[i];
                        }
                    }
                }

                foreach (var atmProfile in profiles)
                {
                    // The weights 10, 5, 1 and 0 make earlier Ids count more: an exact match
                    // scores 35, 30, 26 or 25 by position, and "Any" scores 5 anywhere. All four
                    // matching gives 116. A single -500 from a mismatch makes the total negative
                    // even if the other three match (at most 81), so that profile is dropped.
                    int profileConfidence = 0;

                    // Compare against the profile ids in the database
                    // id1 compare
                    profileConfidence += GetConfidence(atmProfile.Id1, paddedIdentifiers[0], 10);

                    // id2 compare
                    profileConfidence += GetConfidence(atmProfile.Id2, paddedIdentifiers[1], 5);

                    // id3 compare
                    profileConfidence += GetConfidence(atmProfile.Id3, paddedIdentifiers[2], 1);

                    // id4 compare
                    profileConfidence += GetConfidence(atmProfile.Id4, paddedIdentifiers[3], 0);

                    // Only positive totals become candidates. A profile whose Ids are all empty
                    // against empty identifiers scores 0 and is therefore never picked.
                    if (profileConfidence > 0)
                    {
                        profilesWithConfidence.Add(new ProfileWithConfidence()
                        {
                            ATMProfileID = atmProfile.ATMProfileID,
                            Confidence = profileConfidence
                        });
                    }
                }
            }

            // Find the profile with the highest confidence level (and return the PROFILE, not the level)
            var bestProfile = profilesWithConfidence.FirstOrDefault(pwc => pwc.Confidence == profilesWithConfidence.Select(c => c.Confidence).Max());

            // Guid.Empty means the seed entry won, i.e. no profile scored above zero.
            if (bestProfile.ATMProfileID == Guid.Empty)
            {
                return null;
            }
            else
            {
                // Maps the winning ID back to the full profile object from the input list.
                return profiles.FirstOrDefault(p => p.ATMProfileID == bestProfile.ATMProfileID);
            }
        }

        /// <summary>
        /// Scores one profile Id against one identifier. "Any" (any case) gives 5 whatever the
        /// identifier, even null. A combination ValidProfile rejects gives -500. A non-empty Id
        /// that equals the identifier ignoring case, or "None" against an empty identifier, gives
        /// 25 plus the weight, e.g. Id "X" vs "x" at weight 10 gives 35. An empty Id against an
        /// empty identifier gives 0.
        /// </summary>
        private static int GetConfidence(string profileId, string identifier, int paddedWeight = 0)
        {
            int confidence = 0;

            // "Any" is checked before ValidProfile so the wildcard always scores 5, including
            // against a missing identifier.
            if (!String.IsNullOrEmpty(profileId) && profileId.Equals("Any", StringComparison.OrdinalIgnoreCase))
            {
                // WILDCARD where we allow anything
                confidence = 5;
            }
            else if (!ValidProfile(profileId, identifier))
            {
                // the identifier does not match the profile type (string vs null) and is not Any, so
                // there is no way this profile can be a match so set the confidence level to such
                // a low number there is no way for this profile to win
                confidence = -500;
            }
            else if (!String.IsNullOrEmpty(profileId))
            {
                // compare match patterns for a match (and consider paddedWeight)
                if (profileId.Equals(identifier, StringComparison.OrdinalIgnoreCase) ||
                    (profileId.Equals("None", StringComparison.OrdinalIgnoreCase) && String.IsNullOrEmpty(identifier)))
                {
                    confidence = 25 + paddedWeight;
                }
            }

            return confidence;
        }

        /// <summary>
        /// Decides whether a profile Id can stand for an identifier. An empty or null identifier
        /// needs an empty Id or "None". A non-empty identifier needs "Any" or the same text
        /// ignoring case, e.g. Id "None" vs identifier "ABC" is rejected.
        /// </summary>
        private static bool ValidProfile(string profileId, string identifier)
        {
            if (String.IsNullOrEmpty(identifier))
            {
                return String.IsNullOrEmpty(profileId) || profileId.Equals("None", StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                return !String.IsNullOrEmpty(profileId) && (profileId.Equals("Any", StringComparison.OrdinalIgnoreCase) || profileId.Equals(identifier, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Picks a profile using only identifiers[0] and each profile's Id1, so identifiers needs
        /// at least one element and every Id1 must be non-null. If no profile matches at all, the
        /// matchedProfile passed in is returned unchanged.
        /// </summary>
        private static ATMProfilesWithProperties GetWincorATMProfile(string[] identifiers,
            List<ATMProfilesWithProperties> profiles, ATMProfilesWithProperties matchedProfile)
        {
            int matchConfidence = 0;

            // Profiles are scanned in list order. The first exact match ends the scan, and
            // otherwise the highest GetMatchConfidence score seen so far is kept.
            foreach (ATMProfilesWithProperties profile in profiles)
            {
                // Exact Match, set the matchedProfile value and break out of the loop
                if (profile.Id1.Equals(identifiers[0]))
                {
                    matchedProfile = profile;
                    break;
                }

                // "Any" Match:  Only if there is no other, potentially better match found, assign the matchedProfile
                if (profile.Id1.Equals("Any", StringComparison.OrdinalIgnoreCase) || profile.Id1.Equals("*"))
                {
                    // A wildcard profile is taken as a fallback with score 1 only while nothing
                    // has scored yet. Then continue skips pattern scoring for it, so a later
                    // pattern scoring 2 or more replaces it. Once a score exists, "Any" falls
                    // through and only matches the literal value "Any", and "*" scores 0.
                    if (matchConfidence == 0)
                    {
                        matchConfidence = 1;
                        matchedProfile = profile;
                        continue;
                    }
                }

                // Compute, wildcard match and get the match confidence value
                int currentMatchConfidence = GetMatchConfidence(identifiers[0], profile.Id1);

                // Strictly greater, so on equal scores the earlier profile is kept.
                if (currentMatchConfidence > matchConfidence)
                {
                    matchConfidence = currentMatchConfidence;
                    matchedProfile = profile;
                }
            }

            return matchedProfile;
        }

        /// <summary>
        /// Scores how specifically matchPattern fits matchValue: the number of characters before
        /// the first '*' minus one per '?', or 0 if the value does not match. For example, pattern
        /// "AB?D*XY" keeps "AB?D" (4), minus one '?' gives 3, and the regex ^AB.D.*$ matches
        /// "ABCDE", so the result is 3. A pattern without wildcards scores its full length but must
        /// match exactly and case-sensitively.
        /// </summary>
        private static int GetMatchConfidence(string matchValue, string matchPattern)
        {
            // Default to worst match possible
            int matchConfidence = matchPattern.Length;

            if (matchPattern.Contains("*"))
            {
                // Everything after the first '*' is dropped and replaced by ".*", so in the
                // example above "XY" is not required.
                matchPattern = matchPattern.Substring(0, matchPattern.IndexOf("*"));
                matchConfidence = matchPattern.Length;
                matchPattern = matchPattern + ".*";
            }
            // Runs after the '*' step, so only '?' characters left in the kept prefix are counted
            // and turned into single-character '.' wildcards.
            if (matchPattern.Contains("?"))
            {
                foreach (var ch in matchPattern)
                {
                    if (ch.Equals('?'))
                    {
                        matchConfidence--;
                    }
                }
                matchPattern = matchPattern.Replace("?", ".");
            }

            // Characters other than '*' and '?' go into the regex unescaped, so they keep their
            // regex meaning. The ^ and $ anchors require the whole value to match. A null
            // matchValue makes IsMatch throw ArgumentNullException.
            Regex matchPatternRegex = new Regex(String.Format("^{0}$", matchPattern));

            if (!matchPatternRegex.IsMatch(matchValue))
            {
                matchConfidence = 0;
            }

            return matchConfidence;
        }
        #endregion


        /// <summary>
        /// Loads every ATM profile for the named vendor through the GetAllVendorATMProfiles
        /// procedure, one object per row. The CaptureProfileName, ATMProfileId, DepositGroupId,
        /// InstitutionId, VendorId and VI ticket columns are cast directly and so must not be NULL.
        /// </summary>
        private static List<ATMProfilesWithProperties> GetAllVendorProfiles(string vendor)
        {
            List<ATMProfilesWithProperties> atmProfileList = new List<ATMProfilesWithProperties>();
            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("GetAllVendorATMProfiles");
            db.AddInParameter(cmd, "@VendorName", SqlDbType.VarChar, vendor);
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    ATMProfilesWithProperties atmProfile = new ATMProfilesWithProperties();
                    atmProfile.CaptureProfileName = (string)reader["CaptureProfileName"];
                    atmProfile.ATMProfileID = (Guid)reader["ATMProfileId"];
                    // ToString turns a NULL Name into an empty string instead of throwing.
                    atmProfile.ProfileName = reader["Name"].ToString();
                    atmProfile.DepositGroupID = (Guid)reader["DepositGroupId"];
                    atmProfile.InstitutionID = (Guid)reader["InstitutionId"];
                    atmProfile.VendorID = (Guid)reader["VendorId"];

                    atmProfile.VICashInTicket = (string)reader["VICashInTicket"];
                    atmProfile.VIDepositTicket = (string)reader["VIDepositTicket"];

                    // NULL Id and IdName columns leave the property at its default. ValidProfile
                    // and GetConfidence treat such an Id as empty.
                    if (reader["Id1"] != DBNull.Value)
                    {
                        atmProfile.Id1 = (string)reader["Id1"];
                    }

                    if (reader["Id2"] != DBNull.Value)
                    {
                        atmProfile.Id2 = (string)reader["Id2"];
                    }

                    if (reader["Id3"] != DBNull.Value)
                    {
                        atmProfile.Id3 = (string)reader["Id3"];
                    }

                    if (reader["Id4"] != DBNull.Value)
                    {
                        atmProfile.Id4 = (string)reader["Id4"];
                    }

                    if (reader["IdName1"] != DBNull.Value)
                    {
                        atmProfile.IdName1 = (string)reader["IdName1"];
                    }

                    if (reader["IdName2"] != DBNull.Value)
                    {
                        atmProfile.IdName2 = (string)reader["IdName2"];
                    }

                    if (reader["IdName3"] != DBNull.Value)
                    {
                        atmProfile.IdName3 = (string)reader["IdName3"];
                    }

                    if (reader["IdName4"] != DBNull.Value)
                    {
                        atmProfile.IdName4 = (string)reader["IdName4"];
                    }

                    // LoadApprovalProfile is given the reader positioned on the current row, so it
                    // must be called before the next Read.
                    atmProfile.ApprovalProfileConfig = LoadApprovalProfile(reader);
                    atmProfileList.Add(atmProfile);
                }
            }
            return atmProfileList;
        }

        /// <summary>
        /// Looks up a device's ID for a profile and capture device ID. When the procedure returns
        /// no row, ExecuteScalar yields null and Guid.Empty is returned.
        /// </summary>
        public static Guid GetATMDevice(Guid atmProfileId, string captureDeviceId)
        {
            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("GetATMDevice");
            db.AddInParameter(cmd, "@ATMProfileId", SqlDbType.UniqueIdentifier, atmProfileId);
            db.AddInParameter(cmd, "@CaptureDeviceId", SqlDbType.VarChar, captureDeviceId);
            var id = db.ExecuteScalar(cmd);
            if (id == null)
            {
                return Guid.Empty;
            }
            else
            {
                return (Guid)id;
            }
        }

        #region Dashboard Admin CRUD
        /// <summary>
        /// Each row becomes a lightweight object tagged as an alert message. AlertMessageID and
        /// Name must not be NULL because they are cast directly.
        /// </summary>
        public static List<LightWeightConfigObject> GetDashboardAlertMessages()
        {
            List<LightWeightConfigObject> configObjectList = new List<LightWeightConfigObject>();
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetDashboardAlertMessageList");
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject configObject = new LightWeightConfigObject();
                    configObject.Id = (Guid)reader["AlertMessageID"];
                    configObject.Name = (string)reader["Name"];
                    configObject.ConfigType = ConfigObjectType.DashboardAlertMessage;
                    configObjectList.Add(configObject);
                }
            }
            return configObjectList;
        }

        /// <summary>
        /// Same mapping as the alert message list, using AlertGroupID and tagging each row as an
        /// alert group.
        /// </summary>
        public static List<LightWeightConfigObject> GetDashboardAlertGroups()
        {
            List<LightWeightConfigObject> configObjectList = new List<LightWeightConfigObject>();
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetDashboardAlertGroupList");
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject configObject = new LightWeightConfigObject();
                    configObject.Id = (Guid)reader["AlertGroupID"];
                    configObject.Name = (string)reader["Name"];
                    configObject.ConfigType = ConfigObjectType.DashboardAlertGroup;
                    configObjectList.Add(configObject);
                }
            }
            return configObjectList;
        }

        /// <summary>
        /// Same mapping again, using NotificationGroupID and tagging each row as a notification
        /// group.
        /// </summary>
        public static List<LightWeightConfigObject> GetDashboardNotificationGroups()
        {
            List<LightWeightConfigObject> configObjectList = new List<LightWeightConfigObject>();
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetDashboardNotificationGroupList");
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject configObject = new LightWeightConfigObject();
                    configObject.Id = (Guid)reader["NotificationGroupID"];
                    configObject.Name = (string)reader["Name"];
                    configObject.ConfigType = ConfigObjectType.DashboardNotificationGroup;
                    configObjectList.Add(configObject);
                }
            }
            return configObjectList;
        }

        /// <summary>
        /// Like the other list readers, but it also copies DisplayName, which must not be NULL
        /// here.
        /// </summary>
        public static List<LightWeightConfigObject> GetDashboardMonitors()
        {
            List<LightWeightConfigObject> configObjectList = new List<LightWeightConfigObject>();
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetDashboardMonitorList");
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject configObject = new LightWeightConfigObject();
                    configObject.Id = (Guid)reader["MonitorID"];
                    configObject.Name = (string)reader["Name"];
                    configObject.DisplayName = (string)reader["DisplayName"];
                    configObject.ConfigType = ConfigObjectType.DashboardMonitor;
                    configObjectList.Add(configObject);
                }
            }
            return configObjectList;
        }

        /// <summary>
        /// Returns null when no row exists; only the first row is read. Name fills both Name and
        /// MonitorName. The Default-prefixed columns map to Subject and Message and stay unset when
        /// NULL.
        /// </summary>
        public static DashboardMonitor GetDashboardMonitor(Guid monitorId)
        {
            DashboardMonitor dashboardMonitor = null;
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetDashboardMonitor");
            db.AddInParameter(cmd, "@MonitorID", SqlDbType.UniqueIdentifier, monitorId);
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    dashboardMonitor = new DashboardMonitor(ObjectState.EXISTING);
                    dashboardMonitor.MonitorID = (Guid)reader["MonitorId"];

                    dashboardMonitor.Name = (string)reader["Name"];
                    dashboardMonitor.MonitorName = (string)reader["Name"];

                    if (reader["DefaultSubject"] != DBNull.Value)
                    {
                        dashboardMonitor.Subject = (string)reader["DefaultSubject"];
                    }
                    if (reader["DefaultMessage"] != DBNull.Value)
                    {
                        dashboardMonitor.Message = (string)reader["DefaultMessage"];
                    }
                    if (reader["ReservedWords"] != DBNull.Value)
                    {
                        dashboardMonitor.ReservedWords = (string)reader["ReservedWords"];
                    }
                }
                reader.Close();
            }
            return dashboardMonitor;
        }

        /// <summary>
        /// Returns null when the ID is not found. Name and Description may be NULL here. The stored
        /// properties XML is parsed by SetDBAlertMessagePropertiesFromXML, and LastModifiedDate
        /// must not be NULL.
        /// </summary>
        public static DashboardAlertMessage GetDashboardAlertMessage(Guid alertMessageId)
        {
            DashboardAlertMessage dashboardAlertMessage = null;
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetDashboardAlertMessage");
            db.AddInParameter(cmd, "@AlertMessageID", SqlDbType.UniqueIdentifier, alertMessageId);
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    dashboardAlertMessage = new DashboardAlertMessage(ObjectState.EXISTING);
                    dashboardAlertMessage.AlertMessageID = (Guid)reader["AlertMessageID"];
                    if (reader["Name"] != DBNull.Value)
                    {
                        dashboardAlertMessage.Name = (string)reader["Name"];
                    }
                    if (reader["Description"] != DBNull.Value)
                    {
                        dashboardAlertMessage.Description = (string)reader["Description"];
                    }
                    if (reader["DBAlertMessageProperties"] != DBNull.Value)
                    {
                        dashboardAlertMessage.SetDBAlertMessagePropertiesFromXML((string)reader["DBAlertMessageProperties"]);
                    }
                    dashboardAlertMessage.LastModifiedDate = (DateTime)reader["LastModifiedDate"];
                }
            }
            return dashboardAlertMessage;
        }

        /// <summary>
        /// Same mapping as the ID overload, except Name is cast directly and so must not be NULL.
        /// </summary>
        public static DashboardAlertMessage GetDashboardAlertMessage(string alertMessageName)
        {
            DashboardAlertMessage dashboardAlertMessage = null;
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetDashboardAlertMessageByName");
            db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, alertMessageName);
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    dashboardAlertMessage = new DashboardAlertMessage(ObjectState.EXISTING);
                    dashboardAlertMessage.AlertMessageID = (Guid)reader["AlertMessageID"];
                    dashboardAlertMessage.Name = (string)reader["Name"];
                    if (reader["Description"] != DBNull.Value)
                    {
                        dashboardAlertMessage.Description = (string)reader["Description"];
                    }
                    if (reader["DBAlertMessageProperties"] != DBNull.Value)
                    {
                        dashboardAlertMessage.SetDBAlertMessagePropertiesFromXML((string)reader["DBAlertMessageProperties"]);
                    }
                    dashboardAlertMessage.LastModifiedDate = (DateTime)reader["LastModifiedDate"];
                }
            }
            return dashboardAlertMessage;
        }

        /// <summary>
        /// Returns null when the ID is not found. Name and LastModifiedDate must not be NULL, and
        /// the properties XML is parsed only when present.
        /// </summary>
        public static DashboardAlertGroup GetDashboardAlertGroup(Guid alertGroupId)
        {
            DashboardAlertGroup dashboardAlertGroup = null;
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetDashboardAlertGroup");
            db.AddInParameter(cmd, "@AlertGroupID", SqlDbType.UniqueIdentifier, alertGroupId);
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    dashboardAlertGroup = new DashboardAlertGroup(ObjectState.EXISTING);
                    dashboardAlertGroup.AlertGroupID = (Guid)reader["AlertGroupID"];
                    dashboardAlertGroup.Name = (string)reader["Name"];
                    if (reader["Description"] != DBNull.Value)
                    {
                        dashboardAlertGroup.Description = (string)reader["Description"];
                    }
                    if (reader["DBAlertGroupProperties"] != DBNull.Value)
                    {
                        dashboardAlertGroup.SetDBAlertGroupPropertiesFromXML((string)reader["DBAlertGroupProperties"]);
                    }
                    dashboardAlertGroup.LastModifiedDate = (DateTime)reader["LastModifiedDate"];
                }
            }
            return dashboardAlertGroup;
        }

        /// <summary>
        /// Looks up the alert group by name with the same mapping as the ID overload.
        /// </summary>
        public static DashboardAlertGroup GetDashboardAlertGroup(string alertGroupName)
        {
            DashboardAlertGroup dashboardAlertGroup = null;
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetDashboardAlertGroupByName");
            db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, alertGroupName);
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    dashboardAlertGroup = new DashboardAlertGroup(ObjectState.EXISTING);
                    dashboardAlertGroup.AlertGroupID = (Guid)reader["AlertGroupID"];
                    dashboardAlertGroup.Name = (string)reader["Name"];
                    if (reader["Description"] != DBNull.Value)
                    {
                        dashboardAlertGroup.Description = (string)reader["Description"];
                    }
                    if (reader["DBAlertGroupProperties"] != DBNull.Value)
                    {
                        dashboardAlertGroup.SetDBAlertGroupPropertiesFromXML((string)reader["DBAlertGroupProperties"]);
                    }
                    dashboardAlertGroup.LastModifiedDate = (DateTime)reader["LastModifiedDate"];
                }
            }
            return dashboardAlertGroup;
        }

        /// <summary>
        /// Returns null when the ID is not found. The properties XML is parsed by
        /// SetDBNotificationGroupPropertiesFromXML when present.
        /// </summary>
        public static DashboardNotificationGroup GetDashboardNotificationGroup(Guid notifyGroupId)
        {
            DashboardNotificationGroup dashboardNotificationGroup = null;
            SqlDatabase db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("GetDashboardNotificationGroup");
            db.AddInParameter(cmd, "@NotificationGroupID", SqlDbType.UniqueIdentifier, notifyGroupId);
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    dashboardNotificationGroup = new DashboardNotificationGroup(ObjectState.EXISTING);
                    dashboardNotificationGroup.NotificationGroupID = (Guid)reader["NotificationGroupID"];
                    dashboardNotificationGroup.Name = (string)reader["Name"];
                    if (reader["Description"] != DBNull.Value)
                    {
                        dashboardNotificationGroup.Description = (string)reader["Description"];
                    }
                    if (reader["DBNotificationGroupProperties"] != DBNull.Value)
                    {
                        dashboardNotificationGroup.SetDBNotificationGroupPropertiesFromXML((string)reader["DBNotificationGroupProperties"]);
                    }
                    dashboardNotificationGroup.LastModifiedDate = (DateTime)reader["LastModifiedDate"];
                }
            }
            return dashboardNotificationGroup;
        }

        /// <summary>
        /// Returns true only when the insert reports exactly one affected row and the change log
        /// entry is written, both in one transaction. Any other outcome rolls back and returns
        /// false, and an exception rolls back and is rethrown. The connection is closed in every
        /// case.
        /// </summary>
        public static bool AddDashboardAlertMessage(DashboardAlertMessage alertMessage, string userName)
        {
            bool result = false;
            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("AddDashboardAlertMessage");
            db.AddInParameter(cmd, "@AlertMessageID", SqlDbType.UniqueIdentifier, alertMessage.AlertMessageID);
            // The stored Name comes from AlertMessageProperties.AlertMessageName, while the change
            // log entry below records alertMessage.Name.
            db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, alertMessage.AlertMessageProperties.AlertMessageName);
            db.AddInParameter(cmd, "@Description", SqlDbType.VarChar, alertMessage.Description);
            db.AddInParameter(cmd, "@DBAlertMessageProperties", SqlDbType.Xml, alertMessage.AlertMessageProperties.WriteConfigToXML());

            DbConnection dbConn = db.CreateConnection();
            dbConn.Open();
            DbTransaction trans = dbConn.BeginTransaction();
            try
            {
                // Since result starts false, this sets it to whether exactly one row was inserted.
                // Passing trans runs the insert in the same transaction as the log entry.
                result |= (db.ExecuteNonQuery(cmd, trans) == 1);

                ConfigurationChangeLogEntry log = new ConfigurationChangeLogEntry(userName,
                    ConfigObjectType.DashboardAlertMessage, alertMessage.AlertMessageID, alertMessage.Name,
                    OperationType.Add, String.Empty);
                // Both steps must succeed; a failed log entry undoes the insert through the
                // rollback below.
                result &= AddConfigurationChangeLog(log, trans);

                if (result)
                    trans.Commit();
                else
                {
                    trans.Rollback();
                    dbConn.Close();
                    return false;
                }
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                dbConn.Close();
            }
            return true;
        }

        /// <summary>
        /// Inserts an alert group and its change log entry in one transaction, with the same return
        /// and rollback rules as AddDashboardAlertMessage. The stored Name comes from
        /// AlertGroupProperties.AlertGroupName, while the log records alertGroup.Name.
        /// </summary>
        public static bool AddDashboardAlertGroup(DashboardAlertGroup alertGroup, string userName)
        {
            bool result = false;
            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("AddDashboardAlertGroup");
            db.AddInParameter(cmd, "@AlertGroupID", SqlDbType.UniqueIdentifier, alertGroup.AlertGroupID);
            db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, alertGroup.AlertGroupProperties.AlertGroupName);
            db.AddInParameter(cmd, "@Description", SqlDbType.VarChar, alertGroup.Description);
            db.AddInParameter(cmd, "@DBAlertGroupProperties", SqlDbType.Xml, alertGroup.AlertGroupProperties.WriteConfigToXML());

            DbConnection dbConn = db.CreateConnection();
            dbConn.Open();
            DbTransaction trans = dbConn.BeginTransaction();
            try
            {
                // True only when the insert affected exactly one row.
                result |= (db.ExecuteNonQuery(cmd, trans) == 1);

                ConfigurationChangeLogEntry log = new ConfigurationChangeLogEntry(userName,
                    ConfigObjectType.DashboardAlertGroup, alertGroup.AlertGroupID, alertGroup.Name,
                    OperationType.Add, String.Empty);
                result &= AddConfigurationChangeLog(log, trans);

                if (result)
                    trans.Commit();
                else
                {
                    trans.Rollback();
                    dbConn.Close();
                    return false;
                }
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                dbConn.Close();
            }
            return true;
        }

        /// <summary>
        /// Inserts a notification group and its change log entry in one transaction, with the same
        /// return and rollback rules as the other Add methods. The stored Name comes from
        /// NotificationGroupProperties.NotificationGroupName.
        /// </summary>
        public static bool AddDashboardNotificationGroup(DashboardNotificationGroup notifyGroup, string userName)
        {
            bool result = false;
            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("AddDashboardNotificationGroup");
            db.AddInParameter(cmd, "@NotificationGroupID", SqlDbType.UniqueIdentifier, notifyGroup.NotificationGroupID);
            db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, notifyGroup.NotificationGroupProperties.NotificationGroupName);
            db.AddInParameter(cmd, "@Description", SqlDbType.VarChar, notifyGroup.Description);
            db.AddInParameter(cmd, "@DBNotificationGroupProperties", SqlDbType.Xml, notifyGroup.NotificationGroupProperties.WriteConfigToXML());

            DbConnection dbConn = db.CreateConnection();
            dbConn.Open();
            DbTransaction trans = dbConn.BeginTransaction();
            try
            {
                // True only when the insert affected exactly one row.
                result |= (db.ExecuteNonQuery(cmd, trans) == 1);

                ConfigurationChangeLogEntry log = new ConfigurationChangeLogEntry(userName,
                    ConfigObjectType.DashboardNotificationGroup, notifyGroup.NotificationGroupID, notifyGroup.Name,
                    OperationType.Add, String.Empty);
                result &= AddConfigurationChangeLog(log, trans);

                if (result)
                    trans.Commit();
                else
                {
                    trans.Rollback();
                    dbConn.Close();
                    return false;
                }
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                dbConn.Close();
            }
            return true;
        }

        /// <summary>
        /// Any status from the timestamp check other than Success is returned before a connection
        /// is opened, so nothing is written. Otherwise the update and its Modify log entry run in
        /// one transaction. It returns Fail if the update does not affect exactly one row or the
        /// log entry fails, and Success after commit.
        /// </summary>
        public static CRUDOperationStatus UpdateDashboardAlertMessage(DashboardAlertMessage alertMessage, string userName)
        {
            CRUDOperationStatus checkStatus = CheckDBAlertMessageTimeStamp(alertMessage);
            if (checkStatus != CRUDOperationStatus.Success)
            {
                return checkStatus;
            }
            
            SqlDatabase db = GetDatabase();
            bool result = false;
            DbConnection dbConn = db.CreateConnection();
            dbConn.Open();
            DbTransaction trans = dbConn.BeginTransaction();
            try
            {
                DbCommand cmd = db.GetStoredProcCommand("UpdateDashboardAlertMessage");
                db.AddInParameter(cmd, "@AlertMessageID", SqlDbType.UniqueIdentifier, alertMessage.AlertMessageID);
                // Unlike AddDashboardAlertMessage, the stored Name is alertMessage.Name rather
                // than the properties' AlertMessageName.
                db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, alertMessage.Name);
                db.AddInParameter(cmd, "@Description", SqlDbType.VarChar, alertMessage.Description);
                db.AddInParameter(cmd, "@DBAlertMessageProperties", SqlDbType.Xml, alertMessage.AlertMessageProperties.WriteConfigToXML());
                result |= (db.ExecuteNonQuery(cmd, trans) == 1);

                // The log detail is the modified-data text plus " updated", e.g. "Description"
                // becomes "Description updated".
                string modifiedData = (alertMessage.ModifiedData + " updated");
                ConfigurationChangeLogEntry log = new ConfigurationChangeLogEntry(userName,
                    ConfigObjectType.DashboardAlertMessage, alertMessage.AlertMessageID, alertMessage.Name,
                    OperationType.Modify, modifiedData);
                // A failed log entry makes result false, which rolls back the update below.
                result &= AddConfigurationChangeLog(log, trans);

                if (result)
                    trans.Commit();
                else
                {
                    trans.Rollback();
                    dbConn.Close();
                    return CRUDOperationStatus.Fail;
                }
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                dbConn.Close();
            }
            return CRUDOperationStatus.Success;
        }
        #endregion
    }
}
