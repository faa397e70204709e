/*
 * Temporarily points a branch proxy client at the URL returned by AsHttp(port) and gives it the
 * default network credentials under the Negotiate scheme for that URL. The original URL and
 * credentials are saved first and restored by Dispose, so the wrapper belongs in a using block
 * around the calls.
 */
using System.Net;
using Syrinex.Direct;
using Syrinex.Direct.DepositGateway.Services.Clients;
namespace CaptureServerUploadService
{
    public class ServiceAsHttpOnly<T> : System.IDisposable where T : IBranchProxy
    {
        private ICredentials _oldCred;
        private string _originalUrl = string.Empty;
        private T _service;
        public ServiceAsHttpOnly(T service, int port)
        {
            _originalUrl = service.Url;
            _service = service;
            _oldCred = service.Credentials;
            service.Url = new System.Uri(service.Url).AsHttp(port).AbsoluteUri;
            CredentialCache cc = new CredentialCache();
            // The cache entry is keyed on the rewritten URL, so it has to be added after the Url
            // change above.
            cc.Add(new System.Uri(service.Url), "Negotiate", CredentialCache.DefaultNetworkCredentials);
            service.Credentials = cc;
        }

        #region IDisposable Members

        public void Dispose()
        {
            _service.Url = _originalUrl;
            _service.Credentials = _oldCred;
        }
        #endregion

        public T Service
        {
            get { return _service; }
        }
    }
}
