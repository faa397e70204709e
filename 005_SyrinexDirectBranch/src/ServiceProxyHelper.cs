/*
 * Owns a ClientBase proxy, created by the parameterless constructor when none is given, and ends
 * it on Dispose with close-or-abort rules. OnDisposing lets subclasses act first. Dispose clears
 * the field, so Proxy then throws ObjectDisposedException and a repeated Dispose does nothing.
 */
using System;
using System.ServiceModel;

namespace Syrinex.Direct.Branch {
  public class ServiceProxyHelper<TProxy, TChannel> : IDisposable where TProxy : ClientBase<TChannel>, new() where TChannel : class {
    TProxy _proxy;
    public TProxy Proxy {
      get {
        if (_proxy != null)
          return _proxy;
        else
          throw new ObjectDisposedException("ServiceProxyHelper");
      }
    }

    public ServiceProxyHelper()
      : this(Activator.CreateInstance<TProxy>()) {
    }
    public ServiceProxyHelper(TProxy proxy) {
      _proxy = proxy;
    }
    protected virtual void OnDisposing() {
    }
    public void Dispose() {
      try {
        if (_proxy != null) {
          OnDisposing();
          if (_proxy.State != CommunicationState.Faulted)
            _proxy.Close();
          else
            _proxy.Abort();
        }
      } catch(CommunicationException) {
        _proxy.Abort();
      } catch(TimeoutException) {
        _proxy.Abort();
      } catch (Exception) {
        _proxy.Abort();
        throw;
      } finally {
        _proxy = default(TProxy);
      }
    }
  }
}
