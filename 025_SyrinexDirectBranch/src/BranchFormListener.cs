/*
 * Keeps a capture grid (RunControl), a BranchManager and a BranchCaptureControl panel in step by
 * turning grid, manager and group-summary events into menu enable/show states and panel refreshes.
 * The constructor wires grid selection, removal, read-only and group-summary events once.
 * Subscribe and Unsubscribe add and remove the manager and cut/paste/virtual-item/image-format
 * handlers, and Listen, SuspendEvents and ResumeEvents switch them on and off. Several handlers
 * check InvokeRequired and marshal to the UI thread before touching controls. Captured items get a
 * PropertyChanged handler so analysis changes refresh the view, and CaptureRunChanged detaches it
 * from the grid's items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

using Syrinex.Direct;
using Syrinex.Direct.Utility;
using Syrinex.Direct.Client;
using Syrinex.Direct.Client.Device;

using Syrinex.Direct.Gui;
using Syrinex.Direct.Gui.Forms;
using Syrinex.Direct.Gui.Controls;


namespace Syrinex.Direct.Branch
{
	/// <summary>
	/// Extends RunControlListener, whose constructor receives the grid, manager and form; members
	/// here add BranchCaptureControl-specific GUI updates on top of the base handling.
	/// </summary>
	public class BranchFormListener : RunControlListener
	{
		/// <summary>
		/// Panel whose ViewController, GroupSummaryControl and capture state almost every handler
		/// updates; assigned in the constructor before the hookups below read its
		/// GroupSummaryControl.
		/// </summary>
		public BranchCaptureControl CaptureControl;

		public BranchFormListener(CaptureItemCollectionControl runControl, BranchManager mgr, BranchForm form
			, BranchCaptureControl control) : base(runControl, mgr, form)
		{
			this.CaptureControl = control;
			this.RunControl.SelectedItemChanged += new CaptureItemEventHandler(control.GroupSummaryControl.SetGroupSelectionByItem);
			CaptureControl.GroupSummaryControl.SelectedGroupChanged += new CaptureItemEventHandler(groupSummaryControl_SelectedGroupChanged);
		CaptureControl.GroupSummaryControl.GroupFilterChanged += new EventHandler(groupSummaryControl_GroupFilterChanged);
			this.RunControl.ItemRemoved += new CaptureItemEventHandler(this.RunControl_ItemRemoved);
			this.RunControl.GridReadOnlyChanged += new EventHandler(runControl_OnGridReadOnlyChanged);
		}

	    public override void UserEditRequested(object sender, CaptureItemEventArgs e)
		{
			// Returns early with no run loaded, since the group loop below reads
			// Manager.Run.Groups; the Trace lines report elapsed milliseconds per stage.
			if (this.Manager.Run == null)
            {
                return; 
            }

            DateTime st = DateTime.Now;
            base.UserEditRequested(sender, e);
            Trace.WriteLine("base.UserEditRequested (MS) : " + DateTime.Now.Subtract(st).TotalMilliseconds);

            DateTime s0 = DateTime.Now;
            CaptureControl.UpdateViewByRunStatus();

            // Rebalances the edited item's group first, then the loop recomputes every group by
            // index, e.g. with three groups it calls UpdateBalance(0), (1) and (2).
            CaptureControl.GroupSummaryControl.UpdateBalance(e.Item);

	    	Trace.WriteLine("runControl_UserEdit Parse (MS) : " + DateTime.Now.Subtract(s0).TotalMilliseconds);

            DateTime s1 = DateTime.Now;
            for (int i = 0; i < this.Manager.Run.Groups.Count; ++i)
			   CaptureControl.GroupSummaryControl.UpdateBalance(i);
			Trace.WriteLine("runControl_UserEdit UpdateGroups (MS) : " + DateTime.Now.Subtract(s1).TotalMilliseconds);

            Trace.WriteLine("Total runControl_UserEdit (MS) : " + DateTime.Now.Subtract(st).TotalMilliseconds);
		}

		/// <summary>
		/// Removes only the handlers managed by Subscribe/Unsubscribe; the constructor's hookups
		/// keep firing.
		/// </summary>
		public void SuspendEvents()
		{
			Unsubscribe(RunControl, Manager);
		}

		/// <summary>
		/// Unlike Listen(true), this does not unsubscribe first, so calling it twice without
		/// SuspendEvents in between registers this class's Subscribe handlers twice and runs each
		/// one twice per event.
		/// </summary>
		public void ResumeEvents()
		{
			Subscribe(RunControl, Manager);
		}

		/// <summary>
		/// Unsubscribing before subscribing makes repeated Listen(true) calls leave one copy of
		/// each handler added in Subscribe, because removing a delegate that is not registered does
		/// nothing in C#.
		/// </summary>
		public void Listen(bool listening)
		{
			if (listening)
			{
				Unsubscribe(RunControl, Manager);
				Subscribe(RunControl, Manager);
			}
			else
			{
				Unsubscribe(RunControl, Manager);
			}
		}

		/// <summary>
		/// Base handlers are added first; nothing here is added when either argument is null.
		/// </summary>
		protected override void Subscribe(CaptureItemCollectionControl control, BranchManager manager)
		{
			base.Subscribe(control, manager);
			if (manager != null && control != null)
			{
				manager.VirtualItemCompleted += new System.EventHandler(this.manager_VirtualItemCreated);
				manager.PasteCompleted += new CaptureItemCutPasteEventHandler(Manager_PasteCompleted);
				manager.DeviceStateChanged += new DeviceStateChangedEventHandler(Manager_DeviceStateChanged);
				manager.ItemCaptured += new ItemCapturedEventHandler(Manager_ItemCaptured);

				control.CutCancelled += new CaptureItemCutPasteEventHandler(this.UpdateCutPasteGUI);
				control.CutPerformed += new CaptureItemCutPasteEventHandler(this.UpdateCutPasteGUI);
				// Paste requests go straight from the grid to the manager; the result comes back
				// through PasteCompleted, wired above.
				control.PasteRequested += new CaptureItemCutPasteEventHandler(manager.PasteRequested);
				control.VirtualItemRequested += new CaptureItemEventHandler(this.runControl_VirtualItemRequested);
				control.ImageFormatChanged += new EventHandler(this.runControl_ImageFormatChanged);
			}
		}

		/// <summary>
		/// Must mirror Subscribe handler for handler; removing a freshly created delegate works
		/// because delegate equality compares target and method, not instance.
		/// </summary>
		protected override void Unsubscribe(CaptureItemCollectionControl control, BranchManager manager)
		{
			base.Unsubscribe(control, manager);
			if (manager != null && control != null)
			{
				manager.VirtualItemCompleted -= new System.EventHandler(this.manager_VirtualItemCreated);
				manager.PasteCompleted -= new CaptureItemCutPasteEventHandler(Manager_PasteCompleted);
				manager.DeviceStateChanged -= new DeviceStateChangedEventHandler(Manager_DeviceStateChanged);
				manager.ItemCaptured -= new ItemCapturedEventHandler(Manager_ItemCaptured);

				control.CutCancelled -= new CaptureItemCutPasteEventHandler(this.UpdateCutPasteGUI);
				control.CutPerformed -= new CaptureItemCutPasteEventHandler(this.UpdateCutPasteGUI);
				control.PasteRequested -= new CaptureItemCutPasteEventHandler(manager.PasteRequested);
				control.VirtualItemRequested -= new CaptureItemEventHandler(this.runControl_VirtualItemRequested);
				control.ImageFormatChanged -= new EventHandler(this.runControl_ImageFormatChanged);
			}
		}


		/// <summary>
		/// Looks for a free sequence number between the previous item and this one. With Increment
		/// 10 and this item at 50, prevSequence starts at 41; a previous item at 45 pushes it to
		/// 46, which differs from 50, so insertion is allowed. A previous item at 49 pushes it to
		/// 50, the loop stops on prevSequence &lt; curSequence, and the method returns false. For
		/// the first item (or one not found) no loop runs, so the answer is false only when
		/// Increment is 1.
		/// </summary>
		protected override bool CanInsertBefore(CaptureItemBase item)
		{
			double curSequence = item.CaptureSequence;
			double prevSequence = curSequence - Manager.DeviceConfiguration.SequenceConfiguration.Increment + 1;
			int curIndex = Manager.Run.Items.IndexOf(item);
			if (curIndex > 0)
			{
				while (prevSequence <= Manager.Run.Items[curIndex - 1].CaptureSequence
					&& prevSequence < curSequence)
				{
					++prevSequence;
				}
			}
			if (prevSequence == curSequence)
				return false;
			return true;
		}

		protected override void InsertActive(bool active)
		{
			// updatingInsert brackets the view and button changes. While insert mode is on,
			// override, dup review, replace and remove are disabled, but insert stays enabled so
			// the user can turn it off.
			updatingInsert = true;
			if (active)
				CaptureControl.ViewController.UpdateItemByFormAction(FormAction.InsertActive);
			else
				CaptureControl.ViewController.UpdateItemByFormAction(FormAction.InsertNotActive);
			UpdateButtons(RunControl.SelectedItem, !active, !active, !active, !active, true);
			updatingInsert = false;
		}

		protected override void ReplaceActive(bool active)
		{
			// Same pattern as InsertActive: while replace mode is on, only ReplaceImage stays
			// enabled among the five edit buttons.
			updatingReplace = true;
			if (active)
				CaptureControl.ViewController.UpdateItemByFormAction(FormAction.ReplaceImageActive);
			else
				CaptureControl.ViewController.UpdateItemByFormAction(FormAction.ReplaceImageNotActive);
			UpdateButtons(RunControl.SelectedItem, !active, !active, true, !active, !active);
			updatingReplace = false;
		}

		private void CancelInsert()
		{
			// The view leaves insert mode before the manager cancels the pending insert.
			CaptureControl.ViewController.UpdateItemByFormAction(FormAction.InsertNotActive);
			this.Manager.CancelItemInsert();
		}

		protected override void CaptureExceptionOccured(object sender, CaptureExceptionEventArgs e)
		{
			base.CaptureExceptionOccured(sender, e);
			// Only the "DeviceLoadFailure" status ends capture; other statuses get only the base
			// handling.
			if (e.Status == "DeviceLoadFailure")
			{
				CaptureControl.EndCapture();
			}
		}

		private void UpdateCutPasteGUI(object sender, CaptureItemCutPasteEventArgs e)
		{


			// Cut and Paste are toggled opposite each other: after a cut only paste is offered,
			// and a completed paste or cancelled cut restores cut. Other event types leave both
			// unchanged.
			if (e.Type == CaptureItemCutPasteEventType.CutPerformed)
			{
				
				CaptureControl.ViewController.Enable(MenuItem.Cut, false);
				CaptureControl.ViewController.Enable(MenuItem.Paste, true);
			}
			else if (e.Type == CaptureItemCutPasteEventType.PasteCompleted
				|| e.Type == CaptureItemCutPasteEventType.CutCancelled)
			{
				CaptureControl.ViewController.Enable(MenuItem.Cut, true);
				CaptureControl.ViewController.Enable(MenuItem.Paste, false);
			}
		}

		void Manager_PasteCompleted(object sender, CaptureItemCutPasteEventArgs e)
		{

			// The grid applies the paste before the menu is reset.
			this.RunControl.PasteCompleted(sender, e);
			this.UpdateCutPasteGUI(sender, e);
			// Transactions are reparsed only when the pasted collection is the current run's
			// Items.
			if (this.Manager.Run.Items == e.Items)
			{
				TransactionLogic.ParseTransactions(Manager.Run);
			}
		}

		void RunControl_ItemRemoved(object sender, CaptureItemEventArgs e)
		{
			// Removing an item can change whether cut is possible, so the grid's CutEnabled is
			// read again.
			CaptureControl.ViewController.Enable(MenuItem.Cut, RunControl.CutEnabled);
		}

		void runControl_VirtualItemRequested(object sender, CaptureItemEventArgs e)
		{
			CaptureControl.AddVirtualItem();
		}

		protected override void RejectRepairClosed(object sender, EventArgs e)
		{
			// Base handling runs before the view leaves reject-repair mode.
			base.RejectRepairClosed(sender, e);
			CaptureControl.ViewController.UpdateItemByFormAction(FormAction.EndRejectRepair);
			CaptureControl.UpdateGUIForRejectRepairStatus(false);
		}

		void runControl_ImageFormatChanged(object sender, EventArgs e)
		{
			CaptureControl.SetImageFormat(RunControl.ImageFormat);
		}

		void runControl_OnGridReadOnlyChanged(object sender, EventArgs e)
		{
			// A read-only grid hides the editing menus; otherwise each reappears only if its
			// ViewController Allow flag permits, so menus the configuration hides stay hidden.
			if (RunControl.ReadOnly)
			{
				CaptureControl.ViewController.Show(MenuItem.Remove, false);
				CaptureControl.ViewController.Show(MenuItem.Override, false);
				CaptureControl.ViewController.Show(MenuItem.ReplaceImage, false);
				CaptureControl.ViewController.Show(MenuItem.Insert, false);
			}
			else
			{
				CaptureControl.ViewController.Show(MenuItem.Remove, CaptureControl.ViewController.AllowShowRemove);
				CaptureControl.ViewController.Show(MenuItem.Override, CaptureControl.ViewController.AllowShowOverride);
				CaptureControl.ViewController.Show(MenuItem.ReplaceImage, CaptureControl.ViewController.AllowShowReplace);
				CaptureControl.ViewController.Show(MenuItem.Insert, CaptureControl.ViewController.AllowShowInsert);
			}
		}

		public override void UpdateButtons(CaptureItemBase item, bool canOverride, bool canDupReview, bool canReplace
			, bool canRemove, bool canInsert)
		{
			// Calls from other threads re-enter this method on the grid's UI thread through a
			// blocking Invoke, so the body below runs only on that thread.
			if (RunControl.InvokeRequired)
			{
				RunControl.Invoke(new System.Action(() => UpdateButtons(item, canOverride, canDupReview, canReplace, canRemove, canInsert)));
			}
			else
			{

			// Admin rescan ignores every can* argument and returns before the normal rules run.
			if (CaptureControl.AdminRescanActive == true)
			{
				// In rescan only remove may be enabled, and only when an item is selected. All other
				// buttons stay disabled because the user should do nothing but view the rescan item.
				CaptureControl.ViewController.Enable(MenuItem.Remove, RunControl.SelectedItem != null);
				CaptureControl.ViewController.Enable(MenuItem.Override, false);
				CaptureControl.ViewController.Enable(MenuItem.VirtualItem, false);
				CaptureControl.ViewController.Enable(MenuItem.Insert, false);
				CaptureControl.ViewController.Enable(MenuItem.ReplaceImage, false);
				CaptureControl.ViewController.Enable(MenuItem.CutPasteButton, false);
				CaptureControl.ViewController.Enable(MenuItem.Cut, false);				
				CaptureControl.ViewController.Enable(MenuItem.Paste, false);				
				CaptureControl.ViewController.Enable(MenuItem.DupReview, false);
				return;
			}


			CaptureControl.ViewController.Enable(MenuItem.DupReview, canDupReview);
			CaptureControl.ViewController.Enable(MenuItem.Override, canOverride);
			CaptureControl.ViewController.Enable(MenuItem.Insert, canInsert);
			// Cut/paste needs a physical item selected, more than one item, the unfiltered view
			// and neither insert nor replace mode; a single-item grid leaves it disabled.
			CaptureControl.ViewController.Enable(MenuItem.CutPasteButton, item != null && item is PhysicalItem && RunControl.Items.Count > 1
				 && RunControl.Filter == ItemGridFilter.AllItems
				 && !RunControl.ReplaceImageButtonActive && !RunControl.InsertButtonActive);
			CaptureControl.ViewController.Enable(MenuItem.Cut, RunControl.CutEnabled && item is PhysicalItem);
			CaptureControl.ViewController.Enable(MenuItem.Paste, RunControl.PasteEnabled && item is PhysicalItem);
			CaptureControl.ViewController.Enable(MenuItem.Remove, canRemove);
			CaptureControl.ViewController.Enable(MenuItem.ReplaceImage, canReplace);
			// Virtual items, filters and transaction navigation are disabled while insert or
			// replace mode is active.
			CaptureControl.ViewController.Enable(MenuItem.VirtualItem, !RunControl.ReplaceImageButtonActive
				&& !RunControl.InsertButtonActive);
			CaptureControl.ViewController.Enable(MenuItem.GridFilterItems, !RunControl.ReplaceImageButtonActive
				&& !RunControl.InsertButtonActive);
			CaptureControl.ViewController.Enable(MenuItem.TransactionDetails, !RunControl.ReplaceImageButtonActive
				&& !RunControl.InsertButtonActive);
			CaptureControl.ViewController.Enable(MenuItem.PreviousTransaction, !RunControl.ReplaceImageButtonActive
				&& !RunControl.InsertButtonActive);
			CaptureControl.ViewController.Enable(MenuItem.PreviousTransaction, !RunControl.ReplaceImageButtonActive
				&& !RunControl.InsertButtonActive);
			CaptureControl.ViewController.Enable(MenuItem.NextTransaction, !RunControl.ReplaceImageButtonActive
				&& !RunControl.InsertButtonActive);
			// In insert or replace mode the group summary is disabled and the Transaction group
			// collapsed.
			bool enableGroupSummary = true;
			if (RunControl.ReplaceImageButtonActive || RunControl.InsertButtonActive)
			{
				enableGroupSummary = false;
				CaptureControl.ViewController.Expand(MenuGroup.Transaction, false);
			}
			if (CaptureControl.InvokeRequired)
			{
				CaptureControl.Invoke(new ThreadStart(() => CaptureControl.GroupSummaryControl.Enabled = enableGroupSummary));
			}
			else
			{
				CaptureControl.GroupSummaryControl.Enabled = enableGroupSummary;
			}
			}
		}


		void RunControl_GridUpdateEnabledButtons(object sender, EventArgs e)
		{
			// Same rescan lockdown as UpdateButtons, but here the enable state is derived from the
			// selected item rather than from arguments.
			if (CaptureControl.AdminRescanActive == true)
			{
				// In rescan only remove may be enabled, and only when an item is selected. All other
				// buttons stay disabled because the user should do nothing but view the rescan item.
				CaptureControl.ViewController.Enable(MenuItem.Remove, RunControl.SelectedItem != null);
				CaptureControl.ViewController.Enable(MenuItem.Override, false);
				CaptureControl.ViewController.Enable(MenuItem.VirtualItem, false);
				CaptureControl.ViewController.Enable(MenuItem.Insert, false);
				CaptureControl.ViewController.Enable(MenuItem.ReplaceImage, false);
				CaptureControl.ViewController.Enable(MenuItem.CutPasteButton, false);
				CaptureControl.ViewController.Enable(MenuItem.Cut, false);				
				CaptureControl.ViewController.Enable(MenuItem.Paste, false);				
				CaptureControl.ViewController.Enable(MenuItem.DupReview, false);
				return;
			}
			bool enableOverride = false;
			bool enableDupReview = false;
			CaptureItemBase item = RunControl.SelectedItem;
			if (item is PhysicalItem)
			{
				PhysicalItem pi = (PhysicalItem)item;
				if (pi.Analysis != null)
				{
					// Override is offered only for physical items whose analysis is Fail or
					// Suspect.
					if (pi.Analysis.Status == AnalysisStatus.Fail 
						|| pi.Analysis.Status == AnalysisStatus.Suspect)
						enableOverride = true;
					if (pi.Analysis.IsDuplicate)
					{
						// Dup review needs the duplicate flag and an item type whose valid tests
						// include the DuplicateCheck bit; a null type leaves it disabled.
						CaptureItemType cit = CaptureItemType.AvailableItemTypes[pi.ItemTypeName];
						if (cit != null && (cit.GetValidTests() & AnalysisTests.DuplicateCheck) != 0)
							enableDupReview = true;
					}
				}
			}
			CaptureControl.ViewController.Enable(MenuItem.DupReview, enableDupReview);
			CaptureControl.ViewController.Enable(MenuItem.Override, enableOverride);
			// Insert and cut/paste require the unfiltered view, so filtered grids can't reorder
			// items.
			CaptureControl.ViewController.Enable(MenuItem.Insert, item != null
 																				 && RunControl.Filter == ItemGridFilter.AllItems);
			CaptureControl.ViewController.Enable(MenuItem.CutPasteButton, item != null && RunControl.Items.Count > 1
				 && RunControl.Filter == ItemGridFilter.AllItems);
			CaptureControl.ViewController.Enable(MenuItem.Cut, RunControl.CutEnabled);
			CaptureControl.ViewController.Enable(MenuItem.Paste, RunControl.PasteEnabled);
			CaptureControl.ViewController.Enable(MenuItem.Remove, item != null);
			CaptureControl.ViewController.Enable(MenuItem.ReplaceImage, item is PhysicalItem);
		}

		private void groupSummaryControl_SelectedGroupChanged(object sender, CaptureItemEventArgs e)
		{
			// Ignored while the grid has no items collection.
			if (RunControl.Items != null)
				RunControl.SelectedItem = e.Item;
		}

		private void groupSummaryControl_GroupFilterChanged(object sender, EventArgs e)
		{
			// StartUpdating gates the menu check change, and StopUpdating is called only when it
			// returned true.
			if (CaptureControl.StartUpdating() == true)
			{
				if (CaptureControl.GroupSummaryControl.Filter == GroupGridFilter.ShowAll)
					CaptureControl.SetCheckGroupSummaryShowAll = true;
				else
					CaptureControl.SetCheckGroupSummaryShowUnbalanced = true;
				CaptureControl.StopUpdating();
			}
		}

		protected override void control_FilterChanged(object sender, EventArgs e)
		{
			// Filter changes may arrive off the UI thread, so UpdateFilter is marshalled to
			// CaptureControl's thread.
			if (CaptureControl.InvokeRequired)
			{
				CaptureControl.Invoke(new ThreadStart(() => UpdateFilter()));
			}
			else
				UpdateFilter();
		}

		private void UpdateFilter()
		{
			if (CaptureControl.StartUpdating() == true)
			{

				// Exactly one filter check is set; any filter other than EditedItems or
				// FailedItems checks All Items.
				if (RunControl.Filter == ItemGridFilter.EditedItems)
					CaptureControl.SetCheckEditedItems = true;
				else if (RunControl.Filter == ItemGridFilter.FailedItems)
					CaptureControl.SetCheckFailedItems = true;
				else
					CaptureControl.SetCheckAllItems = true;
				CaptureControl.StopUpdating();
			}

			// Transactions and the group summary need auto-parsing and the unfiltered view, e.g.
			// the EditedItems filter disables both even with auto-parsing on.
			bool enableTransGrid = Manager.AutoParseTransactions
				&& RunControl.Filter == ItemGridFilter.AllItems;
			CaptureControl.ViewController.Enable(MenuGroup.Transaction, enableTransGrid
				&& Manager.Run != null);
			if (CaptureControl.InvokeRequired)
			{
				CaptureControl.Invoke(new ThreadStart(() => CaptureControl.GroupSummaryControl.Enabled = enableTransGrid));
			}
			else
			{
				CaptureControl.GroupSummaryControl.Enabled = enableTransGrid;
			}
			// Virtual items also need no recently captured items, a loaded run and no admin
			// rescan.
			CaptureControl.ViewController.Enable(MenuItem.VirtualItem, !CaptureControl.ViewController.HasRecentlyCapturedItems
				&& Manager.Run != null
				&& RunControl.Filter == ItemGridFilter.AllItems && !CaptureControl.AdminRescanActive);
			}

		protected override void CaptureRunChanged(object sender, CaptureRunEventArgs e)
		{
			base.CaptureRunChanged(sender, e);
			// After base handling, Item_PropertyChanged is detached from each item now in the
			// grid; detaching one never attached does nothing.
			if (RunControl != null && RunControl.Items != null)
			{
				foreach (CaptureItemBase cid in RunControl.Items)
				{
					cid.PropertyChanged -= Item_PropertyChanged;
				}
			}
			CaptureControl.UpdateCaptureRun();
		}

		private void Manager_DeviceStateChanged(object sender, DeviceStateChangedEventArgs e)
		{
            if (CaptureControl.InvokeRequired)
            {
                // Device state is refreshed on CaptureControl's UI thread whatever thread the
                // manager raised the event on.
                CaptureControl.Invoke(new Action(CaptureControl.UpdateDeviceState));
            }
            else
            {
                CaptureControl.UpdateDeviceState();
            }
		}

		private void Manager_ItemCaptured(object sender, CaptureEventArgs e)
		{
            if (e.Item != null)
			{
				// Hooked before the panel refresh so later analysis changes on this item reach
				// Item_PropertyChanged.
				e.Item.PropertyChanged += Item_PropertyChanged;
			}

			// Failures in OnItemCaptured, including ones passed back through Invoke, are traced
			// and sent to Auditor instead of going back to the manager.
			try
			{
                if (CaptureControl.InvokeRequired)
                {
                    CaptureControl.Invoke(new System.Action(CaptureControl.OnItemCaptured));
                }
                else
                {
                    CaptureControl.OnItemCaptured();
                }
			}
            catch (Exception exc)
			{
                Trace.WriteLine(exc.ToString(), "Exception");
                Auditor.LogError(exc);
			}

		}

		private void OnVirtualItemCreated()
		{
			// Passes false to OnItemCaptured, then makes the group summary follow the grid's
			// selected item.
			CaptureControl.OnItemCaptured(false);
			CaptureControl.GroupSummaryControl.SetGroupSelectionByItem(this, new CaptureItemEventArgs(RunControl.SelectedItem));
		}

		private void manager_VirtualItemCreated(object sender, System.EventArgs e)
		{
            // Same marshalling and error logging as Manager_ItemCaptured.
            try
            {
                if (CaptureControl.InvokeRequired)
                {
                    CaptureControl.Invoke(new System.Action(OnVirtualItemCreated));
                }
                else
                {
                    OnVirtualItemCreated();
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.ToString(), "Exception");
                Auditor.LogError(exc);
            }
		}

		public void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
            DateTime s = DateTime.Now;
            Trace.WriteLine("Enter BranchFormListener.item_PropertyChanged");
			// Only Analysis and EventsResumed changes refresh the view. Invoke is called
			// unconditionally: on the UI thread it runs the delegate directly, elsewhere it blocks
			// until the UI thread has run it.
			if (e.PropertyName == "Analysis" || e.PropertyName == "EventsResumed")
			{
				CaptureControl.Invoke(new System.Action(CaptureControl.UpdateViewByRunStatus));
			}
            Trace.WriteLine("Exit BarnchFormListener.item_PropertyChanged (ms) :" + DateTime.Now.Subtract(s).TotalMilliseconds);
		}
	}
}
