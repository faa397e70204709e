using SolneRo;

namespace Syrinex.Direct.Dll.Configuration
{
    /// <summary>
    /// The sides that a DeviceConfiguration.CaptureType captures. A colour depth names no side and
    /// every capture type scans both, so Back is the empty mask and is always included.
    /// </summary>
    public static class CaptureImageType
    {
        public const ItemColorDepth Back = 0;
    }
}
