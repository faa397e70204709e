// Stand-in for the capture engine server's manager and data layer that the upload service (024) calls (no file of
// this tree holds the server). Plain: it works on the data folder that CaptureEngineService keeps (the install
// settings' DataCachePath): closed runs in Runs, registered ones in Registered, locks in Locks, the branch
// configuration in BranchConfiguration.xml. Messages for the gateway are the files of Messages, requests for the
// engine those of Messages/Pending; an upload is recorded in Uploaded (runs), in the run's items (TransmissionGuid)
// and in Messages/Sent. The connection and transaction the callers hand in are not used.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Syrinex.Direct.CaptureServer.Contract;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.CaptureServer
{
    public class CaptureServerManager
    {
        public CaptureServerManager(CaptureEngineInstallSettings installSettings)
        {
            InstallSettings = installSettings;
            DataLayer = new CaptureServerDataLayer(installSettings.DataCachePath);
        }

        public CaptureEngineInstallSettings InstallSettings { get; private set; }
        public CaptureServerDataLayer DataLayer { get; private set; }
        public int SqlCommandTimeout { get; set; }

        /// <summary>Closed runs not yet uploaded, held since before the cut-off or marked for upload.</summary>
        public IEnumerable<CaptureRun> GetTransmittableCaptureRuns(DateTime selectDateTime, string userName)
        {
            return DataLayer.Transmittable().Where(f => File.GetLastWriteTime(f) <= selectDateTime || DataLayer.MarkedForUpload(f))
                .Select(CaptureServerDataLayer.Read<CaptureRun>).ToList();
        }

        public IEnumerable<CaptureRun> GetTransmittableBranchCaptureRuns(DateTime selectDateTime, string branchName, string userName)
        {
            return GetTransmittableCaptureRuns(selectDateTime, userName).Where(r => string.Equals(r.BranchName, branchName, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        public IEnumerable<CaptureRun> GetSubmittedAndTransmittingCaptureRuns()
        {
            return DataLayer.Transmittable().Select(CaptureServerDataLayer.Read<CaptureRun>).ToList();
        }

        /// <summary>The run as XML (IsLocked from its lock), or null when it is not held.</summary>
        public XmlElement GetCaptureRunXml(Guid runId, string userName)
        {
            CaptureRun run = DataLayer.FindRun(runId);
            if (run == null) return null;
            run.IsLocked = File.Exists(DataLayer.PathOf("Locks", runId + ".txt"));
            return run.ToXmlElement();
        }

        /// <summary>Success when the lock is taken or released; InProgress while another user holds it.</summary>
        public LockCaptureRunResponseCodes LockCaptureRun(Guid runId, bool locked, string userName)
        {
            if (DataLayer.FindRun(runId) == null) return LockCaptureRunResponseCodes.NotFound;
            string path = DataLayer.PathOf("Locks", runId + ".txt");
            if (locked && File.Exists(path) && !string.Equals(File.ReadAllText(path), userName, StringComparison.OrdinalIgnoreCase))
                return LockCaptureRunResponseCodes.InProgress;
            if (locked) File.WriteAllText(path, userName);
            else File.Delete(path);
            return LockCaptureRunResponseCodes.Success;
        }

        /// <summary>Messages of the stage not yet sent: PendingTransmittalToCentralDepository for the gateway, Pending for the engine.</summary>
        public List<MessageTransmission> GetTransmittableMessages(ProcessingStage stage, string userName)
        {
            string dir = stage == ProcessingStage.Pending ? Path.Combine("Messages", "Pending") : "Messages";
            return DataLayer.Files(dir).Select(DataLayer.ReadMessage).Where(m => m != null && m.Content != null && !DataLayer.Sent(m.Content.Id)).ToList();
        }

        /// <summary>Queues a message for the gateway.</summary>
        public void SubmitMessage(MessageTransmission transmission)
        {
            DataLayer.WriteMessage("Messages", transmission);
        }

        /// <summary>Deposits of the runs held: registered ones in process, closed ones not uploaded submitted.</summary>
        public IEnumerable<CaptureDepositStatus> GetDepositSummary()
        {
            var registered = DataLayer.Files("Registered").Select(f => Status(f, DepositStatusType.InProcess));
            return registered.Concat(DataLayer.Transmittable().Select(f => Status(f, DepositStatusType.Submitted))).ToList();
        }

        private static CaptureDepositStatus Status(string file, DepositStatusType status)
        {
            CaptureRun run = CaptureServerDataLayer.Read<CaptureRun>(file);
            return new CaptureDepositStatus
            {
                DepositId = run.Id,
                SourceName = run.BranchName,
                DepositStatus = status,
                DepositItemCount = run.GetAllItems().Count(),
                DepositProcessingDate = run.ProcessingDate,
                UserName = run.UserName
            };
        }

        /// <summary>Removes uploaded runs and sent messages older than the given days.</summary>
        public void DeleteDailyData(int days)
        {
            DateTime before = DateTime.Now.Date.AddDays(-days);
            foreach (string mark in DataLayer.Files("Uploaded").Where(f => File.GetLastWriteTime(f) < before))
            {
                File.Delete(DataLayer.PathOf("Runs", Path.GetFileNameWithoutExtension(mark) + ".xml"));
                File.Delete(mark);
            }
            foreach (string sent in DataLayer.Files(Path.Combine("Messages", "Sent")).Where(f => File.GetLastWriteTime(f) < before))
                File.Delete(sent);
        }

        public BranchConfiguration GetConfiguration()
        {
            return CaptureServerDataLayer.Read<BranchConfiguration>(DataLayer.PathOf("", "BranchConfiguration.xml"));
        }

        /// <summary>The configuration the hosted capture engine hands the branch applications.</summary>
        public void SetConfiguration(BranchConfiguration configuration)
        {
            CaptureServerDataLayer.Write(DataLayer.PathOf("", "BranchConfiguration.xml"), configuration);
        }
    }

    public class CaptureServerDataLayer
    {
        private readonly string _folder;

        public CaptureServerDataLayer(string dataFolder)
        {
            _folder = Directory.CreateDirectory(dataFolder).FullName;
        }

        /// <summary>
        /// A connection for the connection string: the provider of the connectionStrings entry that holds it, else
        /// System.Data.SqlClient.
        /// </summary>
        public static DbConnection CreateConnection(string connectionString)
        {
            ConnectionStringSettings entry = ConfigurationManager.ConnectionStrings.Cast<ConnectionStringSettings>()
                .FirstOrDefault(c => c.ConnectionString == connectionString && !string.IsNullOrEmpty(c.ProviderName));
            DbConnection connection = DbProviderFactories.GetFactory(entry == null ? "System.Data.SqlClient" : entry.ProviderName).CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        #region storage

        public string PathOf(string dir, string name)
        {
            return Path.Combine(Directory.CreateDirectory(Path.Combine(_folder, dir)).FullName, name);
        }

        public IEnumerable<string> Files(string dir)
        {
            return Directory.GetFiles(Path.GetDirectoryName(PathOf(dir, "x")), "*.*");
        }

        public static T Read<T>(string path)
        {
            if (!File.Exists(path)) return default(T);
            using (var s = File.OpenRead(path)) return (T)new XmlSerializer(typeof(T)).Deserialize(s);
        }

        public static void Write<T>(string path, T value)
        {
            using (var s = File.Create(path)) new XmlSerializer(typeof(T)).Serialize(s, value);
        }

        public CaptureRun FindRun(Guid runId)
        {
            return Read<CaptureRun>(PathOf("Runs", runId + ".xml")) ?? Read<CaptureRun>(PathOf("Registered", runId + ".xml"));
        }

        /// <summary>The files of the closed runs not yet uploaded.</summary>
        public IEnumerable<string> Transmittable()
        {
            return Files("Runs").Where(f => !File.Exists(PathOf("Uploaded", Path.GetFileNameWithoutExtension(f) + ".txt")));
        }

        public bool MarkedForUpload(string runFile)
        {
            return File.Exists(PathOf("Upload", Path.GetFileName(runFile)));
        }

        public MessageTransmission ReadMessage(string path)
        {
            try { return Read<MessageTransmission>(path); }
            catch (InvalidOperationException) { return null; }
        }

        public void WriteMessage(string dir, MessageTransmission transmission)
        {
            Write(PathOf(dir, transmission.Content.Id + ".xml"), transmission);
        }

        public bool Sent(Guid messageId)
        {
            return File.Exists(PathOf(Path.Combine("Messages", "Sent"), messageId + ".txt"));
        }

        #endregion

        public void RecordRunUpload(Guid runId, DateTime time, DirectClientApplication origin, string userName, IDbConnection connection, IDbTransaction transaction)
        {
            File.WriteAllText(PathOf("Uploaded", runId + ".txt"), time.ToString("o") + " " + origin);
            File.Delete(PathOf("Upload", runId + ".xml"));
        }

        /// <summary>Gives the item of a closed run the transmission that carried it.</summary>
        public void RecordItemUpload(Guid itemId, Guid transmissionId, DateTime time, IDbConnection connection)
        {
            foreach (string file in Files("Runs"))
            {
                CaptureRun run = Read<CaptureRun>(file);
                CaptureItemBase item = run.GetAllItems().FirstOrDefault(i => i.Id == itemId);
                if (item == null) continue;
                item.TransmissionGuid = transmissionId;
                Write(file, run);
                return;
            }
        }

        public void RecordMessageUpload(Guid messageId, DateTime time, IDbConnection connection, IDbTransaction transaction)
        {
            File.WriteAllText(PathOf(Path.Combine("Messages", "Sent"), messageId + ".txt"), time.ToString("o"));
        }

        /// <summary>The branches of the closed runs not yet uploaded.</summary>
        public IEnumerable<LightWeightBranchObject> GetBranchForTransmittableRunIds(string userName)
        {
            return Transmittable().Select(f => Read<CaptureRun>(f).BranchName).Distinct(StringComparer.OrdinalIgnoreCase)
                .Select(b => new LightWeightBranchObject { Name = b }).ToList();
        }

        /// <summary>Makes a transmitted run transmittable again: its items lose their transmissions.</summary>
        public void ResetRunForUpload(Guid runId)
        {
            string file = PathOf("Runs", runId + ".xml");
            CaptureRun run = Read<CaptureRun>(file);
            if (run == null) return;
            foreach (CaptureItemBase item in run.GetAllItems())
                item.TransmissionGuid = Guid.Empty;
            Write(file, run);
            File.Delete(PathOf("Uploaded", runId + ".txt"));
        }

        /// <summary>A delayed run goes with the next upload, whatever the transmission delay.</summary>
        public void MarkRunForUpload(Guid runId)
        {
            File.WriteAllText(PathOf("Upload", runId + ".xml"), DateTime.Now.ToString("o"));
        }
    }
}
