/*
 * Disposes a wrapped object, first ending its WCF channel when it is one. A healthy channel is
 * closed, and a faulted one is aborted, as is one whose close fails. Unexpected errors are
 * rethrown after the abort, and the object is disposed in every case.
 */
using System;
using System.ServiceModel;

namespace Syrinex.Direct.Branch {
  public class ClientChannelHelper : IDisposable {
    IDisposable _Target;
    public ClientChannelHelper(IDisposable target) {
      _Target = target;
    }
    public void Dispose() {
      var client = _Target as IClientChannel;
      try {
        if (client != null) {
          if (client.State != CommunicationState.Faulted)
            client.Close();
          else
            client.Abort();
        }
      } catch (CommunicationException) {
        client.Abort();
      } catch (TimeoutException) {
        client.Abort();
      } catch (Exception) {
        client.Abort();
        throw;
      } finally {
        _Target.Dispose();
        client = null;
      }
    }
  }
}
