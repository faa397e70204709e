/*
 * Connects a capture-item grid control to a branch manager. It turns the manager's capture,
 * insert, rescan and run events, and the control's button, edit and approval events, into button
 * states, privilege checks, field audits and scan operations. Button enablement flows from the
 * grid's selection through control_GridUpdateEnabledButtons into UpdateButtons, which runs on the
 * control's UI thread. Insert and replace-image requests stop capture, save the prior mode in
 * _previousScanMode and show a modal form that the matching manager event closes, after which
 * capture resumes if it had been running. Dispose leaves any active mode and undoes what Subscribe
 * attached.
 */
namespace Syrinex.Direct.Branch
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Configuration;
    using System.Threading;
    using System.Windows.Forms;
    using Syrinex.Direct.Client;
    using Syrinex.Direct.Client.Device;
    using Syrinex.Direct.Gui;
    using Syrinex.Direct.Gui.Controls;
    using Syrinex.Direct.Gui.Forms;
    using Syrinex.Direct.Imaging;
    using Syrinex.Direct.Utility;
    using Syrinex.Gui.Forms;

    /// <summary>
    /// Most handlers are virtual so a derived listener can change the reaction to a single event
    /// while keeping the wiring done in Subscribe.
    /// </summary>
    public class RunControlListener : IDisposable
    {
        protected CaptureItemCollectionControl RunControl;
        protected BranchManager Manager;
        /// <summary>
        /// One controller is reused for every duplicate review; it is cleared whenever the capture
        /// run changes.
        /// </summary>
        DuplicateItemFormControler dupeFormController;
        /// <summary>
        /// Created in the constructor and disposed in Dispose; its ConnectionViewer is the target
        /// for the engine status set in EngineTimerCallback.
        /// </summary>
        ConnectionListener _connectionListener;
        /// <summary>
        /// Saved just before EndCapture in the insert and replace paths, so the completion and
        /// cancel handlers can restart capture only when it had been running.
        /// </summary>
        ScanMode _previousScanMode;
        /// <summary>
        /// True only while InsertActive is changing the control's state; an insert request that
        /// arrives meanwhile just leaves insert mode.
        /// </summary>
        protected bool updatingInsert;
        /// <summary>
        /// Same role as updatingInsert, for ReplaceActive and replace-image requests.
        /// </summary>
        protected bool updatingReplace;

        public RunControlListener(CaptureItemCollectionControl runControl,
                                  BranchManager mgr, IEngineConnectionViewer form)
        {
            this.Manager = mgr;
            RunControl = runControl;
            // Events are wired before the duplicate controller and connection listener exist, so
            // the control and manager must be fully built by the caller first.
            Subscribe(runControl, mgr);
            dupeFormController = new DuplicateItemFormControler(mgr, runControl);

            // The two client settings are copied once here; a later change to the configuration
            // does not reach the control.
            if (this.Manager != null && RunControl != null && this.Manager.Configs != null)
            {
                RunControl.EnableRemovalReason = 
                    this.Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.EnableRemovalReason;

                RunControl.AllowZeroAmountOverride = 
                    this.Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.AllowZeroAmountOverride;
            }


            _connectionListener = new ConnectionListener(mgr, form, RunControl);
        }

        /// <summary>
        /// Empty hook; the base class has no reaction to a filter change.
        /// </summary>
        protected virtual void control_FilterChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Decides whether the selected item's override button may be enabled. It is false unless
        /// the item is a rejected or errored item that is not locked, and false for Error-type
        /// items when AllowTypeErrorItemSubmit is off. For any critical error the answer comes from
        /// configuration or the privilege manager type; any other qualifying item returns true.
        /// Example: an unlocked Reject item whose only problem is a failed IQA1 test, with IQA and
        /// Iqa1CriticalError on, returns the AllowOverrideCriticalError setting.
        /// </summary>
        private bool CanOverride(PhysicalItem pi)
        {
            if ((pi.Analysis.Status != AnalysisStatus.Reject
                 && pi.Analysis.Status != AnalysisStatus.Error)
                || pi.IsLocked)
            {
                return false;
            }
            if (!Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.AllowTypeErrorItemSubmit
                && pi.ItemTypeName == CaptureItemType.Error.Name)
            {
                return false;
            }

            // An item counts as critical if it is flagged as a critical reject or if any of the
            // four configured critical checks below matches it.
            if (pi.IsCriticalReject
                || IsIqa1CriticalError(pi)
                || IsIqa2CriticalError(pi)
                || IsAmountRejectCriticalError(pi)
                || IsDuplicateItemCriticalError(pi)
                )
            {

                bool overrideCritical = false;
                // A missing key or a value that is not "true" or "false" (in any case) fails to
                // parse, so the privilege manager's type decides instead.
                if (!bool.TryParse(ConfigurationManager.AppSettings["AllowOverrideCriticalError"], out overrideCritical))
                {

                    if (Manager.PrivilegeManager is BranchPrivilegeManager)
                        overrideCritical = true;
                    else
                        overrideCritical = false;
                }

                return overrideCritical;
            }

            return true;
        }

        /// <summary>
        /// Recomputes every button state from the grid's current selection and passes the results
        /// to UpdateButtons.
        /// </summary>
        private void control_GridUpdateEnabledButtons(object sender, EventArgs e)
        {
            var canOverride = false;
            var canDupReview = false;

            // Enterprise duplicate checking changes which duplicates may be reviewed; see the
            // check below.
            var dupCheck = Manager.Configs.BranchConfig.DeviceConfiguration.EnterpriseDuplicateCheckingEnabled;

            var item = RunControl.SelectedItem;
            var pi = item as PhysicalItem;

            if (pi != null && pi.Analysis != null)
            {
                canOverride = CanOverride(pi);
                if (pi.Analysis.IsDuplicate
                    || pi.Analysis.IsEnterpriseDuplicate())
                {
                    // Review is offered only when the item's type includes the duplicate check
                    // among its valid tests; a type name missing from AvailableItemTypes gives no
                    // review.
                    var itemType = CaptureItemType.AvailableItemTypes[pi.ItemTypeName];
                    if (itemType != null
                        && (itemType.GetValidTests() & AnalysisTests.DuplicateCheck) != 0)
                    {
                        // This reduces to: checking off, or status not Reject. With enterprise
                        // checking on, a rejected duplicate gets no review button.
                        if (!dupCheck ||
                            (dupCheck && pi.Analysis.Status != AnalysisStatus.Reject))
                        {
                            canDupReview = true;
                        }
                    }
                }
            }

            // While insert or replace mode is active, the buttons keep the states InsertActive or
            // ReplaceActive set, and grid updates do not change them.
            if (!RunControl.ReplaceImageButtonActive && !RunControl.InsertButtonActive)
            {
                // Replace needs an unlocked physical item; remove needs an unlocked item that is
                // physical, unless the application is Classic; insert needs an unlocked item with
                // the AllItems filter showing.
                UpdateButtons(item,
                              canOverride,
                              canDupReview,
                              (item is PhysicalItem && !item.IsLocked),
                              ((item != null
                                && (Manager.OriginApplication == DirectClientApplication.Classic
                                    || item is PhysicalItem))
                               && !item.IsLocked),
                              (item != null
                               && RunControl.Filter == ItemGridFilter.AllItems
                               && !item.IsLocked)
                              );
            }
        }

        /// <summary>
        /// Applies the computed states to the control, invoking itself synchronously on the UI
        /// thread when called from another thread. Insert is further limited to a grid sorted by
        /// ascending sequence, and cut/paste to an enabled insert on a physical item. Save-image is
        /// only updated in capture mode with the option shown, and is left as it was otherwise.
        /// </summary>
        public virtual void UpdateButtons(CaptureItemBase item,
                                          bool canOverride,
                                          bool canDupReview,
                                          bool canReplace,
                                          bool canRemove,
                                          bool canInsert)
        {
            if (RunControl.InvokeRequired)
            {
                // ReSharper disable AccessToModifiedClosure
                RunControl.Invoke(
                    new ThreadStart(
                        () => UpdateButtons(item, canOverride, canDupReview, canReplace, canRemove, canInsert)));
                // ReSharper restore AccessToModifiedClosure
                return;
            }

            RunControl.EnableDupReviewButton = canDupReview;
            RunControl.EnableOverrideButton = canOverride;
            RunControl.EnableReplaceImageButton = canReplace;
            RunControl.EnableRemoveButton = canRemove;
            RunControl.EnableInsertButton = canInsert
                                            && RunControl.GridSortedBySequenceAscending;
            RunControl.EnableCutPasteButton = RunControl.EnableInsertButton && item is PhysicalItem;

            //EnableSaveImage
            if (RunControl.CaptureModeActive && RunControl.ShowSaveImage)
            {
                // Save is enabled only when an image exists for the face and format the control is
                // showing and the item is unlocked.
                if (item != null && HasCurrentImageFile(item))
                {
                    RunControl.EnableSaveImage = !item.IsLocked;
                }
                else
                {
                    RunControl.EnableSaveImage = false;
                }
            }
        }

        /// <summary>
        /// Maps the control's display to an image type: Traditional format gives bitonal images,
        /// anything else grayscale, and ShowBackImage picks back over front.
        /// </summary>
        private ImageType ResolveImageType()
        {
            if (RunControl.ImageFormat == Gui.Controls.ImageFormat.Traditional)
            {
                if (RunControl.ShowBackImage)
                    return ImageType.BackBitonal;
                else
                    return ImageType.FrontBitonal;
            }

            if (RunControl.ShowBackImage)
                return ImageType.BackGrayscale;

            return ImageType.FrontGrayscale;
        }

        /// <summary>
        /// Only file-based providers are asked whether the file exists; any other provider counts
        /// as having an image. A null item or provider gives false, and any exception is logged as
        /// a warning and also gives false.
        /// </summary>
        private bool HasCurrentImageFile(CaptureItemBase item)
        {
            try
            {
                if (item != null && item.ImageProvider != null)
                {
                    if (item.ImageProvider is ImageFileProviderBase)
                        return (item.ImageProvider as ImageFileProviderBase).FileExists(ResolveImageType(), item);

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Auditor.LogEvent(ex.ToString(), EventLogEntryType.Warning);
                return false;
            }
        }



        /// <summary>
        /// Reports engine availability to the connection viewer. It does nothing while the control
        /// is null or hidden or there is no manager, and it logs errors instead of letting them
        /// leave the callback.
        /// </summary>
        protected virtual void EngineTimerCallback(object state)
        {
            try
            {
                if (RunControl == null || !RunControl.Visible || Manager == null)
                {
                    return;
                }

                bool isConnectionAvailable = this.Manager.IsConnectionAvailable();
                _connectionListener.ConnectionViewer.SetEngineStatus(isConnectionAvailable);                
            }
            catch (Exception ex)
            {
                Auditor.LogError(ex);
            }
        }

        public virtual void DupReviewRequested(object sender, EventArgs e)
        {
            // The form is disposed as soon as ShowForm returns; the controller gets the grid's top
            // minus 20 plus the parent form's size and location to place it.
            using (var dupReviewForm = new DuplicateItemReviewForm { StartPosition = FormStartPosition.Manual })
            {
                dupeFormController.View = dupReviewForm;

                dupeFormController.ShowForm(RunControl.SelectedItem as PhysicalItem,
                                    RunControl.GridLocation.Y - 20,
                                    RunControl.ParentForm.Size,
                                    RunControl.ParentForm.DesktopLocation);
            }
        }

        public virtual void RejectRepairRequested(object sender, EventArgs e)
        {
            RunControl.PerformRejectRepair();
        }

        /// <summary>
        /// For each audit field key in the client settings that resolves in the capture field
        /// dictionary, it records an audit whose current and original values are both the item's
        /// present value. A failure on one field is logged and the loop moves on to the next key.
        /// </summary>
        private void AddMicrAudits(CaptureItemBase item)
        {
            if (Manager != null && Manager.Configs!=null && Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.AuditFields != null && Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.AuditFields.Count > 0)
            {
                foreach (string microfield in Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.AuditFields)
                {
                    // Keys that do not resolve in the dictionary are skipped without logging.
                    if (Collections.CaptureFieldDictionary.AvailableKeys[microfield] != null)
                    {
                        try
                        {
                            string microfieldName = Collections.CaptureFieldDictionary.AvailableKeys[microfield].Name;
                                Audit(microfieldName, item.Fields[microfieldName], item.Fields[microfieldName], Manager.Adapter.Username, item);
                        }
                        catch (Exception ex)
                        {
                            Auditor.LogError(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps one audit entry per field name. An existing entry gets the new value, user and an
        /// Edited time but keeps its OriginalValue. A new entry stores the original value and no
        /// Edited time. Example: editing a field from "10" to "12" creates Original "10"/Current
        /// "12"; a later edit to "15" leaves Original "10" and sets Current "15".
        /// </summary>
        private void Audit(string fieldName, string currentValue,string originalValue, string userName , CaptureItemBase item)
        {
                var cfa = item.AuditData.Find(ifa => ifa.FieldName == fieldName);
                if (cfa != null)
                {
                    cfa.FieldName = fieldName;
                    cfa.CurrentValue = currentValue;
                    cfa.UserName = userName;
                    cfa.Edited = DateTime.Now;
                }
                else
                {
                    cfa = new ItemFieldAudit();
                    cfa.CurrentValue = currentValue;
                    cfa.FieldName = fieldName;
                    cfa.OriginalValue = originalValue;
                    cfa.UserName = userName;
                    item.AuditData.Add(cfa);
                }
        }
        
        /// <summary>
        /// Audits the edit, adds the configured field audits and tells the manager, logging any
        /// failure without stopping. It then settles a pending item's status and queues a low-speed
        /// parse, so an audit failure does not block re-parsing.
        /// </summary>
        public virtual void UserEditRequested(object sender, CaptureItemEventArgs e)
        {
            try
            {
                //Audit Log
                Audit(e.PropertyName, e.CurrentValue != null ? e.CurrentValue.ToString() : string.Empty, e.PreviousValue != null ? e.PreviousValue.ToString() : string.Empty, Manager.Adapter.Username, e.Item);

                //Add Audits ro MICR CheckItems
                if (Manager != null)
                {
                    AddMicrAudits(e.Item);
                }

                Manager.OnItemEdited(e);
            }
            catch (Exception ex)
            {
                Auditor.LogError(ex);
            }

            Auditor.LogMessage("UserEditRequested() for item: " + e.Item.Id);

            // A still-pending physical item is marked Reject before parsing so it is not left
            // pending. An edit of Status itself returns early and skips the parse.
            if((e.Item is PhysicalItem) && ((PhysicalItem)e.Item).Analysis.Status == AnalysisStatus.Pending) 
            {
                if (e.PropertyName.Equals("Status")) return; // Status already changed

                ((PhysicalItem)e.Item).Analysis.Status = AnalysisStatus.Reject; // Default to reject until parse results are known
            }

            Manager.ParseItemLowSpeed(e.Item);
        }

        protected virtual void CaptureExceptionOccured(object sender, CaptureExceptionEventArgs e)
        {

            // Only the Classic application shows the device error; the message box is raised on
            // the control's thread through InvokeIfRequired.
            if (Manager.OriginApplication == DirectClientApplication.Classic)
            {
               
                RunControl.InvokeIfRequired(
                        () => GenericMessageBox.Show(
                                                this.RunControl.ParentForm,
                                                string.Format(Properties.Resources.MessageCaptureDeviceException,
                                                e.GetResourcedMessage()),
                                                Properties.Resources.TitleDeviceError,
                                                 MessageBoxButtons.OK,
                                                 MessageBoxIcon.Exclamation))
                        ;
            }
        }

        /// <summary>
        /// A new run starts with an empty duplicate review state and, when reject repair is shown,
        /// a reject count of zero.
        /// </summary>
        protected virtual void CaptureRunChanged(object sender, CaptureRunEventArgs e)
        {
            Auditor.LogMessageVerbose("Enter CaptureRunChanged");

            dupeFormController.Clear();
            if (RunControl.ShowRejectRepair)
            {
                RunControl.UpdateRejectCount(0);
            }

            Auditor.LogMessageVerbose("Exit  CaptureRunChanged");
        }

        protected virtual void Items_ListChanged(object sender, EventArgs e)
        {
            // Only changes to the current run's item list recount rejects; events from any other
            // list are ignored.
            if (Manager != null
                    && Manager.Run != null
                    && Manager.Run.Items != null
                    && sender == Manager.Run.Items)
            {

                UpdateViewByRunStatus();
            }
        }

        /// <summary>
        /// Attaches handlers to the manager and control only when both are non-null. Unsubscribe
        /// must detach the same set, or the control and manager keep this listener reachable after
        /// Dispose.
        /// </summary>
        protected virtual void Subscribe(CaptureItemCollectionControl control,
                                         BranchManager manager)
        {
            if (control != null && manager != null)
            {
                manager.CaptureExceptionOccured += CaptureExceptionOccured;
                manager.CaptureRunChanged += CaptureRunChanged;

                manager.ItemRescanned += manager_ItemRescanned;
                manager.ItemInserted += manager_ItemInserted;

                manager.ItemCaptured += manager_ItemCaptured;
                manager.ItemInsertConfirmation += manager_ItemInsertConfirmation;
                manager.VirtualItemCompleted += manager_VirtualItemCompleted;

                control.DupReviewRequested += DupReviewRequested;
                control.UserEdit += UserEditRequested;
                control.GridUpdateEnabledButtons += control_GridUpdateEnabledButtons;
                control.ReplaceImageRequested += control_ReplaceImageRequested;
                control.InsertRequested += control_InsertRequested;
                control.FilterChanged += control_FilterChanged;
                control.RejectRepairRequested += RejectRepairRequested;
                control.RejectRepairClosed += RejectRepairClosed;
                control.ItemRemoved += control_ItemRemoved;

                control.RemoveItemApproval += control_RemoveItemApproval;
                control.OverrideItemApproval += control_OverrideItemApproval;
                control.SaveImageApproval += control_SaveImageApproval;

                control.GridSortOrderChanged += control_GridSortOrderChanged;

            }

            // The list-change handler is bound to the run present now, so a run assigned later is
            // not watched through this subscription.
            if (manager.Run != null
                && manager.Run.Items != null)
            {
                manager.Run.Items.ListChanged += Items_ListChanged;
            }
        }

        /// <summary>
        /// Insert enablement depends on ascending sequence sort, so a sort change re-evaluates
        /// every button.
        /// </summary>
        void control_GridSortOrderChanged(object sender, GridSortOrderChangedEventArgs args)
        {
            //ENT-7944
            this.control_GridUpdateEnabledButtons(this, null);
        }

        /// <summary>
        /// Marks the item removed and cancelled, and adds it to the run's removed list only when no
        /// entry with its Id is already there, so repeated removal events do not add duplicates.
        /// </summary>
        private void control_ItemRemoved(object sender, CaptureItemEventArgs e)
        {
            e.Item.Removed = true;
            e.Item.Cancelled = true;

            if (Manager.Run.RemovedItems.IndexOf(e.Item.Id) < 0)
            {
                Manager.Run.RemovedItems.Add(e.Item);
            }
        }

        /// <summary>
        /// Mirror of Subscribe; each handler attached there is detached here under the same
        /// conditions.
        /// </summary>
        protected virtual void Unsubscribe(CaptureItemCollectionControl control, BranchManager manager)
        {
            if (control != null && manager != null)
            {
                manager.CaptureExceptionOccured -= CaptureExceptionOccured;
                manager.CaptureRunChanged -= CaptureRunChanged;
                manager.ItemCaptured -= manager_ItemCaptured;

                manager.ItemRescanned -= manager_ItemRescanned;
                manager.ItemInserted -= manager_ItemInserted;

                manager.ItemInsertConfirmation -= manager_ItemInsertConfirmation;
                manager.VirtualItemCompleted -= manager_VirtualItemCompleted;


                control.DupReviewRequested -= DupReviewRequested;
                control.UserEdit -= UserEditRequested;
                control.GridUpdateEnabledButtons -= control_GridUpdateEnabledButtons;
                control.ReplaceImageRequested -= control_ReplaceImageRequested;
                control.InsertRequested -= control_InsertRequested;
                control.FilterChanged -= control_FilterChanged;
                control.RejectRepairRequested -= RejectRepairRequested;
                control.RejectRepairClosed -= RejectRepairClosed;
                control.ItemRemoved -= control_ItemRemoved;

                control.RemoveItemApproval -= control_RemoveItemApproval;
                control.OverrideItemApproval -= control_OverrideItemApproval;
                control.SaveImageApproval -= control_SaveImageApproval;

                control.GridSortOrderChanged -= control_GridSortOrderChanged;
            }

            if (manager.Run != null
                && manager.Run.Items != null)
            {
                manager.Run.Items.ListChanged -= Items_ListChanged;
            }
        }

        /// <summary>
        /// Lets the manager's insert go ahead only if the user has the insert privilege and
        /// confirms the prompt; either refusal cancels the event and leaves insert mode.
        /// </summary>
        private void manager_ItemInsertConfirmation(object sender, ItemInsertConfirmationEventArgs e)
        {
            if (!Manager.CheckUserPrivilege("Items_InsertPhysicalItem"))
            {
                e.Cancelled = true;
                InsertActive(false);
                return;
            }

            if (GenericMessageBox.Show(
                                        Gui.Properties.Resources.MessageInsertItem,
                                        Gui.Properties.Resources.TitleInsertItem,
                                        MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Question) != DialogResult.OK)
            {
                e.Cancelled = true;
                InsertActive(false);
            }
        }

        private void control_RemoveItemApproval(object sender, ItemApprovalEventArgs e)
        {
            if (!Manager.CheckUserPrivilege("Items_RemoveItem"))
            {
                e.Cancelled = true;
            }
        }

        /// <summary>
        /// Critical errors need the critical-override privilege and all other errors the ordinary
        /// override privilege; without it the approval is cancelled. The checks here use
        /// ItemExtensions with the device configuration, not the private helpers used by
        /// CanOverride.
        /// </summary>
        private void control_OverrideItemApproval(object sender, ItemApprovalEventArgs e)
        {
            //ENT-7218
            var physicalItem = e.Item as PhysicalItem;

            if (physicalItem.IsCriticalReject
                || ItemExtensions.IsIqa1CriticalError(physicalItem, Manager.Configs.BranchConfig.DeviceConfiguration)
                || ItemExtensions.IsIqa2CriticalError(physicalItem, Manager.Configs.BranchConfig.DeviceConfiguration)
                || ItemExtensions.IsAmountRejectCriticalError(physicalItem, Manager.Configs.BranchConfig.DeviceConfiguration)
                || ItemExtensions.IsDuplicateItemCriticalError(physicalItem, Manager.Configs.BranchConfig.DeviceConfiguration)
                )
            {
                if (!Manager.CheckUserPrivilege("Items_OverrideCriticalError"))
                {
                    e.Cancelled = true;
                    return;
                }
            }
            else if (!Manager.CheckUserPrivilege("Items_OverrideError"))
            {
                e.Cancelled = true;
            }
        }

        /// <summary>
        /// Critical only when IQA is on, IQA1 failures are configured as critical, the essential
        /// test applies to the item and the IQA1 result did not pass.
        /// </summary>
        private bool IsIqa1CriticalError(PhysicalItem pi)
        {
            if (Manager.Configs.BranchConfig.DeviceConfiguration.IqaEnabled
                && Manager.Configs.BranchConfig.DeviceConfiguration.Iqa1CriticalError
                && CaptureItemAnalysis.IsTestValid(pi, AnalysisTests.Essential)
                && !pi.Analysis.IqaResults.Passed1)
                return true;

            return false;
        }

        /// <summary>
        /// Same pattern as IQA1, using the advanced test and the second IQA result.
        /// </summary>
        private bool IsIqa2CriticalError(PhysicalItem pi)
        {
            if (Manager.Configs.BranchConfig.DeviceConfiguration.IqaEnabled
                && Manager.Configs.BranchConfig.DeviceConfiguration.Iqa2CriticalError
                && CaptureItemAnalysis.IsTestValid(pi, AnalysisTests.Advanced)
                && !pi.Analysis.IqaResults.Passed2)
                return true;

            return false;
        }

        /// <summary>
        /// Amount recognition counts as critical only when it is enabled and configured critical,
        /// applies to the item, and the user has not typed the amount. In that case, missing
        /// recognition results count the same as failed ones.
        /// </summary>
        private bool IsAmountRejectCriticalError(PhysicalItem pi)
        {
            if (Manager.Configs.BranchConfig.DeviceConfiguration.DeviceConfig.CARConfig.Enabled
                 && Manager.Configs.BranchConfig.DeviceConfiguration.AmountRejectCriticalError
                 && CaptureItemAnalysis.IsTestValid(pi, AnalysisTests.AmountRecognition)
                 && !pi.UserEditedAmount)
            {
                if (pi.Analysis.RecognitionResults == null
                    || (pi.Analysis.RecognitionResults != null
                        && !pi.Analysis.RecognitionResults.Passed))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Critical when duplicate checking is on and configured critical, the test applies to the
        /// item and analysis marked it a duplicate.
        /// </summary>
        private bool IsDuplicateItemCriticalError(PhysicalItem pi)
        {
            if (Manager.Configs.BranchConfig.DeviceConfiguration.DuplicateCheckingEnabled
                && Manager.Configs.BranchConfig.DeviceConfiguration.DuplicateItemCriticalError
                && CaptureItemAnalysis.IsTestValid(pi, AnalysisTests.DuplicateCheck)
                && pi.Analysis.IsDuplicate)
                return true;
            return false;
        }

        private void control_SaveImageApproval(object sender, ItemApprovalEventArgs e)
        {
            if (!Manager.CheckUserPrivilege("Items_SaveImageOrientation"))
            {
                e.Cancelled = true;
            }
        }

        /// <summary>
        /// A capture may be the run's first item, so registration is attempted before the reject
        /// count is refreshed.
        /// </summary>
        private void manager_ItemCaptured(object sender, CaptureEventArgs e)
        {
            // Register run if necessary
            AttemptRegisterRun();     
            UpdateViewByRunStatus();            
        }

        private void manager_VirtualItemCompleted(object sender, EventArgs e)
        {
            // Register run if necessary
            AttemptRegisterRun(); 
        }

        /// <summary>
        /// Registers the run with the adapter only when it holds exactly one item and the device is
        /// not off, so it happens once per run. Example: after the first capture AllItemsCount is 1
        /// and the run registers; at the second it is 2 and nothing happens. An empty adapter
        /// username leaves the run's user as it was. Failures are logged as warnings.
        /// </summary>
        private void AttemptRegisterRun()
        {
            try
            {
                if (Manager != null && Manager.Run != null && Manager.Run.Items != null
                    && Manager.Run.AllItemsCount == 1 && Manager.Device.Mode != ScanMode.Off)
                {
                    if (Manager.Adapter != null)
                    {
                        if (string.IsNullOrEmpty(Manager.Adapter.Username) == false)
                        {
                            Manager.Run.UserName = Manager.Adapter.Username;
                        }
                        
                        Manager.Adapter.RegisterRun(Manager.Run);
                    }
                    // The data cache is flushed after registration, whether or not an adapter was
                    // present.
                    if (Manager.DataRepository != null && Manager.DataRepository.Cache != null)
                    {
                        Manager.DataRepository.Cache.Flush();  
                    }
                }
            }
            catch (Exception ex)
            {
                Auditor.LogEvent(ex.ToString(), EventLogEntryType.Warning);
            }
        }

        /// <summary>
        /// Counts rejected physical items under the list's SyncRoot so the count is not taken while
        /// another thread changes the list. The control is updated after the lock is released.
        /// </summary>
        protected void UpdateViewByRunStatus()
        {
            Auditor.LogMessageVerbose("Enter UpdateViewByRunStatus");

            if (!RunControl.ShowRejectRepair || Manager.Run == null || Manager.Run.Items == null)
                return;

            int rejectCount = 0;
            lock (Manager.Run.Items.SyncRoot)
            {
                rejectCount = Manager.Run.Items.OfType<PhysicalItem>()
                                              .Where(i => i != null && i.IsReject)
                                              .Count();
            }
            this.RunControl.UpdateRejectCount(rejectCount);

            Auditor.LogMessageVerbose("Exit  UpdateViewByRunStatus");
        }

        /// <summary>
        /// Switches insert mode on the UI thread, hiding the filter drop-down while it is active.
        /// While active, override, review and replace are off and remove is off only for virtual
        /// items, while insert stays on so the same button can leave the mode.
        /// </summary>
        protected virtual void InsertActive(bool active)
        {
            if (RunControl.InvokeRequired)
            {
                // ReSharper disable AccessToModifiedClosure
                GuiExtensions.Invoke(RunControl, new Action(() => InsertActive(active)));
                // ReSharper restore AccessToModifiedClosure
                return;
            }
            updatingInsert = true;
            var item = RunControl.SelectedItem;
            RunControl.InsertButtonActive = active;
            RunControl.ShowFilterDropDown = !active;

            UpdateButtons(item,
                          !active,
                          false,
                          !active,
                          (!(item is VirtualItem) || !active),
                          true);
            updatingInsert = false;
        }

        /// <summary>
        /// Replace-mode counterpart of InsertActive: while active, override, review and insert are
        /// off and remove is off only for virtual items, while replace stays on so the button can
        /// cancel the mode.
        /// </summary>
        protected virtual void ReplaceActive(bool active)
        {
            if (RunControl.InvokeRequired)
            {
                // ReSharper disable AccessToModifiedClosure
                GuiExtensions.Invoke(RunControl, new Action(() => ReplaceActive(active)));
                // ReSharper restore AccessToModifiedClosure
                return;
            }
            updatingReplace = true;
            var item = RunControl.SelectedItem;
            RunControl.ReplaceImageButtonActive = active;
            RunControl.ShowFilterDropDown = !active;

            UpdateButtons(item,
                          !active,
                          false,
                          true,
                          (!(item is VirtualItem) || !active),
                          !active);
            updatingReplace = false;
        }

        /// <summary>
        /// Refuses an insert when the manager finds no free sequence before the item, when the item
        /// is first in the list, or when it is second and the first item's sequence is off the
        /// reset/increment grid. Example: Reset 1000, Increment 10, first item at 1005 gives 5 % 10
        /// = 5, so the first item counts as isFirst and an insert before index 1 is refused.
        /// </summary>
        protected virtual bool CanInsertBefore(CaptureItemBase item)
        {
            var origSequence = item.CaptureSequence;
            if (Manager.GetInsertSequence(item, 
                                          Manager.DeviceConfiguration.SequenceConfiguration.Increment,
                                          false) == origSequence)
            {
                return false;
            }

            var index = Manager.Run.Items.IndexOf(item);
            bool isFirst = !(((Manager.Run.Items[0].CaptureSequence
                             - Manager.DeviceConfiguration.SequenceConfiguration.Reset)
                               % Manager.DeviceConfiguration.SequenceConfiguration.Increment) == 0);
            if (index == 0 || (index == 1 && isFirst)) 
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke, leaves insert mode and refreshes the grid. It
        /// then waits for the device's scanning thread to finish before capture may restart.
        /// </summary>
        private void manager_ItemInserted(object sender, CaptureItemEventArgs e)
        {
            if (RunControl.InvokeRequired)
            {
                // ReSharper disable AccessToModifiedClosure
                RunControl.BeginInvoke(new Action(() => manager_ItemInserted(sender, e)));
                // ReSharper restore AccessToModifiedClosure
                return;
            }
            InsertActive(false);
            RunControl.Refresh();

            // Polls every 500 ms and gives up after the 121st wait, roughly 60 seconds, during
            // which the UI thread is blocked.
            int cnt = 0;
            // ENT-6830 -double check the thread is done scanning before continuing.
            while (!this.Manager.Device.IsScanningThreadDone || this.Manager.Device.Capturing)
            {
                cnt++;
                Auditor.LogMessageVerbose("Waiting for scanning thread to be done: " + cnt.ToString());
                System.Threading.Thread.Sleep(500);

                if (cnt > 120) // ~60 Seconds 
                {
                    Auditor.LogMessageVerbose("Gave up waiting on scanning thread to exit.");
                    break;
                }
            }

            // Capture restarts only if it was running when the insert began.
            if (_previousScanMode == ScanMode.Capture)
            {
                Manager.BeginCapture();
            }
        }

        /// <summary>
        /// Handles the insert button. In order: a request during InsertActive, a busy scanner, an
        /// insert already in Edit mode, a position with no room, another busy check, a cancelled
        /// approval and a missing privilege each stop here. Otherwise capture ends and a modal form
        /// drives the insert until the item arrives or the user cancels.
        /// </summary>
        private void control_InsertRequested(object sender, CaptureItemEventArgs args)
        {
            if (updatingInsert)
            {
                InsertActive(false);
                return;
            }

            if (Manager.Device.Capturing)
            {
                GenericMessageBox.Show(
                                    this.RunControl,
                                    Properties.Resources.MessageScannerInUse,
                                    Properties.Resources.TitleCannotInsertItem,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                InsertActive(false);
                return;
            }
            // A second request while an insert is pending in Edit mode cancels that insert.
            if (Manager.Mode == ScanMode.Edit)
            {
                InsertActive(false);
                Manager.CancelItemInsert();
                return;
            }

            if (!CanInsertBefore(args.Item))
            {
                GenericMessageBox.Show(
                                    Properties.Resources.MessageCannotInsertAtLocation,
                                   Properties.Resources.TitleCannotInsertItem,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Information);
                InsertActive(false);
                return;
            }

            if (Manager.Device.Capturing)
            {
                GenericMessageBox.Show(
                                  this.RunControl,
                                  Properties.Resources.MessageScannerInUse,
                                  Properties.Resources.TitleCannotInsertItem,
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
                InsertActive(false);
                return;
            }

            var approval = new ItemApprovalEventArgs();
            Manager.OnItemInsertApproval(approval);
            // A cancelled approval returns without leaving insert mode, unlike the other refusals.
            if (approval.Cancelled)
            {
                return;
            }

            if (!Manager.CheckUserPrivilege("Items_InsertPhysicalItem"))
            {
                InsertActive(false);
                return;
            }

            // The mode is saved before EndCapture changes it, so completion can tell whether to
            // resume capture.
            _previousScanMode = Manager.ScanMode;
            Manager.EndCapture();

            using (var form = new GenericModalForm(Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig)
                                  {
                                      Title = Gui.Properties.Resources.TitleInsertItem,
                                      MessageText = Gui.Properties.Resources.MessageInsertItem,
                                      Height = 150
                                  })
            {
                // Closes the dialog when the manager reports the inserted item; it stays attached
                // only while the dialog is shown.
                CaptureItemEventHandler handle = (s, arg) =>
                {
                    if (form.Visible)
                    {
                        form.InvokeIfRequired(form.Close);
                    }
                };
                Manager.ItemInserted += handle;
                // Cancels any pending rescan before starting the insert. Disabling Accept also
                // records that an insert is under way, which the cancel handler reads.
                form.AcceptClicked += (sen, e) =>
                {
                    if (Manager.Run == null)
                    {
                        return;
                    }
                    
                    try
                    {
                        if (Manager.Mode == ScanMode.Rescan)
                        {
                            Manager.CancelItemRescan();
                            ReplaceActive(false);
                        }
                        form.AcceptButtonEnabled = false;
                        form.AnimationVisible = true;
                        InsertActive(true);
                        Manager.ItemInsertRequested(sender, args);
                    }
                    catch (InvalidOperationException)
                    {
                        GenericMessageBox.Show(
                                        form,
                                        Properties.Resources.MessageCannotInitScanner,
                                        Gui.Properties.Resources.TitleInsertItem,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        InsertActive(false);
                        Manager.CancelItemInsert();
                    }
                };
                // Cancel is refused while the scanner is capturing. Otherwise it cancels the
                // insert only if Accept was pressed, and restarts capture whatever the previous
                // mode was.
                form.CancelClicked += (s, e) =>
                {
                    if (Manager.Device.Capturing)
                    {
                        GenericMessageBox.Show(
                                        RunControl,
                                        Properties.Resources.MessageScannerInUse,
                                        Properties.Resources.TitleCannotInsertItem,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                    else
                    {
                        InsertActive(false);
                        if (!form.AcceptButtonEnabled)
                        {
                            Manager.CancelItemInsert();
                        }                            
                        Manager.BeginCapture();
                        form.Close();
                    }
                };

                form.ShowDialog(RunControl);
                Manager.ItemInserted -= handle;
            }
        }

        /// <summary>
        /// Handles the replace-image button: without the privilege it silently does nothing, and a
        /// request during ReplaceActive only leaves replace mode. Otherwise capture ends and a
        /// modal form drives the rescan.
        /// </summary>
        private void control_ReplaceImageRequested(object sender,
                                                   CaptureItemEventArgs args)
        {
            if(!Manager.CheckUserPrivilege("Items_ReplaceImage"))
            {
                return;
            }

            if (updatingReplace)
            {
                ReplaceActive(false);
                return;
            }

            if (Manager.Device.Capturing)
            {
                GenericMessageBox.Show(this.RunControl,
                               Properties.Resources.MessageScannerInUse,
                               Properties.Resources.TitleCannotReplaceImage,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
                ReplaceActive(false);
                return;
            }

            _previousScanMode = Manager.ScanMode;
            Manager.EndCapture();

            using (var form = new GenericModalForm(Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig)
                                  {
                                      Title = Gui.Properties.Resources.TitleReplaceImage,
                                      MessageText = Gui.Properties.Resources.MessageReplaceImage,
                                      Height = 150
                                  })
            {
                // Closes the dialog when the manager reports the rescanned item; detached after
                // ShowDialog returns.
                ItemCapturedEventHandler handle = (s, arg) =>
                {
                    if (form.Visible)
                    {
                        form.InvokeIfRequired(form.Close);
                    }
                };
                Manager.ItemRescanned += handle;
                // A pending insert in Edit mode is cancelled before the rescan starts. An
                // InvalidOperationException from the manager is logged, reported, and backs out
                // replace mode and the rescan.
                form.AcceptClicked += (sen, e) =>
                {
                    try
                    {
                        if (Manager.Mode == ScanMode.Edit)
                        {
                            InsertActive(false);
                            Manager.CancelItemInsert();
                        }
                        form.AcceptButtonEnabled = false;
                        form.AnimationVisible = true;
                        ReplaceActive(true);
                        Manager.ItemRescanRequested(sender, args);
                    }
                    catch (InvalidOperationException ex)
                    {
                        Auditor.LogError(ex);
                        GenericMessageBox.Show(
                                        form,
                                        Properties.Resources.MessageCannotInitScanner,
                                        Gui.Properties.Resources.TitleReplaceImage,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        ReplaceActive(false);
                        Manager.CancelItemRescan();
                    }
                };
                // Cancel is refused while capturing; otherwise it always cancels the rescan and
                // restarts capture only if it had been running.
                form.CancelClicked += (s, e) =>
                {
                    if (Manager.Device.Capturing)
                    {
                        GenericMessageBox.Show(
                                        RunControl,
                                        Properties.Resources.MessageScannerInUse,
                                        Properties.Resources.TitleCannotReplaceImage,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }
                    else
                    {
                        ReplaceActive(false);
                        Manager.CancelItemRescan();
                        if (_previousScanMode == ScanMode.Capture)
                        {
                            Manager.BeginCapture();
                        }
                        form.Close();
                    }
                };

                form.ShowDialog(RunControl);
                Manager.ItemRescanned -= handle;
            }
        }

        /// <summary>
        /// Same completion path as manager_ItemInserted: leave replace mode on the UI thread, wait
        /// up to about 60 seconds for the scanning thread, then resume capture if it was running.
        /// </summary>
        protected virtual void manager_ItemRescanned(object sender, CaptureEventArgs e)
        {
            if (RunControl.InvokeRequired)
            {
                RunControl.BeginInvoke( new ThreadStart(() => manager_ItemRescanned(sender, e)));
                return;
            }
            ReplaceActive( false);
            RunControl.Refresh();

            int cnt = 0;
            // ENT-6830 -double check the thread is done scanning before continuing.
            while (!this.Manager.Device.IsScanningThreadDone || this.Manager.Device.Capturing)
            {
                cnt++;
                Auditor.LogMessageVerbose("Waiting for scanning thread to be done: " + cnt.ToString());
                System.Threading.Thread.Sleep(500);

                if (cnt > 120) // ~60 Seconds 
                {
                    Auditor.LogMessageVerbose("Gave up waiting on scanning thread to exit.");
                    break;
                }
            }

            if (_previousScanMode == ScanMode.Capture)
            {
                Manager.BeginCapture();
            }
        }

        /// <summary>
        /// Empty hook; the base class does nothing when reject repair closes.
        /// </summary>
        protected virtual void RejectRepairClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Leaves insert or replace mode first so the control is not stuck in either one. It then
        /// detaches all handlers and disposes the connection listener.
        /// </summary>
        public void Dispose()
        {
            if (RunControl.InsertButtonActive)
            {
                InsertActive(false);
            }
            if (RunControl.ReplaceImageButtonActive)
            {
                ReplaceActive(false);
            }
            Unsubscribe(RunControl, Manager);
            _connectionListener.Dispose();
        }
    }
}
