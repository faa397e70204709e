/*
 * Holds the two folder paths and the two service endpoints a branch client install needs, and can
 * derive a per-key copy of them. Both path setters store what ThrowIfNotValidFolderPath returns.
 * Isolate appends a key to each path and clones both connections, and GetDirectories turns the
 * current paths into DirectoryInfo objects.
 */
namespace Syrinex.Direct.Configuration
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using Syrinex.EvvaDex.ComponentModel;
    using Syrinex.EvvaDex.Extensions;
    using Syrinex.Direct.Utility;

    [DebuggerDisplay("DataCachePath = {DataCachePath}, ConfigurationPath = {ConfigurationPath}, CaptureEngineConnection = {CaptureEngineConnection}, AgentConnection = {AgentConnection}")]
    public class BranchClientInstallSettings
    {
        public const string FileName = "BranchSettings.xml";

        private string _dataCachePath = string.Empty;
        

        /// <summary>
        /// The agent starts as a TCP connection to a local address, and the capture engine as
        /// message-secured WS-HTTP with no URL.
        /// </summary>
        public BranchClientInstallSettings()
        {
            AgentService = new ServiceConnection
            {
                ConnectionType = ServiceConnectionType.TcpTransport,
                Url = "net.tcp://localhost:9867/ClientUploadService/Tcp.svc"
            };

            CaptureEngineService = new ServiceConnection
            {
                ConnectionType = ServiceConnectionType.WSHttpMessage
            };
        }

        /// <summary>
        ///Gets / Sets the local data cache path
        /// </summary>
        public string DataCachePath
        {
            get { return _dataCachePath; }
            set
            {
                // The value stored is whatever ThrowIfNotValidFolderPath returns, so this also
                // runs on the combined paths Isolate builds.
                _dataCachePath = value.ThrowIfNotValidFolderPath();

            }
        }

        
        private string _baseDir = string.Empty;

        /// <summary>
        /// Gets / Sets the configuration settings path
        /// </summary>
        public string ConfigurationPath
        {
            get { return _baseDir; }
            set { _baseDir = value.ThrowIfNotValidFolderPath(); }
        }

        public ServiceConnection CaptureEngineService { get; set; }

        public ServiceConnection AgentService { get; set; }

        /// <summary>
        /// Example: DataCachePath C:\Cache with key A gives C:\Cache\A. Path.Combine throws on a
        /// null key, and a null connection fails at Clone. The clones are memberwise copies, so
        /// changing the returned connections leaves this object's unchanged.
        /// </summary>
        public BranchClientInstallSettings Isolate(string isolationKey)
        {
            return new BranchClientInstallSettings 
                { 
                    DataCachePath = Path.Combine(DataCachePath, isolationKey),
                    ConfigurationPath = Path.Combine(ConfigurationPath, isolationKey),
                    CaptureEngineService = (ServiceConnection)CaptureEngineService.Clone(),
                    AgentService = (ServiceConnection)AgentService.Clone(),
                };
        }

        /// <summary>
        /// Gets a list of all the directories that must be created when this settings object is applied.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DirectoryInfo> GetDirectories()
        {
            // The path array is built at call time, so later property changes don't alter the
            // sequence, but Select is deferred and yields new DirectoryInfo objects on each
            // enumeration; nothing is created on disk.
            return new[] { DataCachePath, ConfigurationPath }
                .Select(d => new DirectoryInfo(d));
                
        }
    }
}
