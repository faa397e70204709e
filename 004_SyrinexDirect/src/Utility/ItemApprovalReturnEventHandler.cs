/*
 * Delegate type for ItemApprovalEventArgs events, hidden from COM by ComVisible(false).
 */
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    [ComVisible(false)]
    public delegate void ItemApprovalEventHandler(object sender, ItemApprovalEventArgs e);
}
