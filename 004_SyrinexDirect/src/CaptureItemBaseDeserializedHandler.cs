/*
 * Declares a void callback signature that takes one capture item base.
 */
namespace Syrinex.Direct
{
    public delegate void CaptureItemBaseDeserializedHandler(CaptureItemBase captureItemBase);
}
