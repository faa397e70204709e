/*
 * Holds the messaging schema namespace string that the XmlType attributes also spell out.
 */
namespace Syrinex.Direct.Messaging
{
    public class Namespaces
    {
        public const string Message = "http://schemas.solnero.com/direct/messaging";
    }
}
