/*
 * Declares a void callback signature that takes one processing stage.
 */
namespace Syrinex.Direct
{
    public delegate void ProcessingStageDeserializedHandler(ProcessingStage processingStage);
}
