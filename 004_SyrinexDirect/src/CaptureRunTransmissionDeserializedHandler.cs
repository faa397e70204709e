/*
 * Declares a void callback signature that takes one capture run transmission.
 */
namespace Syrinex.Direct
{
    public delegate void CaptureRunTransmissionDeserializedHandler(CaptureRunTransmission captureRunTransmission);
}
