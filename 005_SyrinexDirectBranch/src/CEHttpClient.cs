/*
 * Forwarding wrapper for the HTTP-only capture contract. Its one operation, CloseTransmission,
 * goes straight to the inner client, and disposal goes through ClientChannelHelper as in CEClient.
 */
using Syrinex.Direct.CaptureServer.Contract;

namespace Syrinex.Direct.Branch {
  public class CEHttpClient : ClientChannelHelper, ICaptureEngineServiceHttpOnlyClient, IProxy<ICaptureEngineServiceHttpOnlyClient> {
    
    public ICaptureEngineServiceHttpOnlyClient Target { get; private set; }

    public CEHttpClient(ICaptureEngineServiceHttpOnlyClient target) : base(target) { 
      Target = target;
    }
    public CloseTransmissionResponse CloseTransmission(CloseTransmissionRequest request) {
      return Target.CloseTransmission(request);
    }
  }
}
