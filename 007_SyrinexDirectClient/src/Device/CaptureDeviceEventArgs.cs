/*
 * Holds the payloads for capture device events, plus an extension that maps XCaptureStatus values
 * to localized resource text. CaptureDeviceBase raises CaptureExceptionEventArgs with the status
 * formatted as an enum name string. GetResourcedMessage parses that string back into the enum and
 * passes it through ToStringResourced. DeviceStateChangedEventArgs carries the previous and
 * current state that SetDeviceState passes when the state actually changes.
 */
namespace Syrinex.Direct.Client.Device {
    using System;
    using Syrinex.Capture;
    using CaptureResources = Syrinex.Capture.Properties.Resources;

    public class CaptureExceptionEventArgs : EventArgs {
        public CaptureExceptionEventArgs(String status) {
            Status = status;
        }

        public String Status { get; private set; }

        /// <summary>
        /// Gets the localized message for the status, or the raw status when it is not a known <see cref="XCaptureStatus"/>.
        /// </summary>
        public String GetResourcedMessage() {
            try {
                // Enum.Parse here is case-sensitive and also accepts numeric text. For example,
                // "Jam" becomes XCaptureStatus.Jam and then its resource string. "jam" or "Foo"
                // throws and falls back to the raw text. "999" parses to an undefined value, which
                // ToStringResourced turns into "Unknown".
                XCaptureStatus status = (XCaptureStatus)Enum.Parse(typeof(XCaptureStatus), Status);
                return status.ToStringResourced();
            }
            catch {
                return Status;
            }
        }
    }

    public static class XCaptureStatusExtensions {
        /// <summary>
        /// Each listed member returns the resource property whose name is "XCaptureStatus_"
        /// followed by the member name. Any other value returns the fixed, non-localized text
        /// "Unknown".
        /// </summary>
        public static String ToStringResourced(this XCaptureStatus status) {
            switch (status) {
                case XCaptureStatus.Success:
                    return CaptureResources.XCaptureStatus_Success;
                case XCaptureStatus.Jam:
                    return CaptureResources.XCaptureStatus_Jam;
                case XCaptureStatus.DoubleFeed:
                    return CaptureResources.XCaptureStatus_DoubleFeed;
                case XCaptureStatus.PocketFull:
                    return CaptureResources.XCaptureStatus_PocketFull;
                case XCaptureStatus.DeviceLoadFailure:
                    return CaptureResources.XCaptureStatus_DeviceLoadFailure;
                case XCaptureStatus.DeviceReferenceNull:
                    return CaptureResources.XCaptureStatus_DeviceReferenceNull;
                case XCaptureStatus.SortPatternLoadFailure:
                    return CaptureResources.XCaptureStatus_SortPatternLoadFailure;
                case XCaptureStatus.NoInkCartridge:
                    return CaptureResources.XCaptureStatus_NoInkCartridge;
                case XCaptureStatus.NoPaper:
                    return CaptureResources.XCaptureStatus_NoPaper;
                case XCaptureStatus.HasPaper:
                    return CaptureResources.XCaptureStatus_HasPaper;
                case XCaptureStatus.CoverOpen:
                    return CaptureResources.XCaptureStatus_CoverOpen;
                case XCaptureStatus.Scanning:
                    return CaptureResources.XCaptureStatus_Scanning;
                case XCaptureStatus.ReadFailure:
                    return CaptureResources.XCaptureStatus_ReadFailure;
                case XCaptureStatus.LatePocket:
                    return CaptureResources.XCaptureStatus_LatePocket;
                case XCaptureStatus.Null:
                    return CaptureResources.XCaptureStatus_Null;
                case XCaptureStatus.UnableToLoadDll:
                    return CaptureResources.XCaptureStatus_UnableToLoadDll;
                case XCaptureStatus.CommunicationFailure:
                    return CaptureResources.XCaptureStatus_CommunicationFailure;
                case XCaptureStatus.Other:
                    return CaptureResources.XCaptureStatus_Other;
                case XCaptureStatus.NotImplemented:
                    return CaptureResources.XCaptureStatus_NotImplemented;
                case XCaptureStatus.CoverClosed:
                    return CaptureResources.XCaptureStatus_CoverClosed;
                case XCaptureStatus.SocketError:
                    return CaptureResources.XCaptureStatus_SocketError;
                default:
                    return "Unknown";
            }
        }
    }

    public class DeviceStateChangedEventArgs : EventArgs {
        /// <summary>
        /// Both states are fixed at construction and exposed read-only, so handlers cannot change
        /// what later handlers see.
        /// </summary>
        private CaptureDeviceState _previousState;
        private CaptureDeviceState _currentState;

        public DeviceStateChangedEventArgs(CaptureDeviceState previousState, CaptureDeviceState currentState) {
            _previousState = previousState;
            _currentState = currentState;
        }

        public CaptureDeviceState PreviousDeviceState {
            get { return _previousState; }
        }

        public CaptureDeviceState CurrentDeviceState {
            get { return _currentState; }
        }
    }
}
