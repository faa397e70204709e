/*
 * Reads and writes a BranchClientRegistration as an XML file whose location RegistrationManager
 * derives from the install settings' configuration path. The path is recomputed on every call, so
 * changing InstallSettings redirects later reads and writes.
 */
using System.IO;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Utility;
using Syrinex.Direct.Client;
using System.Xml.Serialization;

namespace Syrinex.Direct.Branch.ClientService
{
    public class BranchClientRegistrationFileReader : IReaderWriter<BranchClientRegistration>
    {
        public Syrinex.Direct.Configuration.BranchClientInstallSettings InstallSettings { get; private set; }

        public BranchClientRegistrationFileReader(Syrinex.Direct.Configuration.BranchClientInstallSettings installSettings)
        {
            InstallSettings = installSettings;
        }

        #region IReader<BranchClientRegistration> Members

        public bool CanRead
        {
            // Only checks that the file exists, so a file that is present but not valid XML still
            // reports true.
            get { return File.Exists(GetResolvedPath()); }
        }

        public BranchClientRegistration Read()
        {
            if (!File.Exists(GetResolvedPath()))
            {
                // A missing file gives null rather than an exception, so callers must check the
                // result.
                return null;
            }

            return XmlFactory.FromFile<BranchClientRegistration>(GetResolvedPath());
        }

        public void Write(BranchClientRegistration t)
        {
            var serializer = new XmlSerializer(typeof(BranchClientRegistration));
            // FileMode.Create truncates any existing file, so each write replaces the whole
            // registration.
            using (var fs = File.Open(this.GetResolvedPath(), FileMode.Create, FileAccess.Write))
            {
                serializer.Serialize(fs, t);
                fs.Close();
            }
        }
        #endregion

        private string GetResolvedPath()
        {
            return RegistrationManager.GetRegistrationPath(InstallSettings.ConfigurationPath);
        }
    }
}
