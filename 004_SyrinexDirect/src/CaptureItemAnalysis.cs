/*
 * Declares a void callback signature that takes one capture item analysis.
 */
using System.Dynamic;
using Syrinex.EvvaDex;

namespace Syrinex.Direct
{
    public delegate void CaptureItemAnalysisDeserializedHandler(Syrinex.Direct.Utility.CaptureItemAnalysis captureItemAnalysis);
}
