/*
 * Lays out image files as BaseDirectory, a yyyyMMdd date folder, a run-id folder, then the item id
 * plus 'f' or 'b' and an extension. Both Date and RunId must be set before GetFileName builds a
 * path. UpdateRun copies an item's files into the folder of the run the item now belongs to. It
 * then points this provider at that run, so later paths resolve there.
 */
using System;
using System.IO;
using System.Collections;

namespace Syrinex.Direct.Imaging
{
    /// <summary>
    /// Summary description for LocalFileImageProvider.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class LocalFileImageProvider : ImageFileProviderBase
    {
        public Guid RunId = Guid.Empty;
        public DateTime Date = DateTime.MinValue;
        protected string DateFormat = "yyyyMMdd";

        /// <summary>
        /// Built on first read of FileAppendTable and shared by all instances. Front types map to
        /// "f" and back types to "b", so the bitonal and grayscale files of one side differ only in
        /// extension.
        /// </summary>
        private static Hashtable _appendTable;

        protected static Hashtable FileAppendTable
        {
            get
            {
                if (_appendTable == null)
                {
                    _appendTable = new Hashtable();
                    InitFileAppendTable(_appendTable);
                }

                return _appendTable;
            }
        }

        public LocalFileImageProvider(Guid runId, DateTime date)
        {
            RunId = runId;
            Date = date;
        }

        public LocalFileImageProvider(CaptureRun run)
            : this(
                run.Id,
                run.ProcessingDate)
        {
        }

        protected static void InitFileAppendTable(Hashtable table)
        {
            table[ImageType.BackBitonal] = "b";
            table[ImageType.BackGrayscale] = "b";
            table[ImageType.FrontBitonal] = "f";
            table[ImageType.FrontGrayscale] = "f";
        }
        
        /// <summary>
        /// Reads by id alone. Only the id is set on a new PhysicalItem, so every other property the
        /// base read consults keeps that class's initial value.
        /// </summary>
        public virtual byte[] GetImageBytes(ImageType type, Guid itemId)
        {
            PhysicalItem tempItem = new PhysicalItem();
            tempItem.Id = itemId;
            
            return base.GetImageBytes(type, tempItem);
        }
        
        /// <summary>
        /// Throws ApplicationException while Date is DateTime.MinValue or RunId is empty, so an
        /// unset provider never yields a path.
        /// </summary>
        public override string GetFileName(ImageType type, CaptureItemBase item)
        {
            if (Date == DateTime.MinValue)
            {
                throw new ApplicationException("Invalid Date");
            }
            if (RunId == Guid.Empty)
            {
                throw new ApplicationException("Invalid RunId");
            }

            string [] pathInfo = { this.Date.ToString(this.DateFormat),
                                   this.RunId.ToString() 
                                 };

            string filePath = AppendPathAndFileName(type, item.Id, FileAppendTable, pathInfo);

            return filePath;
        }

        /// <summary>
        /// Throws on null, whereas WriteImageFile silently skips null data.
        /// </summary>
        public void WriteBytes(
            byte[] image,
            CaptureItemBase item,
            ImageType type)
        {
            if (image == null)
            {
                throw new ArgumentException("Image data cannot be null", "image");
            }
            
            WriteImageFile(image, item, type);
        }
       
        public string GetDateDirectory()
        {
            return Path.Combine(BaseDirectory, Date.ToString(DateFormat));
        }

        public string GetRunDirectory()
        {
            return Path.Combine(GetDateDirectory(), RunId.ToString());
        }
                
        /// <summary>
        /// Returns early for a null item, an item with no parent group or run, or an item already
        /// in this provider's run. Otherwise it derives the target folder by text replacement of
        /// the run id and date in GetRunDirectory. It copies every file starting with the item id
        /// without overwriting, leaves the sources in place, and sets ImageStage to Client.
        /// </summary>
        public void UpdateRun(CaptureItemBase item)
        {
            if (item == null || item.ParentGroup == null ||
                item.ParentGroup.ParentRun == null || item.ParentGroup.ParentRun.Id == RunId)
            {
                return;
            }

            string destinationPath = GetRunDirectory();
            destinationPath = destinationPath.Replace(RunId.ToString(), item.ParentGroup.ParentRun.Id.ToString());
            destinationPath = destinationPath.Replace(Date.ToString(DateFormat), item.ParentGroup.ParentRun.ProcessingDate.ToString(DateFormat));
           
            if (Directory.Exists(destinationPath) == false)
            {
                Directory.CreateDirectory(destinationPath);
            }

            foreach (string sourcePath in Directory.GetFiles(GetRunDirectory(), string.Format("{0}*.*", item.Id)))
            {
                string fileDestination = Path.Combine(destinationPath, Path.GetFileName(sourcePath));
                if (File.Exists(fileDestination) == false)
                {
                    File.Copy(sourcePath, fileDestination);
                }
            }
            
            item.ImageStage = ProcessingStage.Client;
            // Changed last, because GetRunDirectory must still point at the old run while files
            // are listed and copied.
            RunId = item.ParentGroup.ParentRun.Id;
            Date = item.ParentGroup.ParentRun.ProcessingDate;
        }
    }
}
