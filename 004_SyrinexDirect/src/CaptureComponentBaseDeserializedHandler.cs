/*
 * Declares a void callback signature that takes one capture component base.
 */
namespace Syrinex.Direct
{
    public delegate void CaptureComponentBaseDeserializedHandler(CaptureComponentBase captureComponentBase);
}
