/*
 * Serializable holder of make, model, serial and version strings plus an isInitalized flag, with
 * no logic of its own.
 */
using Syrinex.EvvaDex.Extensions;

using System;

namespace Syrinex.Direct.Utility
{
    [Serializable()]
    public class WebScanData
    {
        public WebScanData()
        { }

        public bool isInitalized { get; set; }
        public string make { get; set; }
        public string model { get; set; }
        public string serial { get; set; }
        public string version { get; set; }
    }
}
