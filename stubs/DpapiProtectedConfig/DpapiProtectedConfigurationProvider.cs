// Stand-in for Windows DPAPI protected configuration (System.Configuration.DpapiProtectedConfigurationProvider),
// which Mono leaves unimplemented. Registered under the name DataProtectionConfigurationProvider in a program's
// configProtectedData; it encrypts a section's XML with ProtectedData, which Mono implements.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace DpapiProtectedConfig
{
    public sealed class DpapiProtectedConfigurationProvider : ProtectedConfigurationProvider
    {
        DataProtectionScope scope = DataProtectionScope.LocalMachine;
        byte[] entropy;

        public override void Initialize(string name, NameValueCollection config)
        {
            string machine = config["useMachineProtection"], keyEntropy = config["keyEntropy"];
            config.Remove("useMachineProtection");
            config.Remove("keyEntropy");
            base.Initialize(name, config);
            if (!string.IsNullOrEmpty(machine) && !bool.Parse(machine))
                scope = DataProtectionScope.CurrentUser;
            if (!string.IsNullOrEmpty(keyEntropy))
                entropy = Encoding.Unicode.GetBytes(keyEntropy);
        }

        public override XmlNode Encrypt(XmlNode node)
        {
            byte[] data = ProtectedData.Protect(Encoding.Unicode.GetBytes(node.OuterXml), entropy, scope);
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml("<EncryptedData><CipherData><CipherValue>" + Convert.ToBase64String(data)
                + "</CipherValue></CipherData></EncryptedData>");
            return doc.DocumentElement;
        }

        // .NET hands in the EncryptedData element, Mono the document that holds it.
        public override XmlNode Decrypt(XmlNode encryptedNode)
        {
            // Unlike .NET's provider, which throws unless the node it gets is an element named
            // EncryptedData, this one does not check the node's name or kind and reads the first
            // CipherData/CipherValue found anywhere below it.
            XmlNode cipher = encryptedNode.SelectSingleNode("descendant::CipherData/CipherValue");
            if (cipher == null)
                throw new ConfigurationErrorsException("No CipherData/CipherValue in the encrypted section.");
            byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(cipher.InnerText), entropy, scope);
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(Encoding.Unicode.GetString(data));
            return doc.DocumentElement;
        }
    }
}
