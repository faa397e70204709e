/*
 * SOAP capture-engine client that authenticates with the process's default network credentials
 * under Negotiate, registered for the current Url. Because that credential cache is tied to one
 * URI, assigning Url rebuilds it.
 */
using System;
using System.Net;
using Syrinex.Direct.CaptureServer.Contract;

namespace Syrinex.Direct.Branch {
  public class CaptureEngineSoapClient : CaptureEngineSoap.CaptureEngine, IBranchCaptureServiceClient, ICaptureEngineServiceClient, ICaptureEngineServiceHttpOnlyClient {
    public CaptureEngineSoapClient() {
      SetCredentials();
    }
    void SetCredentials() {
      var cc = new CredentialCache();
      cc.Add(new Uri(Url), "Negotiate", CredentialCache.DefaultNetworkCredentials);
      this.Credentials = cc;
    }
    public new string Url {
      get {
        return base.Url;
      }
      set {
        base.Url = value;
        SetCredentials();
      }
    }
  }
}
