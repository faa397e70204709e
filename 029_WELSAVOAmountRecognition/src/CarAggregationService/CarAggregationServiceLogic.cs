/*
 * Owns the service host's lifetime: the constructor builds and opens the WCF host, and Stop closes
 * the engine session before the host, tracing any failure instead of throwing it.
 */
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;
using System;

namespace WELSAVO.AmountRecognition.CarAggregationService
{
    public class CarAggregationServiceLogic
    {
        private CarAggregationService _hostService;
        public CarAggregationServiceLogic()
        {
            _hostService = new CarAggregationService();            
            _hostService.Open();
        }

        public void Stop()
        {
            try
            {
                // The engine session is closed first so that no new session is opened while the
                // host shuts down.
                _hostService.CloseConneciton();
                _hostService.Close();
            }
            catch (Exception ex)
            {
                Diagnostics.Trace(string.Format("Exception while stopping CarAggregationService: {0}", ex.ToString()));
            }
        }
    }
}
