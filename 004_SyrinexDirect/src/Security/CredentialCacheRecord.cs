/*
 * One cached login: the user name, the SHA-512 hash of the password from
 * GateKeeperBase.ComputeHash, the local time it was cached and the user's privileges.
 * GateKeeperBase serializes a list of these into its encrypted cache file and checks CacheTime
 * against its CacheLifeHours.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Data.SqlClient;

namespace Syrinex.Direct.Security
{
    [Serializable]
    public class CredentialCacheRecord
    {
        public CredentialCacheRecord()
        {
        }

        /// <summary>
        /// CacheTime is DateTime.Now, local time, which is what IsExpired compares against;
        /// Privileges stays null with this constructor.
        /// </summary>
        public CredentialCacheRecord(string username, string password)
            : this()
        {
            Username = username;
            // Only the hash is kept; an empty password, passed when offline passwords are not
            // required, is hashed the same way.
            PasswordHash = GateKeeperBase.ComputeHash(password);
            CacheTime = DateTime.Now;
        }

        public CredentialCacheRecord(string username, string password, List<string> privileges)
            : this()
        {
            Username = username;
            PasswordHash = GateKeeperBase.ComputeHash(password);
            Privileges = privileges;
            CacheTime = DateTime.Now;
        }

        public string _username;

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public byte[] _passwordHash;

        public byte[] PasswordHash
        {
            get { return _passwordHash; }
            set { _passwordHash = value; }
        }

        public DateTime _cacheTime;

        public DateTime CacheTime
        {
            get { return _cacheTime; }
            set { _cacheTime = value; }
        }

        private List<string> _privileges;

        public List<string> Privileges
        {
            get { return _privileges; }
            set { _privileges = value; }
        }
    }
}
