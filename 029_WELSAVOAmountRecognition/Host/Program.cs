using System;
using System.Threading;
using WELSAVO.AmountRecognition.CarAggregationService;

namespace WELSAVO.AmountRecognition.Host
{
    /// <summary>
    /// Start of the CAR aggregation service: CarAggregationServiceLogic opens the WCF host that
    /// App.config describes and runs it until Ctrl+C.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };

            var logic = new CarAggregationServiceLogic();
            Console.WriteLine("CarAggregationService started; Ctrl+C stops it.");
            stop.WaitOne();
            logic.Stop();
        }
    }
}
