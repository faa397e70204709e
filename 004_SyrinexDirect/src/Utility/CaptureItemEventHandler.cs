/*
 * Delegate type for CaptureItemEventArgs events, hidden from COM by ComVisible(false).
 */
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    [ComVisible(false)]
    public delegate void CaptureItemEventHandler(object sender, CaptureItemEventArgs e);
}
