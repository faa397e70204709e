using System;
using System.Collections.Specialized;
using System.Linq;
using Syrinex.Direct;
using Syrinex.Direct.Configuration;
using CaptureServerUploadService;

// Set of extensions for Direct Capture Engine Upload Service classes
namespace CaptureServerUploadService
{
    public static class CEUSExtensions
    {
        /// <summary>
        /// string.Format with this string as the format.
        /// </summary>
        public static string FormatString(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// The setting under key as a number, or defaultValue when it is missing or not a number.
        /// </summary>
        public static int TryParse(this NameValueCollection settings, string key, int defaultValue)
        {
            int value;
            // A missing key gives null, which fails to parse, e.g. "42" gives 42 while "abc" or no
            // key gives defaultValue.
            return int.TryParse(settings[key], out value) ? value : defaultValue;
        }

        /// <summary>
        /// Extension method to change the time for a timer.
        /// The timer is set for single use...so there is a change both
        /// the interval and the time after which it will run.
        /// </summary>
        /// <param name="timer">The Timer Extension</param>
        /// <param name="intervalMilliseconds">Milleseconds for the interval and the first time to start</param>
        public static void Change(this System.Threading.Timer timer, int intervalMilliseconds)
        {
            // The due time and period are equal, e.g. 5000 fires after 5 s and every 5 s after
            // that; a null timer is ignored.
            if (timer != null) timer.Change(intervalMilliseconds, intervalMilliseconds);
        }

        /// <summary>
        /// Extension method to get the Device ID from a capture item, given its Id.
        /// </summary>
        /// <param name="run">The Run Extension</param>
        /// <param name="itemId">Item Id</param>
        /// <returns></returns>
        public static string GetDeviceIdFromItem(this Syrinex.Direct.CaptureRun run, Guid itemId)
        {
            if (run.Items.Contains(itemId))
            {
                // The sequence is zero-padded to at least 15 digits and its leading digits, as
                // many as DeviceId has, are the device id; e.g. 123 with a 4-character DeviceId
                // gives "0000".
                return run.Items[itemId].CaptureSequence.ToString("#000000000000000").Substring(0,run.DeviceId.Length);
            }
            else if (run.RemovedItems.Contains(itemId))
            {
                return run.RemovedItems[itemId].CaptureSequence.ToString("#000000000000000").Substring(0, run.DeviceId.Length);
            }
            // Empty when the item is in neither the current nor the removed items.
            return string.Empty;
        }

        /// <summary>
        /// Extension method to convert a Run to a Deposit
        /// </summary>
        /// <param name="run">Run to be converted</param>
        /// <returns>Deposit for Chooseit</returns>
        public static Deposit ToDeposit(this CaptureRun run)
        {
            Deposit deposit = new Deposit
            {
                DepositId = run.Id,
                ItemCount = run.GetAllItems().ToList().Count,
                ApplicationName = run.Origin.ToString(),
                Username = run.UserName,
                CapturedProcessingDate = run.Created,
                CurrentProcessingDate = run.ProcessingDate,
                BranchReceivedDate = run.CaptureEngineReceived,
                IsCancelled = run.Cancelled,
                SourceGroup = run.BranchGroupName,
                SourceName = run.BranchName,
                WorkTypeName = run.WorkTypeName,
                // PBatch 36302 Store the AutoSubmitted flag.
                AutoSubmitted = run.AutoSubmitted,
                DeviceIdLength = !string.IsNullOrEmpty(run.DeviceId) ? run.DeviceId.Length : -1
            };

            return deposit;
        }


        /// <summary>
        /// Extension method for a ThrowIfNull
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="argument"></param>
        /// <param name="name"></param>
        public static void ThrowIfNull<T>(this Nullable<T> argument, string name) where T : struct
        {
            // Comparing a Nullable to null tests HasValue.
            if (argument == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        /// <summary>
        /// AFSPBATCH-20126.
        /// Check if necessary Upload all images per roll of every deposit item.
        /// "Branch/PAT capture, reinsert the item but don't scan all images roll by roll, save it without
        /// reinserting at all, or just don't reinsert the original item and scan it fresh."
        /// This leaves out Rolls that has no Images. We need those rolls to copy the files and make it "uploadable".
        /// </summary>
        /// <returns></returns>
        public static TransmissionFactory.ImageUploadOptions
            GetImageTransmissionFlags(this CaptureRun run, CaptureEngineConfiguration config)
        {
            // A cancelled run uploads no images unless UploadCanceledRunImages is set; otherwise
            // all images are uploaded.
            TransmissionFactory.ImageUploadOptions option =

                (!config.UploadCanceledRunImages && run.Cancelled)
                    ? TransmissionFactory.ImageUploadOptions.None
                    : TransmissionFactory.ImageUploadOptions.All;

            // Grayscale is added only when images are uploaded at all.
            if (option != TransmissionFactory.ImageUploadOptions.None && config.UploadGrayscale)
            {
                //if setting, mask in the Grayscale flag
                option |= TransmissionFactory.ImageUploadOptions.Grayscale;
            }

            return option;
        }

        // PBatch 22137 Adding Trace to uploader to match server

        /// <summary>
        /// Converts an Imagewrapper object into a trace string for easy diagnostics
        /// </summary>
        /// <param name="wrapper">ImageWrapper object to be traced</param>
        /// <returns></returns>
        public static string ToTraceString(this Syrinex.Direct.Common.ImageWrapper wrapper)
        {
            if (wrapper != null)
            {
                // The image type is left-aligned in 20 characters and the item GUID right-aligned
                // in 25.
                return String.Format(
                "{0, -20}{1} bytes {2, 25}",
                wrapper.ImageType,
                wrapper.ImageData != null ? wrapper.ImageData.Length.ToString() : "null",
                wrapper.ItemGuid);
            }
            return "null";
        }

    }
}
