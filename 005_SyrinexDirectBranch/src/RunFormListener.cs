/*
 * Ties a capture-items form to the BranchManager's capture pipeline on top of RunControlListener.
 * The constructor applies branch client settings to the form and waits for its Loaded event. On
 * load it shows the current work type, can open reject repair, and starts capture if
 * BeginCaptureOnLoaded was called first. The overrides keep the form's filter tool, reject-repair
 * state and menu in step with the item control.
 */
using System;
using Syrinex.Direct.Gui;
using Syrinex.Direct.CaptureServer.Contract;
using Syrinex.Direct.Utility;
using Syrinex.Direct.Gui.Forms;

namespace Syrinex.Direct.Branch
{
    class RunFormListener : RunControlListener
    {
        public CaptureItemCollectionForm ItemsForm { get; set; }
        /// <summary>
        /// Defaults for BeginCapture, used unless BeginCaptureOnLoaded sets other values.
        /// </summary>
        bool _autoSequence = true;
        bool _seqenceCaching = true;
        bool _beginCaptureOnLoaded;

        protected bool _showRejectRepairAtCapture;

        /// <summary>
        /// Use for initial binding on load for capture pipeline events.
        /// Settings for BranchClientSettings are initialized in LoadConfiguration using <see cref="BranchManager">Manager</see>.
        /// </summary>
        /// <param name="form">The capture run or work type form containing the item control.</param>
        /// <param name="mgr">Reference for the Branch Manager.</param>
        public RunFormListener(CaptureItemCollectionForm form, BranchManager mgr) :
            base(form.ItemsControl, mgr, form)
        {
            ItemsForm = form;
            form.ItemsControl.CaptureModeActive = !form.ReadOnly;
            LoadConfiguration(form, mgr);
            ItemsForm.Loaded += ItemsForm_Loaded;
        }

        /// <summary>
        /// Has an effect only if called before the form raises Loaded, because ItemsForm_Loaded
        /// reads these flags there.
        /// </summary>
        public void BeginCaptureOnLoaded(bool autoSequence, bool sequenceCaching)
        {
            _autoSequence = autoSequence;
            _seqenceCaching = sequenceCaching;
            _beginCaptureOnLoaded = true;
        }

        public bool ShowRejectRepairAtCapture
        {
            get { return _showRejectRepairAtCapture; }
            set { _showRejectRepairAtCapture = value; }
        }

        private void ItemsForm_Loaded(object sender, EventArgs e)
        {
            // Matches the exact runtime type name, so a subclass with any other name takes neither
            // branch and shows no work type.
            if (ItemsForm.GetType().Name.Equals("CaptureItemCollectionForm",
                    StringComparison.OrdinalIgnoreCase))
            {
                ItemsForm.ItemsControl.DisplayCurrentRunWorkType(Manager.WorkTypeName);
            }
            else if (ItemsForm.GetType().Name.Equals("CaptureRunForm",
                    StringComparison.OrdinalIgnoreCase))
            {
                // A CaptureRunForm shows the work type of its own run rather than the manager's
                // current one.
                ItemsForm.ItemsControl.DisplayCurrentRunWorkType(((CaptureRunForm)ItemsForm).Run.WorkTypeName);
            }

            if (_showRejectRepairAtCapture)
            {
                RejectRepairRequested(this, e);
            }

            if (_beginCaptureOnLoaded)
            {
                Manager.BeginCapture(_autoSequence, _seqenceCaching);
                // Cleared so that a later Loaded event does not start a second capture.
                _beginCaptureOnLoaded = false;
            }
        }

        void LoadConfiguration(CaptureItemCollectionForm form, BranchManager mgr)
        {
            DepositGateway.Configuration.BranchClientSettings settings = mgr.Configs.BranchConfig.BranchProfile.BranchClientSettings;

            // A read-only form hides every editing button, whatever the branch settings say.
            form.ShowSaveImage = !form.ReadOnly ? settings.ShowImageSaveOrientation : false;
            form.ShowInsertButton = !form.ReadOnly ? settings.ShowItemsInsert : false;
            form.ShowRemoveButton = !form.ReadOnly ? settings.ShowItemsRemove : false;
            form.ShowOverrideButton = !form.ReadOnly ? settings.ShowItemsOverride : false;
            form.ShowCutPasteButton = !form.ReadOnly ? settings.ShowItemsCutPaste : false;
            form.ShowVirtualItemButton = !form.ReadOnly ? settings.ShowItemsVirtualItem : false;
            form.ItemsControl.ShowRejectRepair = !form.ReadOnly ? settings.ShowCaptureRejectRepair : false;
            form.ItemsControl.ShowReplaceImageButton = !form.ReadOnly ? settings.ShowItemsReplaceImage : false;
            // Unlike the options above, the duplicate-review button follows the setting even on a
            // read-only form.
            form.ItemsControl.ShowDupReviewButton = settings.ShowItemsDupReview;
        }

        protected override void Subscribe(Syrinex.Direct.Gui.Controls.CaptureItemCollectionControl control, BranchManager manager)
        {
            base.Subscribe(control, manager);

            // All item action buttons start disabled, and reject repair is shown.
            control.EnableReplaceImageButton = false;
            control.EnableOverrideButton = false;
            control.EnableInsertButton = false;
            control.EnableDupReviewButton = false;
            control.EnableRemoveButton = false;
            control.ShowRejectRepair = true;
        }

        protected override void control_FilterChanged(object sender, EventArgs e)
        {
            base.control_FilterChanged(sender, e);
            ItemsForm.UpdateFilterTool();
        }

        protected override void Unsubscribe(Syrinex.Direct.Gui.Controls.CaptureItemCollectionControl control, BranchManager manager)
        {
            base.Unsubscribe(control, manager);
            // The Loaded handler is removed here along with the base subscriptions, so a form
            // loaded after Unsubscribe does not start capture.
            ItemsForm.Loaded -= ItemsForm_Loaded;
        }

        protected override void RejectRepairClosed(object sender, EventArgs e)
        {
            base.RejectRepairClosed(sender, e);
            ItemsForm.UpdateGUIForRejectRepairStatus(false);
        }

        public override void RejectRepairRequested(object sender, EventArgs e)
        {
            base.RejectRepairRequested(sender, e);
            ItemsForm.UpdateGUIForRejectRepairStatus(true);
        }

        public override void UpdateButtons(CaptureItemBase item, bool canOverride, bool canDupReview,
            bool canReplace, bool canRemove, bool canInsert)
        {
            // When called off the UI thread, the call is sent synchronously through Invoke and the
            // method runs again on the control's thread, where InvokeRequired is false.
            if (RunControl.InvokeRequired)
            {
                RunControl.Invoke(new Action(() =>
                {
                    UpdateButtons(item, canOverride, canDupReview,
                        canReplace, canRemove, canInsert);
                }));
                return;
            }

            base.UpdateButtons(item, canOverride, canDupReview, canReplace, canRemove, canInsert);

            // The form menu stays hidden while an insert or image replacement is in progress, and
            // is shown again once neither is active.
            if (RunControl.InsertButtonActive || RunControl.ReplaceImageButtonActive)
            {
                ItemsForm.ShowFormMenu = false;
            }
            else if (!ItemsForm.ShowFormMenu)
            {
                ItemsForm.ShowFormMenu = true;
            }
        }
    }
}
