/*
 * Turns a Syrinex.Capture item into a CaptureItemBase. ConvertItemData fills the target in a fixed
 * order. It sets the amount type from the debit/credit flag, optionally takes the Id from DocId,
 * and copies duplicate, image-quality and raw MICR data unless lowSpeed is set. It then passes the
 * field list to SetFields, whose rules decide which property or field each captured key lands in.
 * ConvertItem adds the file work: it rewrites rotated or swapped images in the data directory,
 * attaches whichever images exist through a LocalFileImageProvider for the run, and moves the
 * item's XML file into the run directory.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Syrinex.Direct.Imaging;

using Syrinex.Direct.Security;
using Syrinex.EvvaDex;
using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Direct.Utility
{
    public class XCaptureItemConverter
    {
        public XCaptureItemConverter()
        { }

        /// <summary>
        /// Runs the full ConvertItem path on a new PhysicalItem, using the DocId as its Id.
        /// </summary>
        public static PhysicalItem CreateNewItem(Syrinex.Capture.XCaptureItem xItem, string dataDirectory, CaptureRun run)
        {
            PhysicalItem item = new PhysicalItem();

            ConvertItem(item, xItem, dataDirectory, run, true);

            return item;
        }

        public static void ConvertItemData(CaptureItemBase directItem, Syrinex.Capture.XCaptureItem xItem, bool useDocId, bool lowSpeed, List<CaptureError> captureErrors, List<CaptureKey> keys)
        {
            SetAmountType(directItem, xItem);
            if (useDocId)
                directItem.Id = xItem.DocId;
            if (!lowSpeed)
                SetHighSpeedData(directItem, xItem);
            SetFields(directItem, xItem, lowSpeed, captureErrors, keys);
        }

        public static void ConvertItemData(CaptureItemBase directItem, Syrinex.Capture.XCaptureItem xItem, bool useDocId, bool lowSpeed)
        {
            // Missing lookup tables become empty lists, so SetFields then matches no error codes
            // or keys, and only the built-in keys and the final fallback apply.
            List<CaptureError> captureErrors = CaptureError.AvailableErrorCodes != null ? CaptureError.AvailableErrorCodes.OfType<CaptureError>().ToList<CaptureError>() : new List<CaptureError>();
            List<CaptureKey> keys = Collections.CaptureFieldDictionary.AvailableKeys != null ? Collections.CaptureFieldDictionary.AvailableKeys.OfType<CaptureKey>().ToList<CaptureKey>() : new List<CaptureKey>();
            ConvertItemData(directItem, xItem, useDocId, lowSpeed, captureErrors, keys);
        }

        public static void SetFields(CaptureItemBase directItem, Syrinex.Capture.XCaptureItem xItem, bool lowSpeed, List<CaptureError> captureErrors, List<CaptureKey> keys)
        {
            // Events stay suspended for the whole loop and are resumed once at the end, with
            // false.
            directItem.SuspendEvents();
            foreach (Syrinex.Capture.XCaptureItemField field in xItem.CaptureItemData.CaptureItemFields)
            {
                CaptureKey directKey = null;
                // Fields with a null value are skipped entirely. A whitespace-only value trims to
                // empty and passes every special case below, so it reaches only the key lookup and
                // the final fallback.
                if (field.Value != null)
                {
                    field.Value = field.Value.Trim();

                    // The value is read as an integer first: "1" or any nonzero number gives true,
                    // "0" gives false, and text such as "Y" throws FormatException out of the
                    // loop.
                    if (field.Value != string.Empty && string.Compare(field.Key, "NOMICR", true) == 0)
                        directItem.NoMICR = System.Convert.ToBoolean(System.Convert.ToInt32(field.Value));

                    if (field.Value != string.Empty && string.Compare(field.Key, "ItemTypeName", true) == 0)
                    {
                        // The captured type replaces the item's type only on a low-speed pass or
                        // when none is set yet; otherwise the field is not consumed here and falls
                        // through to the checks below.
                        if (lowSpeed || directItem.ItemTypeName == string.Empty || directItem.ItemTypeName == null || directItem.ItemTypeName == CaptureItemType.Unassigned.Name)
                        {
                            directItem.ItemTypeName = field.Value;
                            continue;
                        }
                    }

                    if (field.Value != string.Empty && string.Compare(field.Key, "Sequence", true) == 0 && directItem.CaptureSequence == 0)
                        directItem.CaptureSequence = System.Convert.ToDouble(field.Value);
                    else
                    {
                        // Like Sequence, Amount is filled only while it is still 0. An amount that
                        // fails to parse is stored as 0, and the field is consumed either way, so
                        // it never reaches Fields.
                        if (field.Value != string.Empty && string.Compare(field.Key, "Amount", true) == 0 && directItem.Amount == 0)
                        {
                            try
                            {
                                directItem.Amount = new Currency(field.Value, false);
                            }
                            catch (System.Exception)
                            {
                                directItem.Amount = 0;
                            }
                            continue;
                        }

                        // A field whose name matches a known error code is always consumed. It
                        // records the error only on a PhysicalItem and only for counts above 0, so
                        // "0" is dropped, and on a PhysicalItem a non-numeric value throws.
                        if (field.Value != string.Empty && captureErrors != null)
                        {
                            // Error-code and key names are matched case-sensitively here, unlike
                            // the built-in keys above.
                            CaptureError error = captureErrors.FirstOrDefault((CaptureError e) => e.Name == field.Key);
                            if (error != null)
                            {
                                if (directItem is PhysicalItem && System.Convert.ToInt32(field.Value) > 0)
                                    ((PhysicalItem)directItem).Analysis.AddCaptureError(error.Name);
                                continue;
                            }
                        }

                        if (keys != null)
                        {
                            directKey = keys.FirstOrDefault((CaptureKey k) => k.Name == field.Key);
                            if (directKey != null)
                            {
                                // A known key always gets an entry: the trimmed value if Fields
                                // accepts it, otherwise "?".
                                if (directItem.Fields.IsValid(field.Key, field.Value))
                                    directItem.Fields[directKey.Name] = field.Value;
                                else
                                    directItem.Fields[directKey.Name] = "?";
                                continue;
                            }
                        }

                        // Unknown keys are stored only when Fields does not enforce constraints,
                        // and they never overwrite a value already present, so the first
                        // occurrence of a repeated unknown key wins.
                        if (!directItem.Fields.EnforceConstraints && !directItem.Fields.Contains(field.Key))
                            directItem.Fields[field.Key] = field.Value;
                    }
                }
            }
            directItem.ResumeEvents(false);
        }

        /// <summary>
        /// Only a PhysicalItem with an Analysis gets duplicate and image-quality data; RawMicr is
        /// copied for every item type.
        /// </summary>
        private static void SetHighSpeedData(CaptureItemBase directItem, Syrinex.Capture.XCaptureItem xItem)
        {
            if (directItem is PhysicalItem)
            {
                PhysicalItem item = (PhysicalItem)directItem;
                if (item.Analysis != null)
                {
                    // Reading DuplicateDocIdGUID is guarded: if it throws, the duplicate id
                    // becomes Guid.Empty and the remaining assignments still run.
                    try
                    {
                        item.Analysis.DuplicateItemId = xItem.DuplicateDocIdGUID;
                    }
                    catch
                    {
                        item.Analysis.DuplicateItemId = System.Guid.Empty;
                    }
                    item.Analysis.IsDuplicate = xItem.Duplicate;
                    item.Analysis.IqaResults = new ImageQualityResults();
                    item.Analysis.IqaResults.Iqa1 = (int)xItem.IQA1;
                    item.Analysis.IqaResults.Iqa2 = (int)xItem.IQA2;
                }
            }

            directItem.RawMicr = xItem.CaptureItemData.MICR;
        }


        /// <summary>
        /// Any DBCR value other than Credit, Debit or Both maps to AmountType.None.
        /// </summary>
        private static void SetAmountType(CaptureItemBase directItem, Syrinex.Capture.XCaptureItem xItem)
        {
            Syrinex.Capture.XCaptureItemData.DebitCredit dbcr = xItem.CaptureItemData.DBCR;
            AmountType amountType;
            if (dbcr == Syrinex.Capture.XCaptureItemData.DebitCredit.Credit)
                amountType = AmountType.Credit;
            else if (dbcr == Syrinex.Capture.XCaptureItemData.DebitCredit.Debit)
                amountType = AmountType.Debit;
            else if (dbcr == Syrinex.Capture.XCaptureItemData.DebitCredit.Both)
                amountType = AmountType.Both;
            else
                amountType = AmountType.None;
            directItem.AmountType = amountType;
        }

        public static void ConvertItem(CaptureItemBase directItem, Syrinex.Capture.XCaptureItem xItem, string dataDirectory, CaptureRun run, bool useDocId)
        {
            // lowSpeed is passed as false, so this path always copies the high-speed data.
            ConvertItemData(directItem, xItem, useDocId, false);
            LocalFileImageProvider provider = new LocalFileImageProvider(run);
            // Images are reoriented on disk before they are attached, so the provider receives the
            // corrected files.
            AssimilateImages(directItem, xItem, provider, dataDirectory.ThrowIfNotValidFolderPath());
            string source = Path.Combine(dataDirectory.ThrowIfNotValidFolderPath(), xItem.DocId.ToString() + ".XML");
            string destination = Path.Combine(provider.GetRunDirectory().ThrowIfNotValidFolderPath(), xItem.DocId.ToString() + ".XML");
            // The XML moves only when the source file exists and the data directory path does not
            // contain the run directory path, compared case-insensitively. When the data directory
            // is the run directory or lies under it, the file stays put.
            if (dataDirectory.IndexOf(provider.GetRunDirectory(), System.StringComparison.OrdinalIgnoreCase) == -1 && File.Exists(source))
                MoveItemXml(source, destination);
            directItem.ImageProvider = provider;
        }

        /// <summary>
        /// Tries the move up to three times, pausing one second after each failure, so the worst
        /// case adds about three seconds. A FileNotFoundException ends the retries at once without
        /// the pause, and File.Move also fails while the destination already exists.
        /// </summary>
        private static void MoveItemXml(string sourcePath, string destinationPath)
        {
            bool error = false;

            for (int pass = 0; pass < 3; ++pass)
            {
                try
                {
                    File.Move(sourcePath, destinationPath);
                    error = false;
                    break;
                }
                catch (System.Exception ex)
                {
                    error = true;
                    Auditor.LogMessageVerbose(string.Format("{0} error attempting to move {1} to {2}.", ex.GetType().ToString(), sourcePath, destinationPath));
                    if (ex is FileNotFoundException)
                        break;
                }

                System.Threading.Thread.Sleep(1000); // 1 second wait
            }

            // Each failed attempt is logged verbosely; an error event is written only if the
            // source file is still on disk after the last try.
            if (error && File.Exists(sourcePath))
                Auditor.LogEvent(string.Format("File {0} still exists on disk.  This should be removed manually.", sourcePath), System.Diagnostics.EventLogEntryType.Error);
        }

        /// <summary>
        /// The first image pair is rewritten as G4 TIFF and the second through grayscale
        /// conversion. The attach calls map pair 1 to the bitonal types and pair 2 to the grayscale
        /// types. A missing file is skipped silently, so an item can end up with fewer than four
        /// images.
        /// </summary>
        private static void AssimilateImages(CaptureItemBase item, Syrinex.Capture.XCaptureItem xItem, ImageFileProviderBase provider, string dataDirectory)
        {
            ReorentateImages(xItem.FrontImage1, xItem.BackImage1, dataDirectory, true);
            ReorentateImages(xItem.FrontImage2, xItem.BackImage2, dataDirectory, false);

            AttachImageIfFileExists(provider, item, ImageType.FrontBitonal, Path.Combine(dataDirectory, xItem.FrontImage1.FileName));
            AttachImageIfFileExists(provider, item, ImageType.BackBitonal, Path.Combine(dataDirectory, xItem.BackImage1.FileName));
            AttachImageIfFileExists(provider, item, ImageType.FrontGrayscale, Path.Combine(dataDirectory, xItem.FrontImage2.FileName));
            AttachImageIfFileExists(provider, item, ImageType.BackGrayscale, Path.Combine(dataDirectory, xItem.BackImage2.FileName));
        }

        private static void AttachImageIfFileExists(ImageFileProviderBase provider, CaptureItemBase item, ImageType type, string pathToImage)
        {
            if (File.Exists(pathToImage))
                provider.AttachImageFile(type, item, pathToImage);
        }

        /// <summary>
        /// Rewrites a front/back pair in place according to their rotation codes. Nothing happens
        /// when both codes are NoRotation or when either file is missing, so one side is never
        /// corrected alone.
        /// </summary>
        private static void ReorentateImages(Syrinex.Capture.XCaptureImage front, Syrinex.Capture.XCaptureImage back, string dataDirectory, bool g4)
        {
            DreamRotation frontRotation = (DreamRotation)front.Rotation;
            DreamRotation backRotation = (DreamRotation)back.Rotation;
            if (frontRotation == DreamRotation.NoRotation && backRotation == DreamRotation.NoRotation)
                return;

            // Paths are joined by concatenation, so dataDirectory must end with a separator for
            // these files to be found.
            string frontPath = dataDirectory + front.FileName;
            string backPath = dataDirectory + back.FileName;
            if (!File.Exists(frontPath) || !File.Exists(backPath))
                return;

            System.Drawing.Bitmap frontBmp = null;
            System.Drawing.Bitmap backBmp = null;
            try
            {
                frontBmp = GetBitmap(frontPath);
                backBmp = GetBitmap(backPath);

                System.Drawing.Bitmap tempBmp = null;
                // The front code can rotate, swap, or do both; the back code can only add a
                // 180-degree turn, applied after any swap to whichever image is now on the back.
                // With front Rotate180AndSwitchFrontBack and back Rotate180, the new back image is
                // turned twice and ends in the old front's original orientation.
                if (frontRotation == DreamRotation.Rotate180)
                    frontBmp.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                else if (frontRotation == DreamRotation.SwitchFrontBack)
                {
                    tempBmp = backBmp;
                    backBmp = frontBmp;
                    frontBmp = tempBmp;
                }
                else if (frontRotation == DreamRotation.Rotate180AndSwitchFrontBack)
                {
                    tempBmp = backBmp;
                    backBmp = frontBmp;
                    frontBmp = tempBmp;
                    frontBmp.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                    backBmp.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                }

                if (backRotation == DreamRotation.Rotate180)
                    backBmp.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);

                // After a swap, each image is written to the other side's path. The front file is
                // written only if the front rotation is not NoRotation. The back file is written
                // if the back rotation is not NoRotation or the front rotation is a swap.
                if (frontRotation != DreamRotation.NoRotation)
                    SaveImage(frontBmp, frontPath, g4);
                if (backRotation != DreamRotation.NoRotation || frontRotation == DreamRotation.SwitchFrontBack || frontRotation == DreamRotation.Rotate180AndSwitchFrontBack)
                    SaveImage(backBmp, backPath, g4);
            }
            finally
            {
                // Both bitmaps are disposed even if loading or saving throws; after a swap the two
                // variables still hold both bitmaps between them, so neither is left undisposed.
                if (frontBmp != null)
                    frontBmp.Dispose();
                if (backBmp != null)
                    backBmp.Dispose();
            }
        }

        /// <summary>
        /// With g4 set, a G4 TIFF is written directly. Otherwise the bitmap is saved to a temporary
        /// .bmp, named with a new GUID, in the target's folder. That file is converted to a
        /// grayscale image at path, and then the temporary file is removed.
        /// </summary>
        private static void SaveImage(System.Drawing.Bitmap bmp, string path, bool g4)
        {
            if (g4)
                ImageUtility.SaveG4Tiff(bmp, path);
            else
            {
                string tempPath = Path.Combine(Path.GetDirectoryName(path).ThrowIfNotValidFolderPath(), System.Guid.NewGuid() + ".bmp");
                bmp.Save(tempPath);
                Syrinex.Imaging.ImageUtility.BitmapToGrayScale(tempPath, path);

                if (File.Exists(tempPath))
                    File.Delete(tempPath);
            }
        }

        /// <summary>
        /// The file is read fully into memory and closed before the Bitmap is built, because a GDI+
        /// Bitmap keeps its source open; this lets SaveImage overwrite the same path. The
        /// MemoryStream stays open because the Bitmap needs it for its lifetime.
        /// </summary>
        private static System.Drawing.Bitmap GetBitmap(string path)
        {
            using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                byte[] bytes = new byte[fileStream.Length];
                fileStream.Read(bytes, 0, (int)bytes.Length);
                return new System.Drawing.Bitmap(new MemoryStream(bytes));
            }
        }
    }
}
