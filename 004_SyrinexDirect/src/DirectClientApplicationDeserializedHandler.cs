/*
 * Declares a void callback signature that takes one client application.
 */
namespace Syrinex.Direct
{
    public delegate void DirectClientApplicationDeserializedHandler(DirectClientApplication directClientApplication);
}
