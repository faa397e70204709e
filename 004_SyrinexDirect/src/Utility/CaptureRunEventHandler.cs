/*
 * Delegate type for CaptureRunEventArgs events, hidden from COM by ComVisible(false).
 */
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    [ComVisible(false)]
    public delegate void CaptureRunEventHandler(object sender, CaptureRunEventArgs e);
}
