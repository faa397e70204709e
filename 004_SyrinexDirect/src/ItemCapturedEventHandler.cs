/*
 * Standard sender and event arguments signature for an item-captured event.
 */
namespace Syrinex.Direct
{
    public delegate void ItemCapturedEventHandler(object sender, CaptureEventArgs e);
}
