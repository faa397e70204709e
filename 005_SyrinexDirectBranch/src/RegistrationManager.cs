/*
 * Handles a branch client's registration: it obtains a registration from the manager's adapter,
 * saves it as XML in ClientReg.xml under the manager's config directory, and reads it back later.
 * Reading does more than deserialize. It sets the manager's sequence prefix, derives the sequence
 * limits from the device-ID length, and sets the capture run's default device ID. Registering and
 * saving are separate calls, so a new registration stays in memory until CacheRegistration writes
 * it.
 */
using System;
using System.Xml.Serialization;
using Syrinex.Direct.DepositGateway.Configuration;
using System.Security.Cryptography;
using Syrinex.EvvaDex.Extensions;
using Syrinex.Direct.Client;
using System.IO;
using Syrinex.Direct.Configuration;
using DeviceConfiguration = Syrinex.Direct.Configuration.DeviceConfiguration;

namespace Syrinex.Direct.Branch
{
    public class RegistrationManager
    {
        private BranchManager _mgr;
        /// <summary>
        /// A single serializer for BranchClientRegistration, used both to write and to read the
        /// file.
        /// </summary>
        private XmlSerializer _serializer;
        public static BranchClientRegistration _clientRegistration = null;
        /// <summary>
        /// Fixed at construction from the manager's ConfigDirectory, so later directory changes do
        /// not affect this instance.
        /// </summary>
        private string _regPath = string.Empty;

        public RegistrationManager(BranchManager mgr)
        {
            _mgr = mgr;
            _serializer = new XmlSerializer(typeof(BranchClientRegistration));
            _regPath = RegistrationManager.GetRegistrationPath(_mgr.ConfigDirectory);
        }


        public static BranchClientRegistration ClientRegistration
        {
                get
                {
                    return _clientRegistration;
                }
                set 
                {
                    _clientRegistration = value;
                }
        }

        /// <summary>
        /// Stores the result only in the static ClientRegistration property and writes nothing to
        /// disk.
        /// </summary>
        public static void RegisterClient(BranchManager mgr, Guid scannerId, Int32 deviceId, int deviceIdLength)
        {
            
            RegistrationManager regMgr = new RegistrationManager(mgr);
            ClientRegistration = regMgr.RegisterClient(scannerId, deviceId, deviceIdLength);
            
        }

        /// <summary>
        /// Only checks that the file exists and does not read or validate its contents.
        /// </summary>
        public static bool IsRegistered(string configPath)
        {
            return File.Exists(RegistrationManager.GetRegistrationPath(configPath.ThrowIfNotValidFolderPath()));
        }

        public static string GetRegistrationPath(string baseDirectory)
        {
            return Path.Combine(baseDirectory.ThrowIfNotValidFolderPath(), "ClientReg.xml");
        }

        /// <summary>
        /// Passes the local host name and Guid.Empty to the adapter, then overwrites the device and
        /// scanner fields on the returned object.
        /// </summary>
        public BranchClientRegistration RegisterClient(Guid scannerId, Int32 deviceId, int deviceIdLength)
        {
            String hostName = WinAPI.GetHostName();
            BranchClientRegistration reg = _mgr.Adapter.RegisterBranchClient(hostName, Guid.Empty, scannerId);
            reg.DeviceId = deviceId;
            reg.ScannerId = scannerId;
            reg.DeviceIdLength = deviceIdLength;
            return reg;
        }

        /// <summary>
        /// FileMode.Create truncates any existing file, so each call replaces the previous cached
        /// registration.
        /// </summary>
        public void CacheRegistration(BranchClientRegistration reg)
        {
            using (Stream stream = File.Open(_regPath, FileMode.Create, FileAccess.Write))
            {
                _serializer.Serialize(stream, reg);
                stream.Close();
            }
        }

        public bool IsRegistered()
        {

            return File.Exists(_regPath);

        }

        /// <summary>
        /// Each file is checked separately, so a missing registration file does not stop the
        /// sequence file from being deleted.
        /// </summary>
        public void DeleteRegistration()
        {
            //Deletes the registration and the currentSequence

            if (File.Exists(_regPath))
            {
                File.Delete(_regPath);
            }

            string sequenceFile = Path.Combine(_mgr.ConfigDirectory, "CurrentSequence.bin");

            if (File.Exists(sequenceFile))
            {
                File.Delete(sequenceFile);
            }

        }

        /// <summary>
        /// The sequence gets the digits left over from 15 after the device ID. For example,
        /// deviceIdLength 6 and increment 1 give SequenceLength 9, Max 10^9 - 1 = 999,999,999 and
        /// Warn 10^9 - 10^8 = 900,000,000.
        /// </summary>
        private void CopyToDeviceConfig(DeviceConfiguration deviceConfig, int deviceIdLength, Scanner scanner)
        {
           
                int scanSequenceLength = 15 - deviceIdLength;
                int increment = (int)deviceConfig.SequenceConfiguration.Increment;
                deviceConfig.SequenceConfiguration.SequenceLength = scanSequenceLength;
                deviceConfig.SequenceConfiguration.Max = Math.Pow(10, scanSequenceLength) - increment;
                deviceConfig.SequenceConfiguration.Warn = Math.Pow(10, scanSequenceLength) - Math.Pow(10, scanSequenceLength - 1);
                ConfigurationConverter.CopyToDeviceConfiguration(deviceConfig, scanner);
            
        }

        /// <summary>
        /// Opens reg file and loads the BranchClientRegistration object.
        /// </summary>
        public BranchClientRegistration ReadRegistration()
        {
            BranchClientRegistration clientReg = null;

             using (Stream stream = File.OpenRead(_regPath))
            {
                clientReg = (BranchClientRegistration)_serializer.Deserialize(stream);
            }

            // Must be set before the default device ID below, which is built from this prefix.
            _mgr.SequencePrefix = (double)clientReg.GetConfiguredPrefix();

            if (clientReg.DeviceId == 0)
            {
              //for backwards compatibility
              clientReg.DeviceIdLength = 6;
            }

            Scanner scanner = Scanner.FindScanner(clientReg.ScannerId, _mgr.Configs.BranchConfig.Scanners);
            CopyToDeviceConfig(_mgr.DeviceConfiguration, clientReg.DeviceIdLength, scanner);


            //now the default device id is a string because we pad it with zeros to make it the right length

            CaptureRun.DefaultDeviceId = _mgr.SequencePrefix.ToString();
                
            // The width 15 - SequenceLength equals the device-ID length set by CopyToDeviceConfig.
            // For example, prefix 42 with length 6 gives "000042". A longer prefix is not
            // truncated.
            CaptureRun.DefaultDeviceId = CaptureRun.DefaultDeviceId.PadLeft(15 - _mgr.DeviceConfiguration.SequenceConfiguration.SequenceLength, '0');
         

            return clientReg;

        }

    }
}
