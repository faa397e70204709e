/*
 * Delegate type for ItemInsertConfirmationEventArgs events, hidden from COM by ComVisible(false).
 */
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    [ComVisible(false)]
    public delegate void ItemInsertConfirmationEventHandler(object sender, ItemInsertConfirmationEventArgs e);
}
