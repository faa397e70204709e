#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Syrinex.Direct.Client.Device;
#endregion

namespace Syrinex.Direct.Branch.UI
{
    /// <summary>
    /// This is a resource that store Color and Image for every
    /// capture device status.
    /// </summary>
    public class DeviceStateResource
    {
        #region Private variable

        /// <summary>
        /// The color list for the device state.
        /// </summary>
        private Dictionary<CaptureDeviceState, Color> _deviceStateColors =
            new Dictionary<CaptureDeviceState, Color>();

        /// <summary>
        /// The image list for the device state.
        /// </summary>
        private Dictionary<CaptureDeviceState, Image> _deviceImages =
            new Dictionary<CaptureDeviceState, Image>();
        #endregion

        /// <summary>
        /// To build a resource for the device state is by pass
        /// the collection of Images
        /// </summary>
        /// <param name="images">The collection of Images for the device state.</param>
        public DeviceStateResource(IDictionary<CaptureDeviceState, Image> images)
        {
            // Every enum value gets a colour, so GetDeviceStateColor never misses a key; the image
            // map only holds states whose supplied image is not null.
            foreach (CaptureDeviceState state in
                Enum.GetValues(typeof(CaptureDeviceState)))
            {
                switch (state)
                {
                    // Device is in Idle state.
                    case CaptureDeviceState.Idle:
                        this._deviceStateColors[state] = Color.LightGreen;
                        break;

                    // Device is in Closed state.
                    case CaptureDeviceState.Closed:
                        this._deviceStateColors[state] = Color.DarkRed;
                        break;

                    // Device is in Offline state.
                    case CaptureDeviceState.Offline:
                        this._deviceStateColors[state] = Color.Red;
                        break;

                    // Device is waiting for READY command.
                    case CaptureDeviceState.Ready:
                        this._deviceStateColors[state] = Color.Green;
                        break;

                    // Device is waiting for new items to be processed
                    // (batch mode).
                    case CaptureDeviceState.Scanning:
                        this._deviceStateColors[state] = Color.Orange;
                        break;

                    // Device is waiting for the next item to be processed.
                    // Results can be returned prior to scanning the next
                    // item.
                    case CaptureDeviceState.Feeding:
                        // Feeding shares Green with Ready; only Idle uses the lighter green.
                        this._deviceStateColors[state] = Color.Green;
                        break;

                    // Busy shares DarkRed with Closed and the default case, so these states differ
                    // only by their image.
                    case CaptureDeviceState.Busy:
                        this._deviceStateColors[state] = Color.DarkRed;
                        break;

                    // Reached only by enum members without their own case, which keeps the colour
                    // map complete if the enum grows.
                    default:
                        // Device is in unknown state.
                        this._deviceStateColors[state] = Color.DarkRed;
                        break;
                }

                // The indexer on the IDictionary throws KeyNotFoundException if a state has no
                // entry, so the caller must supply a key (null allowed) for every
                // CaptureDeviceState value.
                if (images[state] != null)
                {
                    this._deviceImages[state] = images[state];
                }
            }
        }

        /// <summary>
        /// To build a resource for the device state is by pass
        /// the ImageList
        /// </summary>
        /// <param name="images">The ImageList for the device state.</param>
        public DeviceStateResource(ImageList images)
        {
            foreach (CaptureDeviceState state in
                Enum.GetValues(typeof(CaptureDeviceState)))
            {
                // Same colour table as the dictionary constructor; a change to one switch has to
                // be repeated in the other or the two constructors will colour states differently.
                switch (state)
                {
                    // Device is in Idle state.
                    case CaptureDeviceState.Idle:
                        this._deviceStateColors[state] = Color.LightGreen;
                        break;

                    // Device is in Closed state.
                    case CaptureDeviceState.Closed:
                        this._deviceStateColors[state] = Color.DarkRed;
                        break;

                    // Device is in Offline state.
                    case CaptureDeviceState.Offline:
                        this._deviceStateColors[state] = Color.Red;
                        break;

                    // Device is waiting for READY command.
                    case CaptureDeviceState.Ready:
                        this._deviceStateColors[state] = Color.Green;
                        break;

                    // Device is waiting for new items to be processed
                    // (batch mode).
                    case CaptureDeviceState.Scanning:
                        this._deviceStateColors[state] = Color.Orange;
                        break;

                    // Device is waiting for the next item to be processed.
                    // Results can be returned prior to scanning the next
                    // item.
                    case CaptureDeviceState.Feeding:
                        this._deviceStateColors[state] = Color.Green;
                        break;

                    case CaptureDeviceState.Busy:
                        this._deviceStateColors[state] = Color.DarkRed;
                        break;

                    default:
                        // Device is in unknown state.
                        this._deviceStateColors[state] = Color.DarkRed;
                        break;
                }

                // Images are looked up by the enum member name, so the ImageList keys must match
                // the state names exactly, e.g. "Idle" or "Offline"; a missing key gives null and
                // the state is left out of the image map.
                if (images.Images[state.ToString()] != null)
                {
                    this._deviceImages[state] = images.Images[state.ToString()];
                }
            }
        }

        #region general application methods

        /// <summary>
        /// This method will retrieve the color for the device state.
        /// </summary>
        /// <param name="state">The device state.</param>
        /// <returns>The device state color.</returns>
        public Color GetDeviceStateColor(CaptureDeviceState state)
        {
            // Cannot miss, because both constructors assign a colour to every defined state; a
            // cast value outside the enum would still throw.
            return this._deviceStateColors[state];
        }

        /// <summary>
        /// This method will retrieve the image for the device state.
        /// </summary>
        /// <param name="state">The device state.</param>
        /// <returns>The device state image.</returns>
        public Image GetDeviceStateImage(CaptureDeviceState state)
        {
            // Throws KeyNotFoundException for a state whose image was null or absent when the
            // resource was built.
            return this._deviceImages[state];
        }

        #endregion
    }
}
