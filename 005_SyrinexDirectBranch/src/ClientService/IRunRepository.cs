using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;
using Syrinex.Direct.Client;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Branch.ClientService
{
    /// <summary>
    /// The client agent's queue of runs kept for upload, as the branch client calls it on loopback.
    /// </summary>
    [ServiceContract(Namespace = ClientUploadServiceNamespaces.NS102010)]
    public interface IRunRepository
    {
        [OperationContract]
        bool IsPending(Guid runId);

        [OperationContract]
        void RemoveRun(Guid runId);

        [OperationContract]
        void SubmitPendingRun(string path);

        [OperationContract]
        void EnableOfflineUpload(bool enabled);
    }

    /// <summary>
    /// What supplies the agent's credentials (ClientUploadManager.CredentialsProvider); nothing
    /// calls a member of it.
    /// </summary>
    public interface ICredentialProvider
    {
    }

    public interface IReaderWriter<T>
    {
        bool CanRead { get; }
        T Read();
        void Write(T t);
    }

    /// <summary>
    /// Channels to the agent's IRunRepository, sending the branch user's credentials in the
    /// message headers the agent checks.
    /// </summary>
    public class ClientServiceChannelFactory : IFactory<IRunRepository>
    {
        private readonly ChannelFactory<IRunRepository> _factory;

        /// <summary>The endpoint configured for IRunRepository under system.serviceModel/client.</summary>
        public ClientServiceChannelFactory(BranchManager manager)
            : this(manager, new ChannelFactory<IRunRepository>("*"))
        {
        }

        public ClientServiceChannelFactory(BranchManager manager, Binding binding, string url)
            : this(manager, new ChannelFactory<IRunRepository>(binding, new EndpointAddress(url)))
        {
        }

        private ClientServiceChannelFactory(BranchManager manager, ChannelFactory<IRunRepository> factory)
        {
            _factory = factory;
            _factory.Endpoint.Behaviors.Add(new ClientCredentialsBehavior(manager));
        }

        public IRunRepository Create()
        {
            return _factory.CreateChannel();
        }
    }

    /// <summary>
    /// The agent's queue seen from the branch client. Each call opens and closes its own channel;
    /// a call that cannot reach the agent is logged and answered as "nothing pending", because
    /// the agent also picks up every pending run of the cache when it starts.
    /// </summary>
    public class SafeRunRepository : IRunRepository
    {
        private readonly BranchUser _user;
        private readonly IFactory<IRunRepository> _factory;

        public SafeRunRepository(BranchUser user, IFactory<IRunRepository> factory)
        {
            _user = user;
            _factory = factory;
        }

        private T Call<T>(Func<IRunRepository, T> call)
        {
            var channel = _factory.Create();
            try
            {
                using (new ClientChannelHelper(channel as IDisposable))
                    return call(channel);
            }
            catch (Exception ex)
            {
                Auditor.LogEvent(string.Format("Client agent unavailable for {0}: {1}", _user != null ? _user.Name : "", ex.Message),
                    System.Diagnostics.EventLogEntryType.Warning);
                return default(T);
            }
        }

        public bool IsPending(Guid runId) { return Call(r => r.IsPending(runId)); }

        public void RemoveRun(Guid runId) { Call(r => { r.RemoveRun(runId); return true; }); }

        public void SubmitPendingRun(string path) { Call(r => { r.SubmitPendingRun(path); return true; }); }

        public void EnableOfflineUpload(bool enabled) { Call(r => { r.EnableOfflineUpload(enabled); return true; }); }
    }

    /// <summary>
    /// The agent's side of IRunRepository: the runs listed in the upload manager's
    /// TemporaryStorageList, which its timer uploads.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class ClientRunRepositoryService : IRunRepository
    {
        private readonly ClientUploadManager _manager;
        private readonly IClientCacheManager _cache;

        public ClientRunRepositoryService(ClientUploadManager manager, IClientCacheManager cache)
        {
            _manager = manager;
            _cache = cache;
        }

        public bool IsPending(Guid runId)
        {
            return _manager.TempStorageList.Contains(runId);
        }

        public void RemoveRun(Guid runId)
        {
            foreach (string path in _manager.TempStorageList.GetRunFiles())
                if (string.Equals(Path.GetFileNameWithoutExtension(path), runId.ToString(), StringComparison.OrdinalIgnoreCase))
                    _manager.TempStorageList.RemoveRun(path);
            _manager.TempStorageList.Save();
        }

        /// <summary>
        /// Adds the run file to the list kept in the cache folder and reloads the list from it.
        /// </summary>
        public void SubmitPendingRun(string path)
        {
            var files = new List<string>(_manager.TempStorageList.GetRunFiles());
            if (!files.Contains(path))
                files.Add(path);
            Directory.CreateDirectory(_cache.CachePath);
            using (Stream stream = File.Create(Path.Combine(_cache.CachePath, TemporaryStorageList.FileName)))
                new XmlSerializer(typeof(List<string>)).Serialize(stream, files);
            _manager.TempStorageList = new TemporaryStorageList(_cache);
        }

        public void EnableOfflineUpload(bool enabled)
        {
            _manager.EnableOfflineUpload(enabled);
        }
    }
}
