using System;

namespace Syrinex.EvvaDex.Configuration
{
    /// <summary>
    /// Server connection settings that a client downloads as ServerCommunicationOptions.xml.
    /// </summary>
    [Serializable]
    public class ServerCommunicationOptions
    {
        public string ProxyUrl { get; set; }
    }
}
