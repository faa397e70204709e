/*
 * Declares a void callback signature that takes one analysis result.
 */
namespace Syrinex.Direct
{
    public delegate void AnalysisResultDeserializedHandler(Syrinex.Direct.Utility.AnalysisResult analysisResult);
}
