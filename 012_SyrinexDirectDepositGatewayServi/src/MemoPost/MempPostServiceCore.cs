using Syrinex.Direct.DepositGateway.Core;
using System.Threading;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    public class MempPostServiceCore
    {
        private bool _bInitialized;
        private MemoPostProcessManager _mppm;
        
        public MempPostServiceCore()
       { 
            
       }
       
        /// <summary>
        /// Creates the process manager only once, so repeated Start calls reuse the same manager.
        /// </summary>
        private void Initialize()
        {
            if (_bInitialized == false)
            {
                _mppm = new MemoPostProcessManager();
                _bInitialized = true;
            }
        }

        public bool Start()
        {
            Initialize();
            if (_mppm != null)
            {
                _mppm.Start();
            }
            // A fixed five-second wait is the only sync with the worker threads; IsRunning is
            // sampled once afterward, so a slower start reports false.
            Thread.Sleep(5000); // wait for workers on different thread to start

            //return if task manager has started
            if (_mppm.IsRunning)
            {
                return true;
            }
            return false;
        }

        public bool Stop()
        {
            if (_mppm != null)
            {
                _mppm.Stop();
            }
            // Same fixed wait as Start. If workers have not finished within five seconds, this
            // returns false even though the stop was requested.
            Thread.Sleep(5000); // wait for workers on different thread to stop

            //return if task manager has stopped
            if (_mppm == null || _mppm.IsRunning == false)
            {
                return true;
            }
            return false;
        }
        
        public MemoPostStatusManager GetStatusManager() 
        {
            // Throws if Start was never called, because the manager is created only in Initialize.
            return _mppm.GetStatusManager();         
        }

    }
}
