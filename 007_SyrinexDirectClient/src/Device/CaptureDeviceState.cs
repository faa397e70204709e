/*
 * Lists the states a capture device reports and declares the handler signatures for state-change
 * and capture-exception events.
 */
namespace Syrinex.Direct.Client.Device
{
    public enum CaptureDeviceState
    {
        Unknown,
        Disabled,
        Offline,
        Closed,
        Idle,
        Ready,
        Busy,
        Feeding,
        Scanning
    }

    public delegate void DeviceStateChangedEventHandler(object sender, DeviceStateChangedEventArgs e);

    public delegate void CaptureExceptionEventHandler(object sender, CaptureExceptionEventArgs e);
}
