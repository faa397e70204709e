// Stand-in for the capture engine server's shared cache (no file of this tree holds the server): the install
// settings, the cache that the gateway configuration provider fills, and the gate keeper of the service user.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Security.Access;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.CaptureServer
{
    public class CaptureEngineCache : IDisposable
    {
        public static CaptureEngineCache Instance { get; set; }

        public CaptureEngineCache(CaptureEngineInstallSettings installSettings)
        {
            InstallSettings = installSettings;
            Cache = Hashtable.Synchronized(new Hashtable());
            GateKeeper = new GateKeeper(installSettings);
        }

        public CaptureEngineInstallSettings InstallSettings { get; private set; }
        public IDictionary Cache { get; private set; }
        public GateKeeper GateKeeper { get; private set; }

        /// <summary>
        /// The service user of the branch proxy from the "Credentials" entry ("name,password") of the branchProxyConfig
        /// section, with the password encrypted for that user as the settings keep it; without the entry the settings
        /// keep their own.
        /// </summary>
        public static void CopyBranchProxyCredentialsTo(CaptureEngineInstallSettings settings)
        {
            var section = ConfigurationManager.GetSection("branchProxyConfig") as NameValueCollection;
            string credentials = section == null ? null : section["Credentials"];
            if (string.IsNullOrEmpty(credentials)) return;
            int comma = credentials.IndexOf(',');
            settings.BranchProxyIdentity = credentials.Substring(0, comma);
            settings.BranchProxyPassword = EncryptDecryptPassword.GetEncryptedPassword(settings.BranchProxyIdentity, credentials.Substring(comma + 1));
        }

        public void Clear()
        {
            Cache.Clear();
        }

        public void Dispose()
        {
            Cache.Clear();
        }
    }
}

namespace Syrinex.Direct.Security.Access
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using Syrinex.Direct.CaptureServer;

    /// <summary>Keeps the service user of the install settings among the capture engine's users (Users.xml of the data folder).</summary>
    public class GateKeeper
    {
        private readonly CaptureEngineInstallSettings _settings;

        public GateKeeper(CaptureEngineInstallSettings settings)
        {
            _settings = settings;
        }

        /// <summary>The service user's new password (encrypted for that user), where the engine holds the user.</summary>
        public void UpdateServiceUserPassword(string encryptedPassword)
        {
            string path = Path.Combine(_settings.DataCachePath, "Users.xml");
            if (!File.Exists(path)) return;
            var serializer = new XmlSerializer(typeof(List<CaptureServerUser>));
            List<CaptureServerUser> users;
            using (var s = File.OpenRead(path)) users = (List<CaptureServerUser>)serializer.Deserialize(s);
            CaptureServerUser user = users.FirstOrDefault(u => string.Equals(u.Name, _settings.BranchProxyIdentity, StringComparison.OrdinalIgnoreCase));
            if (user == null) return;
            user.Password = EncryptDecryptPassword.GetDecryptedPassword(user.Name, encryptedPassword);
            using (var s = File.Create(path)) serializer.Serialize(s, users);
        }
    }
}
