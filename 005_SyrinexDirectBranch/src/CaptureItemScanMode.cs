using Syrinex.Direct.Client;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// Values of CaptureItemBase.ScanMode beyond the capture manager's own ScanMode values.
    /// </summary>
    public static class CaptureItemScanMode
    {
        /// <summary>An item that was presented electronically and never scanned at the branch.</summary>
        public const int ElectronicPresentment = (int)ScanMode.Off + 1;
    }
}
