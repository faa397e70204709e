/*
 * Validates user credentials against a system of record supplied by a subclass through
 * MasterValidate, and keeps an encrypted on-disk cache of successful logins to fall back on when
 * that system can't be reached. The cache lives in _credentialList in memory; every change
 * rewrites the whole file by serializing the list to XML and protecting it with ProtectedData, and
 * setting CacheDirectory or CacheFileName reloads the list from the file. Records are matched by
 * user name ignoring case and expire after CacheLifeHours unless that is zero.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Direct.Security
{
	public abstract class GateKeeperBase
	{
		/// <summary>
		/// Used to store the on-disk encrypted cache of user credentials
		/// </summary>
		private List<CredentialCacheRecord> _credentialList = new List<CredentialCacheRecord>();

		/// <summary>
		/// Number of hours a cached credential remains valid; zero means it never expires.
		/// </summary>
		private double _cacheLifeHours = 24.0;

        private string _fileName = "Credentials.bin";

        /// <summary>
        /// Empty by default, so Path.Combine yields just the file name and the cache file is
        /// resolved against the process's current directory.
        /// </summary>
        private string _path = string.Empty;

        public string CacheFileName
        {
            get { return _fileName; }
            set 
            {
                // Validation runs before the reload; the reload clears the in-memory list and, if
                // the file at the new path can't be read, leaves it empty.
                _fileName = value.ThrowIfNotValidFileName();
                LoadCredentialList();
            }
        }

        public double CacheLifeHours
        {
            get { return _cacheLifeHours; }
            set
            {
                _cacheLifeHours = value;
            }
        }

        public string CacheDirectory
        {
            get { return _path; }
            set
            {
                // Setting CacheDirectory and CacheFileName one after the other loads twice; the
                // first load uses the other setting's current value.
                _path = value.ThrowIfNotValidFolderPath();
                LoadCredentialList();
            }
        }

        /// <summary>
        /// When false, the cache stores and checks the hash of an empty string instead of the
        /// password, so offline login depends on the user name alone.
        /// </summary>
        private bool _requirePasswordForOffline = true;

        public bool RequirePasswordForOffline
        {
            get { return _requirePasswordForOffline; }
            set { _requirePasswordForOffline = value; }
        }

		protected DataProtectionScope ProtectionScope = DataProtectionScope.CurrentUser;
		private byte[] _entropy;

		/// <summary>
		/// Built lazily from the runtime type's full name, so each subclass protects the file with
		/// different entropy and Unprotect fails on a file written by another subclass type.
		/// </summary>
		private byte[] Entropy
		{
			get
			{
				if (_entropy == null)
				{
					string entropy = this.GetType().ToString();
					_entropy = Encoding.UTF8.GetBytes(entropy);
				}
				return _entropy;
			}
		}

		private string _username;

		public virtual string Username
		{
			get { return _username; }
			set { _username = value; }
		}

		private string _password;

		public virtual string Password
		{
			get { return _password; }
			set { _password = value;}
		}

		/// <summary>
		/// Online path: a Valid result is cached and returned, a Locked result removes the user's
		/// cached record, other statuses are returned unchanged. Offline path: a
		/// CredentialValidationException triggers a check against the cache; success returns a
		/// UserInfo marked Valid with the cached privileges, failure rethrows the original
		/// exception. Other exceptions are not caught.
		/// </summary>
		public UserInfo ValidateCredentials(string username, string pwd)
		{
			UserInfo userInfo = new UserInfo();
			
			try
			{
				userInfo = MasterValidate(username, pwd);

				if (userInfo.Status == UserStatus.Valid)
				{
					// A user who must change the password is cached only when CacheLifeHours is
					// zero; otherwise nothing is cached and any earlier record stays as it was.
					if ((userInfo.PasswordState != PasswordState.MustChange) || (userInfo.PasswordState == PasswordState.MustChange && this._cacheLifeHours == 0))
					{
                        CacheCredentials(username, this._requirePasswordForOffline ? pwd : string.Empty, userInfo);
					}
					return userInfo;
				}
				else if (userInfo.Status == UserStatus.Locked)
				{
					RemoveUserFromCache(username);
				}
			}
			catch (CredentialValidationException)
			{
				// couldn't communicate with system of record
                if (ValidateFromCache(username, this._requirePasswordForOffline ? pwd : string.Empty))
				{
					// userInfo here is still the new UserInfo from the first line, since
					// MasterValidate threw before assigning.
					userInfo.Status = UserStatus.Valid;
					userInfo.Privileges = GetUsersCachedPrivileges(username);
					return userInfo;
				}
				else
				{
					throw;
				}
			}

			return userInfo;
		}

		public abstract PasswordChangeInfo ChangeUserPassword(string username, string oldPwd, string newPwd);

		protected abstract UserInfo MasterValidate(string username, string pwd);

		public virtual void ClearCredentialCache(string username)
		{
			RemoveUserFromCache(username);
		}

        public virtual void ClearCredentialCache()
        {
            string fileName = Path.Combine(CacheDirectory, CacheFileName);
            // Removes the file and empties the in-memory list.
            _credentialList.Clear();
            // The list is cleared first, so it is already empty if File.Delete throws.
            File.Delete(fileName);
        }

		/// <summary>
		/// Does nothing here; a subclass may override it.
		/// </summary>
		public virtual void UpdateServiceUserPassword(string newPassword) 
		{
		}

        #region Filesystem cache handling

        protected virtual void CacheCredentials(string username, string pwd)
        {
            // Privileges come from a default-constructed UserInfo.
            CacheCredentials(username, pwd, new UserInfo());
        }

		/// <summary>
		/// The new record replaces one whose user name matches ignoring case, so this path keeps
		/// one record per user; the whole list is then written to disk, and a write failure throws
		/// to the caller with the in-memory list already changed.
		/// </summary>
		protected virtual void CacheCredentials(string username, string pwd, UserInfo userInfo)
		{
			CredentialCacheRecord cr = new CredentialCacheRecord(username, pwd, userInfo.Privileges);
            int ndx = this.IndexOf(username);

            //Add or Update
            if (ndx < 0)
            {
                _credentialList.Add(cr);
            }
            else
            {
                _credentialList[ndx] = cr;
            }
			this.SaveCredentialList();
		}

        /// <summary>
        /// Zero means no expiry; otherwise a record expires once the current time passes CacheTime
        /// plus the life, e.g. cached at 08:00 with 24 hours it is valid until 08:00 the next day.
        /// </summary>
        private bool IsExpired(CredentialCacheRecord record)
        {
            if (this._cacheLifeHours == 0.0)
            {
                return false;
            }
            else
            {
                DateTime now = DateTime.Now;
                return (now.CompareTo(record.CacheTime.AddHours(_cacheLifeHours)) > 0);
            }
        }

        private int IndexOf(string username)
        {
            // Uses culture-sensitive ToUpper and returns the first match or -1; a null username,
            // or a record with a null Username, throws NullReferenceException.
            string upperUserName = username.ToUpper();
            for (int i = 0; i < this._credentialList.Count; ++i)
            {
                CredentialCacheRecord ccr = this._credentialList[i];
                if (ccr.Username.ToUpper().Equals(upperUserName))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// A hit that has expired is removed and the file rewritten before false is returned.
        /// </summary>
        private bool IsCached(string username)
        {
            int ndx = this.IndexOf(username);
            if (ndx >= 0)
            {
                var record = this._credentialList[ndx];
                if (!this.IsExpired(record))
                {
                    return true;
                }
                else
                {
                    this._credentialList.RemoveAt(ndx);
                    this.SaveCredentialList();
                }
            }
            return false;
        }

		/// <summary>
		/// Returns false whether or not a record was removed; the file is rewritten only when one
		/// was.
		/// </summary>
		protected virtual bool RemoveUserFromCache(string username)
		{
			int ndx = IndexOf(username);
            if (ndx >= 0)
			{
                _credentialList.RemoveAt(ndx);
				this.SaveCredentialList();
			}
			return false;
		}

        #endregion

        #region XML Serialization
        /// <summary>
        /// Wraps the list in a CredentialArchive tagged with CurrentVersion, serializes it to XML
        /// in memory and protects the bytes with the type-based entropy and ProtectionScope.
        /// </summary>
        private byte[] GetEncryptedCache()
		{
			byte[] cipherBytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                new XmlSerializer(typeof(CredentialArchive)).Serialize(
                    ms, new CredentialArchive()
                            {
                                Credentials = this._credentialList,
                                Version = CredentialArchive.CurrentVersion
                            });
                cipherBytes = ProtectedData.Protect(ms.ToArray(), this.Entropy, this.ProtectionScope);
            }
			return cipherBytes;
		}

		/// <summary>
		/// Returns the record's own list, not a copy, or null when the user has no record; expiry
		/// is not checked here.
		/// </summary>
		public List<string> GetUsersCachedPrivileges(string username)
		{
			int ndx = IndexOf(username);

			if (ndx >= 0)
			{
				CredentialCacheRecord record = _credentialList[ndx];
				return record.Privileges;
			}
			else
            {
                return null;
			}
		}
		
		/// <summary>
		/// Unprotect runs outside the try, so a file protected with other entropy or scope throws
		/// out of this method. The archive format is tried first; any failure falls back to reading
		/// a bare CredentialCacheRecord array, and if that fails too the exception propagates.
		/// </summary>
		private void SetEncryptedCredentials(byte[] cipherBytes)
		{
			byte[] tmp = ProtectedData.Unprotect(cipherBytes, this.Entropy, this.ProtectionScope);
            XmlRootAttribute root = new XmlRootAttribute();
            // Matches the root element name the serializer in GetEncryptedCache writes by default
            // for CredentialArchive, so the two must stay in step.
            root.ElementName = CredentialArchive.RootElementName;
            root.IsNullable = true;
            try
            {
                using (MemoryStream ms = new MemoryStream(tmp)) // the newer version
                {
                    CredentialArchive archive = (CredentialArchive)(new XmlSerializer(typeof(CredentialArchive), root).Deserialize(ms));
                    this._credentialList.Clear();
                    this._credentialList.AddRange(archive.Credentials);
                }
            }
            catch (Exception)
            {
                using (MemoryStream ms = new MemoryStream(tmp)) // the older version
                {
                    CredentialCacheRecord[] records = (CredentialCacheRecord[])(new XmlSerializer(typeof(CredentialCacheRecord[])).Deserialize(ms));
                    this._credentialList.Clear();
                    this._credentialList.AddRange(records);
                }
            }
		}

		#endregion

		#region file i/o methods
		private void SaveCredentialList()
		{
			byte[] cipherBytes = this.GetEncryptedCache();
			this.SaveEncryptedCredentials(cipherBytes);
		}

		private void SaveEncryptedCredentials(byte[] cipherBytes)
		{
            string fileName = Path.Combine(CacheDirectory, CacheFileName);
            // FileMode.Create truncates an existing file, so each save replaces the whole cache.
            using (FileStream fo = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{
				fo.Write(cipherBytes, 0, cipherBytes.Length);
			}
		}

		/// <summary>
		/// Clears first, so any failure (missing file, unreadable data) leaves an empty cache; the
		/// error is only written to Trace.
		/// </summary>
		private void LoadCredentialList()
		{
            try
            {
                this._credentialList.Clear();
                byte[] cipherBytes = this.ReadEncryptedCredentials();
                this.SetEncryptedCredentials(cipherBytes);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(new ApplicationException("Cannot load cached credentials", ex));
            }
		}

		private byte[] ReadEncryptedCredentials()
		{
            string fileName = Path.Combine(CacheDirectory, CacheFileName);
            // A missing file throws FileNotFoundException here, which LoadCredentialList catches.
            using(var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				byte[] cipherBytes = new byte[fs.Length];
                fs.Read(cipherBytes, 0, (int)fs.Length);
				return cipherBytes;
			}
		}
		#endregion

		#region internals
		/// <summary>
		/// An expired record is removed and saved, and the check fails; otherwise the SHA-512 of
		/// pwd must equal the stored hash byte for byte.
		/// </summary>
		private bool ValidateFromCache(string username, string pwd)
		{
			int ndx = this.IndexOf(username);

			if (ndx >= 0)
			{
				CredentialCacheRecord record = _credentialList[ndx];

				if (IsExpired(record))
				{
					_credentialList.RemoveAt(ndx);
					SaveCredentialList();
				}
				else
				{
					byte[] hash = ComputeHash(pwd);
					return HashMatch(hash, record.PasswordHash);
				}
			}

			return false;
        }

        #endregion
		
		/// <summary>
		/// Lengths are compared first; SHA-512 hashes are 64 bytes.
		/// </summary>
		static bool HashMatch(byte[] firstHash, byte[] secondHash)
		{
			if (firstHash.Length != secondHash.Length)
				return false;

			for (int ndx = 0; ndx < firstHash.Length; ++ndx)
			{
				if (firstHash[ndx] != secondHash[ndx])
					return false;
			}

			return true;
		}

		/// <summary>
		/// Hashes the UTF-8 bytes of str with SHA-512 (CNG implementation), giving 64 bytes; a null
		/// str throws from GetBytes. CredentialCacheRecord calls it too, so stored and checked
		/// hashes are made the same way.
		/// </summary>
		internal static byte[] ComputeHash(string str)
		{
			using (SHA512 md = new SHA512Cng())
			{
				byte[] data = Encoding.UTF8.GetBytes(str);
				byte[] hash = md.ComputeHash(data);
				return hash;
			}
        }

        /// <summary>
        /// On-disk form of the cache; Version is written on save but the load path does not read
        /// it.
        /// </summary>
        public class CredentialArchive
        {
            public const string CurrentVersion = "14";
            public const string RootElementName = "CredentialArchive";
            public List<CredentialCacheRecord> Credentials;
            public string Version;
        }
    }
}
