/*
 * Declares a void callback signature that takes one virtual item.
 */
namespace Syrinex.Direct
{
    public delegate void VirtualItemDeserializedHandler(VirtualItem virtualItem);
}
