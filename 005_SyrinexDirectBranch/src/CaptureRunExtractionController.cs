/*
 * Lets a user pick a cached capture run by date and package its cached files into a
 * password-protected zip, then optionally delete all extracted output on close. The constructor
 * hooks the form's buttons and the extraction control's change events; PopulateRuns must be called
 * next, because it fills _runFiles, which the date-change handler reads for the selected date's
 * runs. Every selection or password change re-runs EnableExtract, and Extract checks run and
 * password again before it reads files. Close may call ConfirmExit to delete the extraction
 * directory, then detaches the form's two button events and disposes the form.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Logging; 
using System.Collections.Generic; 
using System.Linq; 
using System.Windows.Forms;
using Syrinex.Direct.Gui.Forms;
using System.Collections;
using Syrinex.Direct.Utility;
using Syrinex.Direct.Configuration;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// Controller for the CaptureRunExtractionForm
    /// </summary>
    public class CaptureRunExtractionController
    {
        #region Constants
        private const string SelectValidRunId = "Please select a valid Run Id";
        private const string ValidPassword = "Please enter a valid password";
        private const string MessageBoxCaption = "Extract Run";
        /// <summary>
        /// {0} is replaced with the extracted run's Id when the success message is shown.
        /// </summary>
        private const string SucessfulRunExtract = "Selected Run '{0}' has been extracted.";
        private const string RunExtractFailed = "Run Extraction failed.  Please try again.";
        private const string NoDates = "No Dates available...";
        private const string NoRuns = "No Runs available...";
        /// <summary>
        /// The two "Please select" texts are dropdown placeholders used when items exist; NoDates
        /// and NoRuns replace them when a list is empty.
        /// </summary>
        private const string DefaultDateText = "Please select date...";
        private const string DefaultRunText = "Please select run...";
        private const string ExitSupportCleanup = "Exiting will remove all extracted Runs.  Do you want to exit?";
        /// <summary>
        /// The embedded \n splits the message box text over two lines.
        /// </summary>
        private const string DeleteError = "Unable to delete Support folder and its contents. \nDo you want to Retry?";
        #endregion

        #region Private Members
        private CaptureRunExtractionForm _form;
        /// <summary>
        /// Maps each cached date to its runs, keyed by the run file's creation time. The
        /// SortedDictionary lists runs in creation-time order, and two files with the same creation
        /// time keep only the run id written last.
        /// </summary>
        private Dictionary<DateTime, SortedDictionary<DateTime, Guid>> _runFiles = new Dictionary<DateTime, SortedDictionary<DateTime, Guid>>();
        /// <summary>
        /// Set only after a zip has been saved by this instance; exposed through HasExtractionData.
        /// </summary>
        private bool _hasExtractedData;
        private BranchDataRepository _dataRepository;
        /// <summary>
        /// Root folder for the generated zips, and the folder that ConfirmExit deletes on close.
        /// </summary>
        private string _extractionDirectory = String.Empty;
        private bool _confirmClose;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="form">CaptureRunExtractionform.</param>
        /// <param name="baseDirectory">Base directory for extracted Run.</param>
        /// <param name="dataRepository">BranchDataRepository.</param>
        /// <param name="confirmClose">Whether to confirm close.</param>
        public CaptureRunExtractionController(CaptureRunExtractionForm form, string baseDirectory, BranchDataRepository dataRepository, bool confirmClose)
        {
            this._form = form;
            this._dataRepository = dataRepository;
            this._extractionDirectory = baseDirectory;
            this._form.ExtractClicked += new EventHandler(_form_ExtractClicked);
            this._form.CloseClicked += new EventHandler(_form_CloseClicked);
            this._form.ExtractionControl.PasswordChanged += new EventHandler(ExtractionControl_PasswordChanged);
            this._form.ExtractionControl.SelectedDateChanged += new EventHandler(ExtractionControl_SelectedDateChanged);
            this._form.ExtractionControl.SelectedRunChanged += new EventHandler(ExtractionControl_SelectedRunChanged);
            this._form.FormBorderStyle = FormBorderStyle.FixedDialog;
            this._form.MaximizeBox = false;
            // The button stays disabled until EnableExtract sees a date, a run and a long enough
            // password.
            this._form.EnabledExtractButton(false);
            this._confirmClose = confirmClose;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Enables/diables the Extract button on the form
        /// </summary>
        private void EnableExtract()
        {
            // The button is enabled only if all three checks pass. For example, a chosen date and
            // run with the password "abc" (3 characters) still leaves it disabled.
            bool enabled = true;
            if (this._form.ExtractionControl.SelectedDate == DateTime.MinValue)
            {
                enabled = false;
            }

            if (this._form.ExtractionControl.SelectedRunId == Guid.Empty)
            {
                enabled = false;
            }

            // Four characters is the minimum; _form_ExtractClicked repeats this same check.
            if (string.IsNullOrEmpty(this._form.ExtractionControl.Password) || this._form.ExtractionControl.Password.Length < 4)
            {
                enabled = false;
            }
            this._form.EnabledExtractButton(enabled);
        }

        /// <summary>
        /// Adds the cached image of an item to the zip contents.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="item"></param>
        /// <param name="zipContents"></param>
        private void GetImageData(ImageType type, CaptureItemBase item, Hashtable zipContents)
        {
            // Only providers derived from ImageFileProviderBase are handled; for any other
            // provider the method adds nothing and does not throw.
            if (item.ImageProvider is Imaging.ImageFileProviderBase)
            {
                Imaging.ImageFileProviderBase provider = (Imaging.ImageFileProviderBase)item.ImageProvider;
                // The provider's file name is resolved relative to the cache path, so this is
                // where the image is expected on disk.
                string fileName = System.IO.Path.Combine(this._dataRepository.Cache.CachePath, provider.GetFileName(type, item));

                if (String.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName))
                {
                    // A missing image fails the whole item with an ApplicationException naming the
                    // image type and the item id.
                    throw new ApplicationException(String.Format("Cannot find image '{0}' for item: '{1}'", type.ToString(), item.Id));
                }

                // Keyed by full file path, so adding the same image twice replaces the earlier
                // bytes.
                zipContents[fileName] = ((Imaging.ImageFileProviderBase)item.ImageProvider).GetImageBytes(type, item);

            }
        }

        /// <summary>
        /// Confirms closing of the support folder.
        /// </summary>
        /// <param name="supportDirectory">The support folder.</param>
        /// <returns></returns>
        public static DialogResult ConfirmExit(string supportDirectory)
        {
            // With no extraction directory there is nothing to delete, so closing goes ahead.
            if (!System.IO.Directory.Exists(supportDirectory))
            {
                return DialogResult.Yes;
            }

            // Only subdirectories trigger the prompt; a directory that holds only files is left in
            // place and Yes is returned.
            string[] dirs = System.IO.Directory.GetDirectories(supportDirectory);
            DialogResult continueToDelete = DialogResult.Yes;

            if (dirs.Length > 0)
            {
                continueToDelete = MessageBox.Show(
                    ExitSupportCleanup,
                    MessageBoxCaption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);

                // Answering No here keeps the window open and leaves the folder untouched.
                if (continueToDelete == DialogResult.No)
                {
                    return continueToDelete;
                }

                continueToDelete = DialogResult.Yes;
                // Retry loop: each failed delete is logged and the user is asked again. Yes
                // retries; No ends the loop, and the method then reaches the final return and
                // still gives Yes, so the caller goes on closing with the folder left on disk.
                while (continueToDelete == DialogResult.Yes)
                {
                    try
                    {
                        if (System.IO.Directory.Exists(supportDirectory))
                        {
                            System.IO.Directory.Delete(supportDirectory, true);
                        }
                        return DialogResult.Yes;
                    }
                    catch (Exception e)
                    {
                        Auditor.LogError(new ApplicationException("Unable to delete Support Folder", e));
                        continueToDelete = MessageBox.Show(DeleteError, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    }
                }
            }

            return DialogResult.Yes;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Retrieves list of Runs from cache
        /// </summary>
        public void PopulateRuns()
        {
            // Update the UI
            List<DateTime> dates = _dataRepository.Cache.GetCachedDates();
            // With no cached dates, _runFiles stays empty and the control's lists are not set;
            // SetDefaultText then shows the "No ... available" texts.
            if (dates != null && dates.Count > 0)
            {

                foreach (DateTime date in dates)
                {
                    List<String> files = _dataRepository.Cache.RetrieveCachedRunFiles(date);
                    SortedDictionary<DateTime, Guid> runs = new SortedDictionary<DateTime, Guid>();
                    foreach (string file in files)
                    {
                        // The run id is taken from the name of the folder that holds the file. A
                        // folder name that is not a valid Guid makes the Guid constructor throw,
                        // and nothing here catches it.
                        string parentFolder = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(file));
                        Guid runId = new Guid(parentFolder);
                        System.IO.FileInfo fi = new System.IO.FileInfo(file);
                        // The file's creation time becomes the run's sort key and, through the
                        // SortedDictionary, its place in the run list.
                        DateTime key = fi.CreationTime;
                        runs[key] = runId;
                    }
                    // Assigning by index replaces any earlier entry for a date that appears twice
                    // in the list.
                    _runFiles[date] = runs;
                }
                this._form.ExtractionControl.Dates = dates;
                // The last entry in the returned date list becomes the initial selection, and its
                // runs are loaded before the date is set.
                this._form.ExtractionControl.Runs = _runFiles[dates[dates.Count - 1]];
                this._form.ExtractionControl.SelectedDate = dates[dates.Count - 1];
            }
            SetDefaultText();
        }

        /// <summary>
        /// Sets the default text in the form's dropdowns.
        /// </summary>
        private void SetDefaultText()
        {
            // Placeholder texts follow what the control currently holds: with dates but no runs,
            // the date prompt is shown with NoRuns; with no dates, both lists show the "No ...
            // available" texts.
            if (this._form.ExtractionControl.Dates != null && this._form.ExtractionControl.Dates.Count > 0)
            {
                this._form.ExtractionControl.DefaultDateText = DefaultDateText;
                if (this._form.ExtractionControl.Runs != null && this._form.ExtractionControl.Runs.Count > 0)
                {
                    this._form.ExtractionControl.DefaultRunText = DefaultRunText;
                }
                else
                {
                    this._form.ExtractionControl.DefaultRunText = NoRuns;
                }
            }
            else
            {
                this._form.ExtractionControl.DefaultDateText = NoDates;
                this._form.ExtractionControl.DefaultRunText = NoRuns;
            }
        }

        /// <summary>
        /// Checks whether an extracted RUN exists
        /// </summary>
        /// <returns></returns>
        public bool HasExtractedData()
        {
            // Checks only that the extraction folder exists on disk, which can come from an
            // earlier session. The HasExtractionData property instead reports only extractions
            // made by this instance.
            return System.IO.Directory.Exists(this._extractionDirectory);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for PasswordChanged event from the CaptureRunExtractionControl.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExtractionControl_PasswordChanged(object sender, EventArgs e)
        {
            this.EnableExtract();
        }

        /// <summary>
        /// Event handler for SelectedRunChanged event from the CaptureRunExtractionControl.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExtractionControl_SelectedRunChanged(object sender, EventArgs e)
        {
            this.EnableExtract();
        }

        /// <summary>
        /// Event handler for SelectedDateChanged event from the CaptureRunExtractionControl.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExtractionControl_SelectedDateChanged(object sender, EventArgs e)
        {
            // The Dictionary indexer throws KeyNotFoundException for a date that PopulateRuns did
            // not add, so the control must offer only dates from that list.
            this._form.ExtractionControl.Runs = _runFiles[this._form.ExtractionControl.SelectedDate];
            if (this._form.ExtractionControl.Runs == null || this._form.ExtractionControl.Runs.Count == 0)
            {
                this._form.ExtractionControl.DefaultRunText = NoRuns;
            }
            else
            {
                this._form.ExtractionControl.DefaultRunText = DefaultRunText;
            }
            this.EnableExtract();
        }


        /// <summary>
        /// Event handler for CloseClicked event from the CaptureRunExtractionform.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _form_CloseClicked(object sender, EventArgs e)
        {
            //Prompt user on whether to close forms (and delete cache) if support cache folder has dir.
            if (this._confirmClose)
            {
                // A No from ConfirmExit cancels the close; when _confirmClose is false the folder
                // is neither checked nor deleted.
                if (CaptureRunExtractionController.ConfirmExit(this._extractionDirectory) == DialogResult.No)
                {
                    return;
                }

            }
            // Removing a new delegate works because delegates compare equal by target and method.
            // Only the two form events are detached; the extraction control handlers stay attached
            // until the form is disposed.
            this._form.ExtractClicked -= new EventHandler(_form_ExtractClicked);
            this._form.CloseClicked -= new EventHandler(_form_CloseClicked);
            this._form.Close();
            this._form.Dispose();
        }

        /// <summary>
        /// Event handler for ExtractClicked event from the CaptureRunExtractionform.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _form_ExtractClicked(object sender, EventArgs e)
        {
            // The date is not checked again here, only the run id and the password.
            if (this._form.ExtractionControl.SelectedRunId == Guid.Empty)
            {
                MessageBox.Show(this._form, SelectValidRunId, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (string.IsNullOrEmpty(this._form.ExtractionControl.Password) || this._form.ExtractionControl.Password.Length < 4)
            {
                MessageBox.Show(this._form, ValidPassword, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //save current cursor
            Cursor cursor = this._form.Cursor;
            // The original cursor is saved so the finally block can restore it on both success and
            // failure.
            this._form.Cursor = Cursors.WaitCursor;
            try
            {

                // Extraction steps: load the cached run, take every file in the folder of its
                // cache path, decrypt each one with the cache's entropy, and zip the results with
                // the entered password. The zip is written to the path built by GetRunPath.
                CaptureRun run = this._dataRepository.Cache.RetrieveCachedRun(this._form.ExtractionControl.SelectedRunId);

                //get all cached run files.  this will be the sample files
                string[] filesToZip = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(this._dataRepository.Cache.GetRunPath(run)));

                //get target file name
                string filePath = this.GetRunPath(run);

                //initialize zip contents
                Hashtable zipContents = new Hashtable();

                //create file tweaker
                MerchantDataProtection tweaker = new MerchantDataProtection(this._dataRepository.Cache.DataProtectionEntropy);

                //loop thru sample files and add to zipContents
                foreach (string file in filesToZip)
                {
                    //first try to decrypt
                    byte[] buffer = tweaker.DecryptFile(file);
                    
                    //if cannot be decrypt, assume that not encrypted and just read contents
                    if (buffer == null)
                    {
                        // A null result from DecryptFile is taken to mean the file is not
                        // encrypted, so its raw bytes are used as they are.
                        buffer = System.IO.File.ReadAllBytes(file);
                    } 
                    
                    //if there is data, add to zip
                    if (buffer != null)
                    {
                        // Entries are keyed by the full source path of each cached file.
                        zipContents[file] = buffer;
                    }


                }

                //save encrypted file
                ZipFileManager.SaveZip(filePath, zipContents, true, this._form.ExtractionControl.Password);   

                //update UI
                this._hasExtractedData = true;
                // The flag is set before the message, so HasExtractionData is true as soon as
                // SaveZip returns.
                MessageBox.Show(this._form, String.Format(SucessfulRunExtract, run.Id.ToString()), MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any failure while retrieving the run, reading its files or saving the zip ends
                // up here. The full exception text is logged as a warning and the user sees one
                // generic message.
                Auditor.LogEvent(ex.ToString(), System.Diagnostics.EventLogEntryType.Warning);
                MessageBox.Show(this._form, RunExtractFailed, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after both success and failure, so the wait cursor never stays on the form.
                this._form.Cursor = cursor;
            }

        }
        #endregion

        #region Properties

        /// <summary>
        /// A flag indicating whether a Capture Run has been extractted and available.
        /// </summary>
        public bool HasExtractionData
        {
            // Stays false until one extraction succeeds, and it is never reset to false.
            get { return _hasExtractedData; }
        }

        /// <summary>
        /// Generate Run zip path from cached file.  This ensures that file timestamps remain
        /// the same.
        /// </summary>
        /// <param name="run"></param>
        /// <returns></returns>
        private string GetRunPath(CaptureRun run)
        {
            // The path is <extraction directory>\<processing date formatted with
            // DataCacheUtility.DateFormat>\<run id>.zip, so runs from the same processing date
            // share one folder.
            return System.IO.Path.Combine(System.IO.Path.Combine(this._extractionDirectory, run.ProcessingDate.ToString(DataCacheUtility.DateFormat)), run.Id.ToString() + ".zip");
        }


        #endregion

    }
}
