/*
 * Declares a void callback signature that takes one physical item.
 */
namespace Syrinex.Direct
{
    public delegate void PhysicalItemDeserializedHandler(PhysicalItem physicalItem);
}
