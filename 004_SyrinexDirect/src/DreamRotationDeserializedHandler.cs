/*
 * Declares a void callback signature that takes one rotation value.
 */
namespace Syrinex.Direct
{
    public delegate void DreamRotationDeserializedHandler(Syrinex.Direct.Utility.DreamRotation dreamRotation);
}
