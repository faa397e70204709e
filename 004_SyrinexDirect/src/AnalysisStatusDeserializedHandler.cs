/*
 * Declares a void callback signature that takes one analysis status.
 */
namespace Syrinex.Direct
{
    public delegate void AnalysisStatusDeserializedHandler(Syrinex.Direct.Utility.AnalysisStatus analysisStatus);
}
