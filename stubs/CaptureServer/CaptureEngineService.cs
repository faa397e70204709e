// Stand-in for the capture engine server behind 006's ICaptureEngineService (no file of this tree
// holds it). Plain: users and their passwords (Users.xml), the branch configuration
// (BranchConfiguration.xml), the configuration zip (Client.zip), the server version (Version.txt)
// and an offered update (Update.txt) are files in the data folder its settings name
// (appSetting CaptureServerDataFolder); registered clients, runs, items, images, locks, messages
// and end-of-day marks are written to that folder, images where the capture server's image provider
// reads them (yyyyMMdd/<run>/<item>f.tif, as 004's LocalFileImageProvider). Analysis and reports
// answer from what it holds.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;
using Syrinex.Direct.CaptureServer.Contract;
using Syrinex.Direct.Common;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Imaging;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.CaptureServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class CaptureEngineService : IBranchCaptureService
    {
        private static readonly object CryptoLock = new object();
        private readonly string _folder;

        public CaptureEngineService() : this(ConfigurationManager.AppSettings["CaptureServerDataFolder"]) { }

        public CaptureEngineService(string dataFolder)
        {
            _folder = Directory.CreateDirectory(dataFolder).FullName;
        }

        #region storage

        private string PathOf(string dir, string name)
        {
            return Path.Combine(Directory.CreateDirectory(Path.Combine(_folder, dir)).FullName, name);
        }

        private static T Read<T>(string path)
        {
            if (!File.Exists(path)) return default(T);
            using (var s = File.OpenRead(path)) return (T)new XmlSerializer(typeof(T)).Deserialize(s);
        }

        private static void Write<T>(string path, T value)
        {
            using (var s = File.Create(path)) new XmlSerializer(typeof(T)).Serialize(s, value);
        }

        private static XmlElement Load(string path)
        {
            if (!File.Exists(path)) return null;
            var doc = new XmlDocument();
            doc.Load(path);
            return doc.DocumentElement;
        }

        private List<CaptureServerUser> Users
        {
            get { return Read<List<CaptureServerUser>>(Path.Combine(_folder, "Users.xml")) ?? new List<CaptureServerUser>(); }
            set { Write(Path.Combine(_folder, "Users.xml"), value); }
        }

        private void UpdateUser(string name, Action<CaptureServerUser> change)
        {
            var users = Users;
            CaptureServerUser user = users.First(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
            change(user);
            Users = users;
        }

        /// <summary>Runs the engine holds: closed transmissions in Runs, registered ones in Registered.</summary>
        private IEnumerable<CaptureRun> Runs(string dir = "Runs")
        {
            return Directory.GetFiles(Path.GetDirectoryName(PathOf(dir, "x")), "*.xml").Select(Read<CaptureRun>);
        }

        private CaptureRun FindRun(Guid runId, out string path)
        {
            path = PathOf("Runs", runId + ".xml");
            if (!File.Exists(path)) path = PathOf("Registered", runId + ".xml");
            return Read<CaptureRun>(path);
        }

        private IEnumerable<PhysicalItem> HeldItems()
        {
            return Directory.GetFiles(Path.GetDirectoryName(PathOf("Items", "x")), "*.xml", SearchOption.AllDirectories)
                .Select(f => Read<CaptureItemBase>(f)).OfType<PhysicalItem>();
        }

        private static T FromXml<T>(XmlNode xml)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new XmlNodeReader(xml));
        }

        #endregion

        #region credentials

        private static string Decrypt(string userName, string password)
        {
            lock (CryptoLock)
            {
                try
                {
                    if (password != null && password.StartsWith(EncryptDecryptPassword.GetEncryptedPassword(userName, "").Substring(0, 10)))
                        return EncryptDecryptPassword.GetDecryptedPassword(userName, password);
                    SymmetricCryptography.SecondaryKey = userName;
                    return SymmetricCryptography.AESDecrypt(password);
                }
                catch (Exception)
                {
                    return password;
                }
            }
        }

        private static string Encrypt(string userName, string password)
        {
            lock (CryptoLock) return EncryptDecryptPassword.GetEncryptedPassword(userName, password);
        }

        private UserInfo Check(CaptureEngineUserCredentials credentials)
        {
            var info = new UserInfo { Status = UserStatus.Invalid, Privileges = new List<string>() };
            CaptureServerUser user = credentials == null ? null
                : Users.FirstOrDefault(u => string.Equals(u.Name, credentials.UserName, StringComparison.OrdinalIgnoreCase));
            if (user == null || user.Password != Decrypt(user.Name, credentials.Password))
                return info;
            info.Status = user.Locked ? UserStatus.Locked : UserStatus.Valid;
            info.Privileges = new List<string>(user.Privileges);
            return info;
        }

        /// <summary>The signed-in user of a request; refused credentials fault the call.</summary>
        private CaptureServerUser Authenticate(CaptureEngineRequest request)
        {
            if (Check(request.Credentials).Status != UserStatus.Valid)
                throw new FaultException<CEServiceFault>(new CEServiceFault { Message = "Invalid credentials.", RequestId = request.RequestId }, "Invalid credentials.");
            return Users.First(u => string.Equals(u.Name, request.Credentials.UserName, StringComparison.OrdinalIgnoreCase));
        }

        private static string Version(string text)
        {
            return (text ?? "").Trim();
        }

        #endregion

        #region users

        public ValidateCredentialsResponse ValidateCredentials(ValidateCredentialsRequest request)
        {
            return new ValidateCredentialsResponse(Check(request.Credentials));
        }

        public ChangeUserPasswordResponse ChangeUserPassword(ChangeUserPasswordRequest request)
        {
            var info = new PasswordChangeInfo { PasswordChangeState = PasswordChangeState.InvalidPassword };
            string name = request.Credentials.UserName;
            if (Check(request.Credentials).Status == UserStatus.Valid && Decrypt(name, request.OldPassword) == Users.First(u => u.Name == name).Password)
            {
                UpdateUser(name, u => u.Password = Decrypt(name, request.NewPassword));
                info.PasswordChangeState = PasswordChangeState.Changed;
            }
            return new ChangeUserPasswordResponse { Value = info };
        }

        /// <summary>Gives the user a new generated password, returned encrypted for that user.</summary>
        public ChangeUserPasswordEnhancedResponse ChangeUserPasswordEnhanced(ChangeUserPasswordEnhancedRequest request)
        {
            string name = request.Credentials.UserName;
            if (Check(request.Credentials).Status != UserStatus.Valid)
                throw new FaultException("Invalid credentials.");
            string password = NewPassword();
            UpdateUser(name, u => u.Password = password);
            return new ChangeUserPasswordEnhancedResponse(Encrypt(name, password));
        }

        private static string NewPassword()
        {
            return "P" + Guid.NewGuid().ToString("N").Substring(0, 11) + "!";
        }

        public GeneratePasswordResponse GeneratePassword(GeneratePasswordRequest request)
        {
            Authenticate(request);
            lock (CryptoLock) return new GeneratePasswordResponse(EncryptDecryptPassword.GetEncryptedPasswordWithoutUserName(NewPassword()));
        }

        public CreateUserResponse CreateUser(CreateUserRequest request)
        {
            CaptureServerUser creator = Authenticate(request);
            var users = Users;
            if (users.Any(u => string.Equals(u.Name, request.UserName, StringComparison.OrdinalIgnoreCase)))
                throw new FaultException("User exists: " + request.UserName);
            users.Add(new CaptureServerUser
            {
                Name = request.UserName,
                Password = Decrypt(request.UserName, request.Password),
                Branch = string.IsNullOrEmpty(request.DefaultBranch) ? creator.Branch : request.DefaultBranch,
                Privileges = new List<string>(creator.Privileges)
            });
            Users = users;
            return new CreateUserResponse(new UserInfo { Status = UserStatus.Valid, Privileges = new List<string>(creator.Privileges) });
        }

        public GetEmailResponse GetEmail(GetEmailRequest request)
        {
            return new GetEmailResponse(Authenticate(request).Email);
        }

        public AddEmailNotificationForResetAndChangePwordResponse AddEmailNotificationForResetAndChangePword(AddEmailNotificationForResetAndChangePwordRequest request)
        {
            string name = Authenticate(request).Name;
            UpdateUser(name, u => u.Email = request.Email);
            return new AddEmailNotificationForResetAndChangePwordResponse(true);
        }

        public HasDefaultBranchResponse HasDefaultBranch(HasDefaultBranchRequest request)
        {
            Authenticate(request);
            return new HasDefaultBranchResponse { Value = !string.IsNullOrEmpty(Users.First(u => u.Name == request.UserName).Branch) };
        }

        public SetBranchForUserResponse SetBranchForUser(SetBranchForUserRequest request)
        {
            Authenticate(request);
            UpdateUser(request.UserName, u => u.Branch = request.SelectedBranch);
            return new SetBranchForUserResponse { Value = true };
        }

        public GetUserInstitutionResponse GetUserInstitution(GetUserInstitutionRequest request)
        {
            throw new FaultException("This stand-in keeps no institutions.");
        }

        #endregion

        #region configuration, clients, versions

        private BranchConfiguration Configuration
        {
            get { return Read<BranchConfiguration>(Path.Combine(_folder, "BranchConfiguration.xml")); }
        }

        public GetBranchConfigurationResponse GetBranchConfiguration(GetBranchConfigurationRequest request)
        {
            Authenticate(request);
            return new GetBranchConfigurationResponse { Value = Load(Path.Combine(_folder, "BranchConfiguration.xml")) };
        }

        /// <summary>An update is required when the configuration file is newer than the client's copy.</summary>
        public UpdateRequiredResponse UpdateRequired(UpdateRequiredRequest request)
        {
            Authenticate(request);
            BranchConfiguration config = Configuration;
            return new UpdateRequiredResponse { Value = config != null && config.LastUpdated > request.LastUpdated };
        }

        public GetConfigurationZipResponse GetConfigurationZip(GetConfigurationZipRequest request)
        {
            Authenticate(request);
            string path = Path.Combine(_folder, "Client.zip");
            return new GetConfigurationZipResponse { Value = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0] };
        }

        public RegisterClientResponse RegisterClient(RegisterClientRequest request)
        {
            Authenticate(request);
            int prefix = Directory.GetFiles(Path.GetDirectoryName(PathOf("Clients", "x")), "*.xml").Length + 1;
            var registration = new BranchClientRegistration(Guid.NewGuid(), prefix) { ScannerId = request.ScannerId };
            Write(PathOf("Clients", registration.ClientId + ".xml"), registration);
            return new RegisterClientResponse(Load(PathOf("Clients", registration.ClientId + ".xml")));
        }

        /// <summary>Compatible when the client's major version is the server's (Version.txt; any without it).</summary>
        public IsVersionCompatibleResponse IsVersionCompatible(IsVersionCompatibleRequest request)
        {
            Authenticate(request);
            string path = Path.Combine(_folder, "Version.txt");
            bool ok = !File.Exists(path) || new System.Version(Version(File.ReadAllText(path))).Major == new System.Version(request.ClientVersion).Major;
            return new IsVersionCompatibleResponse { Value = ok };
        }

        /// <summary>An update is available when Update.txt names a version above the Syrinex.Direct.Branch version the client sends.</summary>
        public IsUpdateAvailableResponse IsUpdateAvailable(IsUpdateAvailableRequest request)
        {
            Authenticate(request);
            string path = Path.Combine(_folder, "Update.txt");
            var client = (request.Credentials.Versions ?? new GenericPair<string, string>[0]).FirstOrDefault(v => v.Key != null && v.Key.StartsWith("Syrinex.Direct.Branch"));
            System.Version clientVersion;
            bool available = File.Exists(path) && (client == null || !System.Version.TryParse(client.Value, out clientVersion)
                || new System.Version(Version(File.ReadAllText(path))) > clientVersion);
            return new IsUpdateAvailableResponse { Value = available };
        }

        public bool Ping()
        {
            return true;
        }

        public void Clear()
        {
            foreach (string dir in new[] { "Runs", "Registered", "Items", "Locks", "Messages", "EndOfDay" })
                if (Directory.Exists(Path.Combine(_folder, dir)))
                    Directory.Delete(Path.Combine(_folder, dir), true);
            foreach (string day in Directory.GetDirectories(_folder, "20??????"))
                Directory.Delete(day, true);
        }

        public void StartCarProcess()
        {
        }

        #endregion

        #region runs

        public RegisterRunResponse RegisterRun(RegisterRunRequest request)
        {
            Authenticate(request);
            var run = FromXml<CaptureRun>(request.CaptureRunXml);
            string path;
            if (FindRun(run.Id, out path) == null)
                Write(PathOf("Registered", run.Id + ".xml"), run);
            return new RegisterRunResponse();
        }

        private bool LockedByOther(Guid runId, string user)
        {
            string path = PathOf("Locks", runId + ".txt");
            return File.Exists(path) && !string.Equals(File.ReadAllText(path), user, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The run shell (its groups without items): refused while another user holds its lock.</summary>
        public TransmitRunResponse TransmitRun(TransmitRunRequest request)
        {
            CaptureServerUser user = Authenticate(request);
            var run = FromXml<CaptureRun>(request.RunXml);
            if (LockedByOther(run.Id, user.Name))
                return new TransmitRunResponse { Value = TransmitRunResponseCodes.CannotLockRun };
            Write(PathOf("Transmitting", run.Id + ".xml"), run);
            string items = Path.Combine(_folder, "Items", run.Id.ToString());
            if (Directory.Exists(items)) Directory.Delete(items, true);
            return new TransmitRunResponse { Value = TransmitRunResponseCodes.Success };
        }

        public TransmitItemResponse TransmitItems(TransmitItemRequest request)
        {
            Authenticate(request);
            foreach (CaptureItemBase item in request.Deserialize())
                Write(PathOf(Path.Combine("Items", request.RunId.ToString()), item.Id + ".xml"), item);
            return new TransmitItemResponse();
        }

        /// <summary>Puts the transmitted items into the shell's groups and keeps the whole run.</summary>
        public CloseTransmissionResponse CloseTransmission(CloseTransmissionRequest request)
        {
            Authenticate(request);
            string shell = PathOf("Transmitting", request.RunId + ".xml");
            var run = Read<CaptureRun>(shell);
            if (run == null)
                throw new FaultException("No transmission open for run " + request.RunId);
            foreach (ItemTransmission t in request.Items ?? new ItemTransmission[0])
            {
                var item = Read<CaptureItemBase>(PathOf(Path.Combine("Items", request.RunId.ToString()), t.ItemId + ".xml"));
                if (item == null) continue;
                item.CaptureSequence = t.Sequence;
                item.OriginalCapSequence = t.OriginalSequence;
                item.Cancelled = t.Cancelled;
                CaptureGroup group = run.GetGroup(item.TransactionGuid, true);
                if (group != null && !group.Removed)
                    group.Items.Add(item);
                else
                    run.RemovedItems.Add(item);
            }
            Write(PathOf("Runs", run.Id + ".xml"), run);
            File.Delete(shell);
            File.Delete(PathOf("Registered", run.Id + ".xml"));
            return new CloseTransmissionResponse();
        }

        public SubmitCaptureRunResponse SubmitCaptureRun(SubmitCaptureRunRequest request)
        {
            Authenticate(request);
            var run = FromXml<CaptureRun>(request.RunXml);
            Write(PathOf("Runs", run.Id + ".xml"), run);
            return new SubmitCaptureRunResponse();
        }

        public UpdateCaptureRunResponse UpdateCaptureRun(UpdateCaptureRunRequest request)
        {
            Authenticate(request);
            var run = FromXml<CaptureRun>(request.RunXml);
            string path;
            bool held = FindRun(run.Id, out path) != null;
            if (held) Write(path, run);
            return new UpdateCaptureRunResponse { Value = held };
        }

        public GetCaptureRunXmlFromGuidResponse GetCaptureRunXmlFromGuid(GetCaptureRunXmlFromGuidRequest request)
        {
            Authenticate(request);
            string path;
            FindRun(request.RunId, out path);
            return new GetCaptureRunXmlFromGuidResponse { Value = Load(path) };
        }

        public ExtractRunResponse ExtractRun(ExtractRunRequest request)
        {
            Authenticate(request);
            string path;
            FindRun(request.RunId, out path);
            return new ExtractRunResponse { Value = Load(path) };
        }

        /// <summary>Success when the lock is taken or released by its holder; InProgress while another user holds it.</summary>
        public LockCaptureRunResponse LockCaptureRun(LockCaptureRunRequest request)
        {
            CaptureServerUser user = Authenticate(request);
            string path;
            if (FindRun(request.RunId, out path) == null)
                return new LockCaptureRunResponse { Value = LockCaptureRunResponseCodes.NotFound };
            if (LockedByOther(request.RunId, user.Name))
                return new LockCaptureRunResponse { Value = LockCaptureRunResponseCodes.InProgress };
            string lockPath = PathOf("Locks", request.RunId + ".txt");
            if (request.Locked) File.WriteAllText(lockPath, user.Name);
            else File.Delete(lockPath);
            return new LockCaptureRunResponse { Value = LockCaptureRunResponseCodes.Success };
        }

        /// <summary>Cancels or restores a run, group or item it holds: 1 done, 0 already released (locked by another user), -1 not held.</summary>
        private int Cancel(CaptureEngineRequest request, Func<CaptureRun, CaptureComponentBase> find, bool cancelled)
        {
            CaptureServerUser user = Authenticate(request);
            foreach (string dir in new[] { "Runs", "Registered" })
                foreach (CaptureRun run in Runs(dir).ToList())
                {
                    CaptureComponentBase target = find(run);
                    if (target == null) continue;
                    if (LockedByOther(run.Id, user.Name)) return 0;
                    target.Cancelled = cancelled;
                    Write(PathOf(dir, run.Id + ".xml"), run);
                    return 1;
                }
            return -1;
        }

        public UpdateRunCancelResponse UpdateRunCancel(UpdateRunCancelRequest request)
        {
            return new UpdateRunCancelResponse { Value = Cancel(request, r => r.Id == request.RunId ? r : null, request.IsCancelled) };
        }

        public UpdateGroupCancelResponse UpdateGroupCancel(UpdateGroupCancelRequest request)
        {
            return new UpdateGroupCancelResponse { Value = Cancel(request, r => r.GetGroup(request.GroupId, true), request.IsCancelled) };
        }

        public UpdateItemCancelResponse UpdateItemCancel(UpdateItemCancelRequest request)
        {
            return new UpdateItemCancelResponse { Value = Cancel(request, r => r.GetAllItems().FirstOrDefault(i => i.Id == request.ItemId), request.IsCancelled) };
        }

        public GetItemRunIdResponse GetItemRunId(GetItemRunIdRequest request)
        {
            Authenticate(request);
            CaptureRun run = RunOf(request.ItemId);
            return new GetItemRunIdResponse { Value = run == null ? Guid.Empty : run.Id };
        }

        private CaptureRun RunOf(Guid itemId)
        {
            return Runs().Concat(Runs("Registered")).FirstOrDefault(r => r.GetAllItems().Any(i => i.Id == itemId));
        }

        public GetGroupRunIdResponse GetGroupRunId(GetGroupRunIdRequest request)
        {
            Authenticate(request);
            CaptureRun run = Runs().Concat(Runs("Registered")).FirstOrDefault(r => r.GetGroup(request.GroupId, true) != null);
            return new GetGroupRunIdResponse { Value = run == null ? Guid.Empty : run.Id };
        }

        /// <summary>Runs of the user's branch that no other user has locked.</summary>
        public GetAvailableRunIdsResponse GetAvailableRunIds(GetAvailableRunIdsRequest request)
        {
            CaptureServerUser user = Authenticate(request);
            return new GetAvailableRunIdsResponse { Value = Runs().Concat(Runs("Registered")).Where(r => !LockedByOther(r.Id, user.Name)).Select(r => r.Id).ToArray() };
        }

        public GetAvailableForCancelRunIdsResponse GetAvailableForCancelRunIds(GetAvailableForCancelRunIdsRequest request)
        {
            CaptureServerUser user = Authenticate(request);
            return new GetAvailableForCancelRunIdsResponse { Value = Runs().Where(r => !r.Cancelled && !LockedByOther(r.Id, user.Name)).Select(r => r.Id).ToArray() };
        }

        public GetTransmittableCaptureRunsResponse GetTransmittableCaptureRuns(GetTransmittableCaptureRunsRequest request)
        {
            Authenticate(request);
            var doc = new XmlDocument();
            XmlElement runs = doc.CreateElement("CaptureRuns");
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(PathOf("Runs", "x")), "*.xml"))
                runs.AppendChild(doc.ImportNode(Load(file), true));
            return new GetTransmittableCaptureRunsResponse { Value = runs };
        }

        /// <summary>Runs of the day and branch: Pending are registered and not yet closed, Transmitted closed, AllRuns both.</summary>
        private IEnumerable<string> Reviewable(int status, DateTime date, string branch)
        {
            var dirs = new List<string>();
            if (status != (int)CaptureRunReviewStatus.Transmitted) dirs.Add("Registered");
            if (status != (int)CaptureRunReviewStatus.Pending) dirs.Add("Runs");
            return dirs.SelectMany(d => Directory.GetFiles(Path.GetDirectoryName(PathOf(d, "x")), "*.xml"))
                .Where(f => { var r = Read<CaptureRun>(f); return r.ProcessingDate.Date == date.Date && (string.IsNullOrEmpty(branch) || r.BranchName == branch); });
        }

        public GetReviewableCaptureRunsResponse GetReviewableCaptureRuns(GetReviewableCaptureRunsRequest request)
        {
            Authenticate(request);
            return new GetReviewableCaptureRunsResponse { Value = Reviewable(request.RunStatus, request.ProcessingDate, request.Branch).Select(Load).ToArray() };
        }

        public GetReviewableCaptureRunsInfoResponse GetReviewableCaptureRunsInfo(GetReviewableCaptureRunsInfoRequest request)
        {
            Authenticate(request);
            return new GetReviewableCaptureRunsInfoResponse { Value = Reviewable(request.RunStatus, request.ProcessingDate, request.Branch).Select(f => new CaptureRunInfo(Read<CaptureRun>(f))).ToArray() };
        }

        public MarkRunsForUploadResponse MarkRunsForUpload(MarkRunsForUploadRequest request)
        {
            Authenticate(request);
            foreach (string branch in request.Branches ?? new string[0])
                File.WriteAllLines(PathOf("Upload", branch + ".txt"), request.CashDrawers ?? new string[0]);
            return new MarkRunsForUploadResponse();
        }

        #endregion

        #region items, images, analysis

        public RegisterImagesResponse RegisterImages(RegisterImagesRequest request)
        {
            Authenticate(request);
            SaveImages(request.Images);
            return new RegisterImagesResponse();
        }

        /// <summary>Where the capture server's image provider (024's uploads read through it) keeps an image: yyyyMMdd/&lt;run&gt;/&lt;item&gt;f.tif and so on.</summary>
        private LocalFileImageProvider Images(Guid runId, DateTime processingDate)
        {
            return new LocalFileImageProvider(runId, processingDate) { BaseDirectory = _folder };
        }

        private void SaveImages(TransmitImageWrapper[] wrappers)
        {
            foreach (TransmitImageWrapper w in wrappers ?? new TransmitImageWrapper[0])
                foreach (ImageWrapper image in w.Images ?? new ImageWrapper[0])
                {
                    string path = Images(w.CaptureRunGuid, w.CaptureRunDate).GetPath(image.ImageType, new PhysicalItem { Id = image.ItemGuid });
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllBytes(path, image.ImageData);
                }
        }

        /// <summary>The image of an item of a run it holds.</summary>
        public GetImageBytesResponse GetImageBytes(GetImageBytesRequest request)
        {
            Authenticate(request);
            CaptureRun run = RunOf(request.ItemId);
            return new GetImageBytesResponse { Value = run == null ? null : Images(run.Id, run.ProcessingDate).GetImageBytes(request.ImgType, request.ItemId) };
        }

        /// <summary>The earlier item held with the same MICR line, if any.</summary>
        private PhysicalItem DuplicateOf(PhysicalItem item)
        {
            return string.IsNullOrEmpty(item.RawMicr) ? null
                : HeldItems().FirstOrDefault(i => i.Id != item.Id && i.RawMicr == item.RawMicr);
        }

        private CaptureItemAnalysis Analyse(PhysicalItem item)
        {
            PhysicalItem duplicate = DuplicateOf(item);
            var analysis = new CaptureItemAnalysis();
            analysis.EnterpriseDuplicate = new EnterpriseDuplicateResults { IsDuplicate = duplicate != null, PreviousItemId = duplicate == null ? Guid.Empty : duplicate.Id, RequestId = item.Id };
            return analysis;
        }

        public GetItemAnalysisResponse GetItemAnalysis(GetItemAnalysisRequest request)
        {
            Authenticate(request);
            var item = FromXml<PhysicalItem>(request.ItemXml);
            CaptureItemAnalysis analysis = Analyse(item);
            Write(PathOf(Path.Combine("Items", request.RunId.ToString()), item.Id + ".xml"), (CaptureItemBase)item);
            return new GetItemAnalysisResponse { Value = analysis.ToXmlElement() };
        }

        public RegisterImagesAndAnalyzeResponse RegisterImagesAndAnalyze(RegisterImagesAndAnalyzeRequest request)
        {
            Authenticate(request);
            var item = FromXml<PhysicalItem>(request.ItemXml);
            SaveImages(request.ImageWrappers);
            Write(PathOf("Analysis", item.Id + ".xml"), Analyse(item).EnterpriseDuplicate);
            Write(PathOf(Path.Combine("Items", "Registered"), item.Id + ".xml"), (CaptureItemBase)item);
            return new RegisterImagesAndAnalyzeResponse();
        }

        public GetAnalysisResponse GetAnalysis(GetAnalysisRequest request)
        {
            Authenticate(request);
            return new GetAnalysisResponse
            {
                Details = (request.ItemIds ?? new Guid[0]).Select(id => new GetItemAnalysisResponseDetail
                {
                    ItemId = id,
                    // No recognition engine here: no amount is recognised, and no error either.
                    RecognitionResults = new ResultOrError<CarLarResults>(),
                    EnterpriseDuplicate = new ResultOrError<EnterpriseDuplicateResults>
                    {
                        Result = Read<EnterpriseDuplicateResults>(PathOf("Analysis", id + ".xml")),
                        IsSet = File.Exists(PathOf("Analysis", id + ".xml"))
                    }
                }).ToArray()
            };
        }

        public GetGatewayItemResponse GetGatewayItem(GetGatewayItemRequest request)
        {
            throw new FaultException("This stand-in keeps no gateway items.");
        }

        public PerformRiskReviewResponse PerformRiskReview(PerformRiskReviewRequest request)
        {
            throw new FaultException("This stand-in performs no risk review.");
        }

        [Obsolete("Kept for older clients")]
        public GetTicketResponse GetTicket(GetTicketRequest request)
        {
            throw new FaultException("This stand-in issues no tickets; send credentials.");
        }

        #endregion

        #region messages, end of day, reports

        public SubmitMessageResponse SubmitMessage(SubmitMessageRequest request)
        {
            Authenticate(request);
            var doc = new XmlDocument();
            doc.AppendChild(doc.ImportNode(request.Message, true));
            doc.Save(PathOf("Messages", Guid.NewGuid() + ".xml"));
            // An answer to a message routed to the branch takes that message out of the branch's messages.
            var answer = FromXml<MessageTransmission>(request.Message).Content as UpdateMessage;
            if (answer != null)
                foreach (string file in BranchMessages(answer.BranchName))
                {
                    var held = Read<MessageTransmission>(file);
                    if (held != null && held.Content != null && held.Content.Id == answer.UpdateId)
                        File.Delete(file);
                }
            return new SubmitMessageResponse { Value = MessageSubmissionStatus.Success };
        }

        /// <summary>The messages routed to a branch are the files of Messages/ToBranch/&lt;branch&gt;.</summary>
        private string[] BranchMessages(string branch)
        {
            return Directory.GetFiles(Path.GetDirectoryName(PathOf(Path.Combine("Messages", "ToBranch", branch ?? ""), "x")), "*.xml");
        }

        public GetMessagesCountResponse GetMessagesCount(GetMessagesCountRequest request)
        {
            Authenticate(request);
            return new GetMessagesCountResponse { Value = BranchMessages(request.BranchName).Length };
        }

        /// <summary>A message file that the engine is still writing, or that an answer has just taken away, waits for the next call.</summary>
        private static XmlElement LoadMessage(string path)
        {
            try { return Load(path); }
            catch (XmlException) { return null; }
            catch (IOException) { return null; }
        }

        public GetMessagesResponse GetMessages(GetMessagesRequest request)
        {
            Authenticate(request);
            return new GetMessagesResponse { Value = BranchMessages(request.BranchName).Select(LoadMessage).Where(m => m != null).ToArray() };
        }

        /// <summary>Marks the day closed for the branch, with the count and total of the runs it holds for that day.</summary>
        public SubmitEndOfDayResponse SubmitEndOfDay(SubmitEndOfDayRequest request)
        {
            Authenticate(request);
            List<CaptureRun> runs = Runs().Where(r => r.ProcessingDate.Date == request.ProcessingDate.Date && r.BranchName == request.BranchName).ToList();
            var doc = new XmlDocument();
            XmlElement mark = doc.CreateElement("EndOfDay");
            mark.SetAttribute("branch", request.BranchName);
            mark.SetAttribute("processingDate", request.ProcessingDate.ToString("yyyy-MM-dd"));
            mark.SetAttribute("runs", runs.Count.ToString());
            mark.SetAttribute("items", runs.Sum(r => r.GetAllItems().Count()).ToString());
            doc.AppendChild(mark);
            doc.Save(EndOfDayPath(request.BranchName, request.ProcessingDate));
            return new SubmitEndOfDayResponse { Value = mark };
        }

        private string EndOfDayPath(string branch, DateTime date)
        {
            return PathOf("EndOfDay", branch + "_" + date.ToString("yyyyMMdd") + ".xml");
        }

        public CheckEndOfDaySubmittedResponse CheckEndOfDaySubmitted(CheckEndOfDaySubmittedRequest request)
        {
            Authenticate(request);
            return new CheckEndOfDaySubmittedResponse { Value = File.Exists(EndOfDayPath(request.BranchName, request.ProcessingDate)) };
        }

        /// <summary>A table named after the report with a row per run held for the branch between the dates.</summary>
        public ExecuteReportResponse ExecuteReport(ExecuteReportRequest request)
        {
            Authenticate(request);
            var table = new DataTable(request.ReportName);
            table.Columns.Add("Id", typeof(Guid));
            table.Columns.Add("BranchName");
            table.Columns.Add("ProcessingDate", typeof(DateTime));
            table.Columns.Add("Items", typeof(int));
            table.Columns.Add("Cancelled", typeof(bool));
            foreach (CaptureRun r in Runs().Where(r => r.ProcessingDate.Date >= request.StartDate.Date && r.ProcessingDate.Date <= request.EndDate.Date
                                                      && (string.IsNullOrEmpty(request.BranchName) || r.BranchName == request.BranchName)))
                table.Rows.Add(r.Id, r.BranchName, r.ProcessingDate, r.GetAllItems().Count(), r.Cancelled);
            var set = new DataSet(request.ReportName);
            set.Tables.Add(table);
            return new ExecuteReportResponse { Value = set };
        }

        /// <summary>A table with a row per item of the run the sub report names.</summary>
        public ExecuteSubReportResponse ExecuteSubReport(ExecuteSubReportRequest request)
        {
            Authenticate(request);
            var table = new DataTable(request.ReportName);
            table.Columns.Add("ItemId", typeof(Guid));
            table.Columns.Add("Sequence", typeof(double));
            table.Columns.Add("RawMicr");
            table.Columns.Add("Amount");
            string path;
            CaptureRun run = FindRun(request.Id, out path);
            foreach (CaptureItemBase i in run == null ? Enumerable.Empty<CaptureItemBase>() : run.GetAllItems())
                table.Rows.Add(i.Id, i.CaptureSequence, i.RawMicr, i.Amount == null ? "" : i.Amount.ToString());
            var set = new DataSet(request.ReportName);
            set.Tables.Add(table);
            return new ExecuteSubReportResponse { Value = set };
        }

        #endregion
    }
}
