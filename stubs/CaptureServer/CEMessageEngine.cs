// Stand-in for the capture engine server's message engine (no file of this tree holds the server): routes a message
// from the gateway to the engine (retransmit requests, into Messages/Pending of the data folder) or to the branch
// applications of its branch (Messages/ToBranch/<branch>, which CaptureEngineService hands out).
using System.IO;
using Syrinex.Direct.Messaging;

namespace Syrinex.Direct.CaptureServer
{
    public class CEMessageEngine
    {
        private readonly CaptureServerManager _manager;

        public CEMessageEngine(CaptureServerManager manager)
        {
            _manager = manager;
        }

        public void TransmitMessage(MessageTransmission transmission)
        {
            Message content = transmission.Content;
            string dir = content is ImageRetransmitRequest || content is RunRetransmitRequest
                ? Path.Combine("Messages", "Pending")
                : Path.Combine("Messages", "ToBranch", content.BranchName ?? "");
            _manager.DataLayer.WriteMessage(dir, transmission);
        }
    }
}
