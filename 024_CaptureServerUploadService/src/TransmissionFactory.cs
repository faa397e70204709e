/*
 * Splits a capture run's items into deposit transmission units for upload. The constructor takes a
 * snapshot of the run's items. Each GetNextTransmission call resumes from the shared _index, skips
 * items that already have a transmission id, and collects up to maxItemCount items from a single
 * device, preparing each item and reading its images unless ImageOptions is None. GetTransmissions
 * repeats that call until it returns null, so one factory makes a single pass over the run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Syrinex.Direct;
using Syrinex.Direct.CaptureServer;
using System.Data;
using Syrinex.Imaging;
using Syrinex.Direct.Imaging;
using Syrinex.Direct.Common;
using Syrinex.Direct.DepositGateway.Services.Clients;
using Syrinex.Direct.DepositGateway.Services;
using System.Linq;
namespace CaptureServerUploadService
{
    public class TransmissionFactory
    {
        /// <summary>
        /// Values: None 0, Bitonal 1, Grayscale 2, All 4. The code reads only the None check and
        /// the Grayscale bit, so All on its own gives 4 &amp; 2 == 0 and adds no grayscale images.
        /// </summary>
        [Flags]
        public enum ImageUploadOptions
        {
            None,
            Bitonal,
            Grayscale,
            // Every roll's images; Grayscale is masked in only when the configuration asks for it.
            All = 4

        }
        public string SourceLocation { get; set; }
        public ImageUploadOptions ImageOptions { get; set; }
        public bool RemoveDeviceIdFromItems { get; set; }

        public CaptureRun Run;
        public TransmissionFactory(CaptureRun run, ImageUploadOptions imageOptions, string sourceLocation, bool removeDeviceId)
        {
            this.ImageOptions = imageOptions;
            this.SourceLocation = sourceLocation;
            this.Run = run;
            RemoveDeviceIdFromItems = removeDeviceId;
            // The item list is copied once here, so items added to the run later are not seen.
            AllItems = run.GetAllItems().ToList();
        }
        /// <summary>
        /// Position of the next item to examine. It is shared by all GetNextTransmission calls and
        /// is never reset.
        /// </summary>
        public int _index = 0;
        List<CaptureItemBase> AllItems;
        /// <summary>
        /// A maxItemCount of zero or less makes the first call return null, so the sequence yields
        /// nothing.
        /// </summary>
        public IEnumerable<DepositTransmissionUnit> GetTransmissions(int maxItemCount)
        {
            DepositTransmissionUnit unit = null;
            while ((unit = this.GetNextTransmission(maxItemCount)) != null)
            {
                yield return unit;
            }
        }
        /// <summary>
        /// Gets the next transmission 
        /// </summary>
        public DepositTransmissionUnit GetNextTransmission(int maxItemCount)
        {
            if (_index >= AllItems.Count)
            {
                return null;
            }

            LocalFileImageProvider lfip = new LocalFileImageProvider(this.Run);
            List<TransmitImageWrapper> imageWrapperList = new List<TransmitImageWrapper>();

            List<CaptureItemBase> items = new List<CaptureItemBase>();

            // A new switch is created for each unit, so each unit holds items from one device
            // only.
            OneTimeSwitch<string> _deviceSwitch = new OneTimeSwitch<string>();


            while (_index < AllItems.Count && items.Count < maxItemCount)
            {
                CaptureItemBase item = AllItems[_index];

                // Items that were already sent are skipped without counting toward maxItemCount.
                if (item.TransmissionGuid != Guid.Empty)
                {
                    _index++;
                    continue;
                }
                // The first item sets the device id. A later item from another device ends the
                // unit without advancing _index, so the next call starts with that item. For
                // example, with a maximum of 3 and items A and B on device 1 and C and D on device
                // 2, the calls yield A, B and then C, D.
                if (_deviceSwitch.Set(Run.GetDeviceIdFromItem(item.Id)))
                {
                    break;
                }
                if (item.ImageProvider == null)
                {
                    item.ImageProvider = lfip;
                }
                if (this.ImageOptions != ImageUploadOptions.None)
                {
                    // GetImageTransmission sets the entropy and reads the images eagerly through
                    // ToArray. The bytes are therefore read before the next line clears the
                    // entropy on the item that is sent.
                    imageWrapperList.Add(GetImageTransmission(item));
                }
                item.DataProtectionEntropy = string.Empty;

                if (RemoveDeviceIdFromItems)
                {
                    if (item.CaptureSequence != 0)
                    {
                        item.CaptureSequence = GetStrippedSeq(item.CaptureSequence);
                    }
                    if (item.OriginalCapSequence != 0)
                    {
                        item.OriginalCapSequence = GetStrippedSeq(item.OriginalCapSequence);
                    }
                }

                if (item.ParentGroup != null && !string.IsNullOrEmpty(item.ParentGroup.ConstraintName))
                {
                    item.ConstraintName = item.ParentGroup.ConstraintName;
                }
                // The transaction is the parent group's id, or OriginalParentId when the item has
                // no group.
                item.TransactionGuid = item.ParentGroup != null ? item.ParentGroup.Id : item.OriginalParentId;
                items.Add(item);

                _index++;
            }

            // When every remaining item had already been sent, items is empty and null is
            // returned.
            if (items.Count > 0)
            {
                DepositTransmission tran = new DepositTransmission()
                {
                    TransmissionId = Guid.NewGuid(),
                    TranmissionDate = DateTime.Now,
                    TransmissionItemCount = items.Count,
                    Deposit = Run.ToDeposit(),
                    Items = items

                };

                tran.Deposit.SourceLocation = SourceLocation;
                DepositTransmissionUnit unit = new DepositTransmissionUnit()
                {
                    Images = imageWrapperList.Where(i => i != null).ToArray(),
                    Transmission = tran,
                    DeviceId = _deviceSwitch.Value,
                    Run = Run
                };

                
                return unit;
            }
            return null;
        }
        private TransmitImageWrapper GetImageTransmission(CaptureItemBase item)
        {
            item.DataProtectionEntropy = "DATA_PROTECTION_ENTROPY_PLACEHOLDER";
            TransmitImageWrapper imageTrans = new TransmitImageWrapper()
            {
                Images = GetNewImageWrappers(item, Run).ToArray(),
                CaptureRunDate = Run.ProcessingDate,
                CaptureRunGuid = Run.Id
            };
            return imageTrans;
        }
        /// <summary>
        /// Keeps the last (15 minus the device id length) characters of the sequence text. For
        /// example, a 5-character device id gives a limit of 10, so 123451234567890 becomes
        /// 1234567890. Text shorter than the limit makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private double GetStrippedSeq(double sequence)
        {
            int limit = 15 - Run.DeviceId.Length;
            string seq = sequence.ToString();

            seq = seq.ToString().Substring(seq.Length - limit);
            return Convert.ToDouble(seq);

        }
        /// <summary>
        /// Returns null when the item has no bytes for that type, so a missing side is left out
        /// instead of being sent empty.
        /// </summary>
        private ImageWrapper GetNewImageWrapper(ImageType type, CaptureItemBase item)
        {
            byte[] bytes = item.GetImageBytes(type);
            if (bytes == null)
            {
                return null;
            }
            ImageWrapper wrapper = new ImageWrapper();
            wrapper.ItemGuid = item.Id;
            wrapper.ImageData = bytes;
            wrapper.ImageType = type;
            return wrapper;

        }
        /// <summary>
        /// Images are yielded in this order: back bitonal, front bitonal, then front grayscale and
        /// back grayscale.
        /// </summary>
        private IEnumerable<ImageWrapper> GetNewImageWrappers(CaptureItemBase item, CaptureRun run)
        {
            ImageWrapper wrap = null;

            // The back and front bitonal images are always added; the two grayscale images only when
            // the Grayscale flag is set.
            wrap = GetNewImageWrapper(ImageType.BackBitonal, item);
            if (wrap != null)
            {
                yield return wrap;
            }


            wrap = GetNewImageWrapper(ImageType.FrontBitonal, item);
            if (wrap != null)
            {
                yield return wrap;
            }


            if ((ImageOptions & ImageUploadOptions.Grayscale) == ImageUploadOptions.Grayscale)
            {
                wrap = GetNewImageWrapper(ImageType.FrontGrayscale, item);
                if (wrap != null)
                {
                    yield return wrap;
                }

                wrap = GetNewImageWrapper(ImageType.BackGrayscale, item);
                if (wrap != null)
                {
                    yield return wrap;
                }
            }




        }
    }
    /// <summary>
    /// Stores the first value it is given and reports whether each later value differs from it. The
    /// first value is never replaced.
    /// </summary>
    public class OneTimeSwitch<T>
    {

        public T Value { get; private set; }

        public bool HasValue { get; private set; }

        T _nextValue;
        public bool Set(T value)
        {
            if (!this.HasValue)
            {
                this.Value = value;
                this.HasValue = true;
            }
            _nextValue = value;
            // The first Set returns false because its value is compared with itself. Equals is
            // called on the stored value, so that value must not be null.
            return this.HasChanged;
        }

        public bool HasChanged
        {
            get
            {
                if (this.HasValue)
                {
                    return !this.Value.Equals(_nextValue);
                }
                else
                {
                    return false;
                }
            }
        }
    }
    /// <summary>
    /// Pairs a CaptureRunTransmission with its image wrappers. The parameterless constructor leaves
    /// both fields null.
    /// </summary>
    public class TransmissionUnit
    {
        public TransmissionUnit() { }
        public TransmissionUnit(CaptureRunTransmission trans, Syrinex.Direct.DepositGateway.Common.TransmitImageWrapper[] images)
        {
            this.Transmission = trans;
            this.Images = images;
        }
        public CaptureRunTransmission Transmission;
        public Syrinex.Direct.DepositGateway.Common.TransmitImageWrapper[] Images;
    }
}
