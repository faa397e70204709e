/*
 * HTTPS client that sends only CloseTransmission over HTTP. It uses a short-lived client with the
 * same timeout and a URL converted by AsHttp with NoSslPort, disposed after the call.
 */
using System;
using Syrinex.Direct.CaptureServer.Contract;

namespace Syrinex.Direct.Branch {
  public class CaptureEngineSoapClientHttps : CaptureEngineSoapClient, IBranchCaptureServiceClient, ICaptureEngineServiceClient, ICaptureEngineServiceHttpOnlyClient {

    public int NoSslPort { get; set; }

    public new CloseTransmissionResponse CloseTransmission(CloseTransmissionRequest request) {
      using (var client = new CaptureEngineSoapClient{ Timeout = this.Timeout, Url = new Uri(Url).AsHttp(NoSslPort).AbsoluteUri }) {
        return client.CloseTransmission(request);
      }
    }
  }
}
