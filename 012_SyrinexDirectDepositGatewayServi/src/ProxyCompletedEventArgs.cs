using System;
using System.ComponentModel;

namespace Syrinex.Direct.DepositGateway.Services
{
    /// <summary>
    /// What the generated proxies' *CompletedEventArgs share: the first result of the call.
    /// </summary>
    public class ProxyCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        private object[] results;

        protected ProxyCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public T Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (T)this.results[0];
            }
        }
    }
}
