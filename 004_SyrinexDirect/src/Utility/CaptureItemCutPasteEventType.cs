/*
 * Declares the cut/paste event handler delegate and an enum of cut and paste event kinds, valued 0
 * (CutPerformed) through 4 (PasteCompleted).
 */
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    [ComVisible(false)]
    public delegate void CaptureItemCutPasteEventHandler(object sender, CaptureItemCutPasteEventArgs e);

    public enum CaptureItemCutPasteEventType
    {
        CutPerformed,
        CutCancelled,
        PasteRequested,
        PasteError,
        PasteCompleted
    }
}
