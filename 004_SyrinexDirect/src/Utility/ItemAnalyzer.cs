using System;
using System.Collections.Generic;
using System.Linq;
using Syrinex.Direct.Configuration;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Amount recognition of one item through a recognition session, and the marking of its
    /// results against the configured confidence thresholds.
    /// </summary>
    public static class ItemAnalyzer
    {
        /// <summary>
        /// Sends the image and MICR to the session, waits for its results and marks them.
        /// </summary>
        public static CarLarResults GetCarLarResults(string docName, byte[] image, IxvivikSession session, string micr, AmountRecognitionConfiguration config)
        {
            IxvivikRequest request = session.IcrSendWithMicr(docName, image, (uint)image.Length, micr, string.Empty, string.Empty);
            CarLarResults results = session.GetResults(request);
            if (results != null)
                AssignCarLarResults(results, config);
            return results;
        }

        /// <summary>
        /// The MICR text sent with an item: the values of the configured MICR fields (the default
        /// fields when none are configured) joined by spaces, or the raw MICR line when the item
        /// holds none of them.
        /// </summary>
        public static string GetCarLarMicr(PhysicalItem item, AmountRecognitionConfiguration config)
        {
            IEnumerable<string> names = config.MicrFields.Count > 0
                ? config.MicrFields.Cast<string>()
                : AmountRecognitionConfiguration.DefaultMicrFields;
            string micr = string.Join(" ", names.Select(n => item.Fields[n]).Where(v => !string.IsNullOrEmpty(v)));
            return micr.Length > 0 ? micr : item.RawMicr ?? string.Empty;
        }

        /// <summary>
        /// Marks each recognised field passed when its score reaches its threshold (the field's
        /// threshold override, else the FailureThreshold); the results pass with a passed, non
        /// empty amount, and take the review threshold of the amount.
        /// </summary>
        public static void AssignCarLarResults(CarLarResults results, AmountRecognitionConfiguration config)
        {
            AmountRecognitionTheshold amountThreshold = null;
            if (results.Amount != null)
                amountThreshold = Mark(results.Amount, config);
            foreach (CarLarField field in results.Fields)
                Mark(field, config);

            results.Passed = results.Amount != null && results.Amount.Passed && !string.IsNullOrEmpty(results.Amount.Value);
            results.ReviewThreshold = amountThreshold != null ? amountThreshold.ReviewThreshold : config.ReviewThreshold;
        }

        private static AmountRecognitionTheshold Mark(CarLarField field, AmountRecognitionConfiguration config)
        {
            AmountRecognitionTheshold threshold = config.Thresholds.FirstOrDefault(t => string.Equals(t.Name, field.Name, StringComparison.OrdinalIgnoreCase));
            field.Passed = field.Score >= (threshold != null ? threshold.Threshold : config.FailureThreshold);
            return threshold;
        }
    }

    /// <summary>
    /// The local data cache keeps runs in one folder per processing date.
    /// </summary>
    public static class DataCacheUtility
    {
        /// <summary>
        /// The name format of the date folders.
        /// </summary>
        public const string DateFormat = "yyyyMMdd";

        /// <summary>
        /// Deletes the date folders of the cache that are more than days days old.
        /// </summary>
        public static void CleanCache(int days, string cachePath)
        {
            if (!System.IO.Directory.Exists(cachePath))
                return;
            DateTime limit = DateTime.Today.AddDays(-days);
            foreach (string folder in System.IO.Directory.GetDirectories(cachePath))
            {
                DateTime date;
                if (DateTime.TryParseExact(System.IO.Path.GetFileName(folder), DateFormat, System.Globalization.CultureInfo.InvariantCulture,
                        System.Globalization.DateTimeStyles.None, out date) && date < limit)
                    System.IO.Directory.Delete(folder, true);
            }
        }
    }

    /// <summary>
    /// Argument checks.
    /// </summary>
    public static class Validation
    {
        public static void VerifyReferenceNotNull<T>(T reference, string name) where T : class
        {
            if (reference == null)
                throw new ArgumentNullException(name);
        }
    }
}
