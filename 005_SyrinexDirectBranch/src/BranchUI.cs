namespace Syrinex.Direct.Branch
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Configuration;
	using System.Diagnostics;
	using System.Text;
	using System.Threading;
	using System.Linq;
	using Syrinex.Direct.Branch.Properties;
	using Syrinex.Direct.Branch.Extract;
	using Syrinex.Direct.Utility;
	using Syrinex.Direct.Client;
	using Syrinex.Direct.Collections;
	using Syrinex.Direct.Gui.Controls;
	using Syrinex.Direct.Gui.Forms;
	using Syrinex.Direct.DepositGateway.Configuration;
	using Syrinex.Direct.Client.Device;
	using Syrinex.Direct.Configuration;
	using Syrinex.Direct.DepositGateway;

	using Syrinex.Direct.Gui;

	using Syrinex.Gui.Forms;
	using Syrinex.Capture;
	using CaptureGroupConstraint = Syrinex.Direct.CaptureGroupConstraint;

	/// <summary>
	/// A static class to provide a basic UI for a Branch/CaptureClient.
	/// It has a <see cref="CaptureFormDisplayProperties">capture form display properties,</see> which can be changed
	/// to alter the appearance and behavior of the capture forms displayed to the branch user.
	/// </summary>
	/// <remarks>This class is meant to show the basic framework and design of what a BranchUI is. This could be converted to
	/// an "instance" based class to use and integrate capture and review functionality into an existing system in a form based
	/// application.
	/// </remarks>
	public static class BranchUI
	{
		#region Fields

		#region CaptureItemCollectionForm

		public static CaptureFormDisplayProperties _displayProperties = null;

		/// <summary>
		/// Form used to display a transaction or run for capture.
		/// </summary>
		private static CaptureItemCollectionForm _form = null;

		/// <summary>
		/// Form used to display a single transaction or run for review.
		/// </summary>
		private static CaptureRunForm _runForm = null;

		/// <summary>
		/// Form used to display or run collection for review.
		/// </summary>
		private static CaptureRunCollectionForm _runCollectionForm = null;

		/// <summary>
		/// Form used to display or run collection for review and
		/// process.
		/// </summary>
		private static CaptureRunCollectionReviewForm _reviewForm = null;

		private static SelectProcessingDateForm _selectProcessingDateForm = null;

		private static VirtualItemForm _virtualItemForm = null;

		#endregion
		/// <summary>
		/// _idx is -1 until GetItemPlacement stores the selected item's position. It is shared by
		/// every caller.
		/// </summary>
		private static int _idx = -1;
		private static DuplicateItemFormControler dupFormController = null;
		/// <summary>
		/// This is true only while a reject repair form is open during capture.
		/// </summary>
		private static bool _rejectRepairActive = false;
		#endregion

		#region Properties

		private static int SelectedItemIndex
		{
			get { return _idx; }
			set { _idx = value; }
		}

		#region Forms
		///<summary>
		/// Gets the <see cref="CaptureItemCollectionForm"/> created at construction.
		/// </summary>
		private static CaptureItemCollectionForm ItemCollectionForm
		{
			get
			{
				if (_form == null)
				{
					_form = new CaptureItemCollectionForm();
					_form.ItemTypes = CaptureItemType.AvailableItemTypes;
					// Subscribing Closing here rather than in the getter body keeps a single
					// handler on the reused instance.
					InitForm(_form);
				}

				// This getter resets the shared form on every access, because earlier callers may
				// have left it read-only, filtered or holding items. InitForm runs only once, when
				// the form is created, so form_Closing is subscribed exactly once.
				_form.Tag = null;

				//default settings for form
				_form.Items = null;
				_form.ReadOnly = false;
				_form.ShowFilterDropDown = true;
				_form.ShowOverrideButton = true;
				_form.ShowRemoveButton = true;
				_form.ShowRescanButton = true;
				_form.ShowImageFormatToolbar = false;
				_form.ShowAmountQuickEditBox = false;
				_form.ShowVirtualItemButton = false;
				_form.ShowCutPasteButton = false;

				return _form;
			}
		}

		private static void InitForm(CaptureItemCollectionForm form)
		{
			form.ShowFilterDropDown = true;
			form.ShowOverrideButton = true;
			form.ShowRemoveButton = true;
			form.ShowRescanButton = true;
			form.ShowImageFormatToolbar = false;
			form.ShowAmountQuickEditBox = false;
			form.Closing += form_Closing;
			form.HideFormMenu = true;
			form.SetToolbarAsMainMenu = true;
		}

		private static VirtualItemForm VirtualForm
		{
			get
			{
				if (_virtualItemForm == null)
				{
					_virtualItemForm = new VirtualItemForm();
				}
				_virtualItemForm.DefaultPlacement = DisplayProperties.DefaultVirtualItemLocation;
				return _virtualItemForm;
			}
		}

		///<summary>
		/// Gets the <see cref="CaptureRunForm"/> created at construction.
		/// </summary>
		private static CaptureRunForm RunForm
		{
			get
			{
				if (_runForm == null)
				{
					_runForm = new CaptureRunForm();

					//default settings for form
					_runForm.ShowFilterDropDown = true;
					_runForm.ShowOverrideButton = true;
					_runForm.ShowRemoveButton = true;
					_runForm.ShowRescanButton = true;
					_runForm.ShowImageFormatToolbar = false;
					_runForm.ShowAmountQuickEditBox = false;
					_runForm.ShowCutPasteButton = false;
					_runForm.ItemTypes = CaptureItemType.AvailableItemTypes;

				}

				return _runForm;
			}
		}

		///<summary>
		/// Gets the <see cref="CaptureRunCollectionForm"/> created at construction.
		/// </summary>
		private static CaptureRunCollectionForm RunCollectionForm
		{
			get
			{
				if (_runCollectionForm == null)
				{
					_runCollectionForm = new CaptureRunCollectionForm();
					_runCollectionForm.RunCollectionControl.RunControl.ItemTypes = CaptureItemType.AvailableItemTypes;
				}

				return _runCollectionForm;
			}
		}

		private static CaptureRunCollectionReviewForm RunCollectionReviewForm
		{
			get
			{
				if (_reviewForm == null)
				{
					_reviewForm = new CaptureRunCollectionReviewForm();
					_reviewForm.ReviewControl.RunControl.ItemTypes = CaptureItemType.AvailableItemTypes;
				}
				return _reviewForm;
			}
		}

		private static SelectProcessingDateForm ProcessingDateForm
		{
			get
			{
				return _selectProcessingDateForm ?? (_selectProcessingDateForm = new SelectProcessingDateForm());
			}
		}

		#endregion

		///<summary>
		/// Gets or sets the <see cref="CaptureFormDisplayProperties"/> of the forms in this object. Change theses settings to affect the appearance and behavior
		/// of the generated forms.
		/// </summary>
		public static CaptureFormDisplayProperties DisplayProperties
		{
			// Default display properties are created the first time they are read. Assigning null
			// makes the next read create new defaults.
			get { return _displayProperties ?? (_displayProperties = new CaptureFormDisplayProperties()); }
			set { _displayProperties = value; }
		}

		#endregion

		#region Methods

		///<summary>
		/// Displays a <see cref="GroupConstraintSelectForm"/> and adds a new transaction of the selected constraint
		/// to the given capture manager.
		/// </summary>
		/// <param name="capMgr">The capture manager the transaction is added to.</param>
		/// <returns>The dialog result of the constraint selection form.</returns>
		public static DialogResult AddTransaction(CaptureManagerBase capMgr)
		{
			Auditor.LogMessage("Enter BranchUI.SelectCapture(...)", "Debug");

			using (var constForm = new GroupConstraintSelectForm())
			{
				constForm.GroupConstraints = CaptureGroupConstraint.AvailableConstraints;
				DialogResult result = ShowDialog(constForm);

				if (result == DialogResult.OK)
				{
					capMgr.AddTransaction(constForm.SelectedConstraint.Name);
				}

				Auditor.LogMessage("Exit BranchUI.SelectCapture(...)", "Debug");
				return result;
			}
		}

		///<summary>
		/// Displays a <see cref="VirtualItemForm"/> which a contains all the data needed for a branch user to
		/// add a create a virtual item and add it to a branch, which is the process of text entry only without physically scanning.
		/// </summary>
		/// <param name="mgr">The <see cref="BranchManager"/> this form should use to add a virtual item.</param>
		/// <returns>A <see cref="DialogResult"/> to determine if the <see cref="VirtualItemForm._okBtn"/> or <see cref="VirtualItemForm._cancelBtn"/> was pressed.</returns>
		public static DialogResult AddVirtualItem(BranchManager mgr)
		{
			return AddVirtualItem(mgr, null);
		}

		public static VirtualItemForm.ItemPlacement GetItemPlacement(CaptureRun run, CaptureItemBase selectedItem)
		{
			var result = VirtualItemForm.ItemPlacement.None;

			// TopOfFront is offered when the run is empty or when its first item is not virtual.
			// Append is offered whenever the run has items. For example, three scanned items give
			// TopOfFront | Append.
			if (run.Items.Count > 0 && run.Items[0].IsVirtual != Syrinex.Direct.DepositGateway.Configuration.Data.YesNoOption.Yes ||
				(run.Items.Count == 0))
			{
				//top of front
				result |= VirtualItemForm.ItemPlacement.TopOfFront;
			}

			// Insert needs at least two items and a selected item that is not first. Its
			// predecessor's sequence must also differ from the selected sequence minus one, which
			// means there is a gap. For example, sequences 10 and 12 with 12 selected allow an
			// insert, but 11 and 12 do not.
			if (selectedItem != null && run.Items.Count > 1)
			{
				//insert
				_idx = run.Items.IndexOf(selectedItem);
				if (_idx > 0 && (run.Items[_idx - 1].CaptureSequence) != (selectedItem.CaptureSequence - 1))
				{
					result |= VirtualItemForm.ItemPlacement.Insert;
				}
			}

			if (run.Items.Count != 0)
			{
				//append
				result |= VirtualItemForm.ItemPlacement.Append;
			}

			return result;
		}

		///<summary>
		/// Displays a <see cref="VirtualItemForm"/> which a contains all the data needed for a branch user to
		/// add a create a virtual item and add it to a branch, which is the process of text entry only without physically scanning. 
		/// </summary>
		/// <param name="mgr">The <see cref="BranchManager"/> this form should use to add a virtual item.</param>
		/// <param name="selectedItem">The currently selected item from a branch where this virtual item should be inserted. If null, the virtual item 
		/// will be inserted at the end of the branch.</param>
		/// <returns>A <see cref="DialogResult"/> to determine if the <see cref="VirtualItemForm._okBtn"/> or <see cref="VirtualItemForm._cancelBtn"/> was pressed.</returns>
		public static DialogResult AddVirtualItem(BranchManager mgr, CaptureItemBase selectedItem)
		{
			Auditor.LogMessage("Enter BranchUI.AddVirtualItem()", "Debug");

			if (!mgr.CheckUserPrivilege("Items_InsertVirtualItem"))
			{
				return DialogResult.Cancel;
			}

			// A virtual item cannot be added while the device is still scanning. Only the
			// manager-level capture is paused below, and it is resumed afterwards.
			if (mgr.Device.Capturing)
			{
				MessageBox.Show(_form, "Scanner is still running. Please wait for the scanner to stop capturing and retry.", "Cannot Insert Virtual Item", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return DialogResult.Cancel;
			}

			bool capturing = mgr.Capturing;
			if (capturing)
			{
				// Manager capture is stopped while the dialog is open. The earlier state is
				// remembered so the worker thread, or the cancel path, can restart it.
				mgr.EndCapture();
			}

			VirtualItemForm form = VirtualForm;
			form.Reset();

			form.CaptureManager = mgr;
			form.ImageTemplates = VirtualItem.AvailableTemplates;
			form.EnableRadioButtons(GetItemPlacement(mgr.Run, selectedItem));

			DialogResult result = ShowDialog(form);

			//update after form changed to virtual transaction/virtual run
			if (result == DialogResult.OK)
			{
				try
				{
					if (mgr.SelectedGroup == null)
					{
						// When no group is selected, a transaction is added first so the virtual
						// item has a group to go into.
						mgr.AddTransaction();
					}

					// The item is created on a separate thread so this method returns without
					// waiting. Errors raised there are shown by that thread and do not reach the
					// catch below.
					Thread thread = new Thread(o =>
						{
							var par = (ProcessVIParams)o;
							ProcessVirtualItemCreation(par);
						});

					thread.Start(new ProcessVIParams(mgr, capturing));
				}
				catch (Exception ex)
				{
					Auditor.LogError(ex);
					GenericMessageBox.Show(Resources.MessageCannotAddVirtualItemToCurrentRun,
												Resources.TitleError,
												MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				//not saving, need to resume branching here
				if (capturing && mgr.Run != null)
				{
					mgr.BeginCapture();
				}
			}
			Auditor.LogMessage("Exit BranchUI.AddVirtualItem()", "Debug");
			return result;
		}

		private class ProcessVIParams
		{
			public BranchManager Manager;
			public bool Capturing;
			public ProcessVIParams(BranchManager mgr, bool capturing)
			{
				Manager = mgr;
				Capturing = capturing;
			}
		}

		private static void ProcessVirtualItemCreation(ProcessVIParams par)
		{
			var mgr = par.Manager;
			try
			{
				if (mgr != null)
				{
					VirtualItemForm form = VirtualForm;
					// Placement is matched as one exact value. A combined or None value adds
					// nothing, yet capture is still restarted below.
					switch (form.Placement)
					{
						case VirtualItemForm.ItemPlacement.Append:
							mgr.AddVirtualItem(form.ItemTypeName, form.Amount, form.Dictionary);
							break;
						case VirtualItemForm.ItemPlacement.Insert:
							mgr.AddVirtualItem(form.ItemTypeName, form.Amount, form.Dictionary, SelectedItemIndex);
							break;
						case VirtualItemForm.ItemPlacement.TopOfFront:
							// TopOfFront on an empty run appends the item, because index 0 of an
							// empty run is used only through the append overload.
							if (mgr.Run.Items.Count == 0)
							{
								mgr.AddVirtualItem(form.ItemTypeName, form.Amount, form.Dictionary);
							}
							else
							{
								mgr.AddVirtualItem(form.ItemTypeName, form.Amount, form.Dictionary, 0);
							}
							break;
					}
				}

				//restart capture, if capturing
				if (par.Capturing)
				{
					mgr.BeginCapture();
				}
			}
			catch (ArgumentException ex)
			{
				GenericMessageBox.Show(Resources.MessageInvalidArguments, Resources.TitleWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Auditor.LogMessageVerbose(ex.ToString());
			}
			catch (Exception ex)
			{
				GenericMessageBox.Show(Resources.MessageCannotUpdateConfigWhileScanning, Resources.TitleWarning, MessageBoxButtons.OK,
									   MessageBoxIcon.Warning);
				Auditor.LogMessageVerbose(ex.ToString());
			}
		}

		///<summary>
		/// Displays a form to enter a run id, then cancel it.
		/// </summary>
		/// <param name="dataRep">The <see cref="BranchDataRepository"/> to use to get the run id list to display and cancel.</param>
		/// <returns>A <see cref="DialogResult"/> determining if the <see cref="RunIdSelectForm._okBtn"/> or <see cref="RunIdSelectForm._cancelBtn"/> was pressed.</returns>
		public static DialogResult CancelRun(BranchDataRepository dataRep)
		{
			Auditor.LogMessage("Enter BranchUI.CancelRun()", "Debug");
			var select = SelectAvailableForCancelRunId(dataRep);
			if (select != Guid.Empty)
			{
				var result = dataRep.UpdateRunCancel(select, true);

				switch (result)
				{
					case UpdateCancelResult.NotFound:
						GenericMessageBox.Show(Resources.MessageCancelResultNotFound, Resources.TitleCancelResult, MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						break;
					case UpdateCancelResult.Released:
						GenericMessageBox.Show(Resources.MessageCancelResultReleased, Resources.TitleCancelResult, MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						break;
					case UpdateCancelResult.Success:
						GenericMessageBox.Show(Resources.MessageCancelResultSuccess, Resources.TitleCancelResult, MessageBoxButtons.OK,
							MessageBoxIcon.Information);
						break;
				}
				// OK is returned for every cancel outcome, including NotFound and Released. Only
				// an empty selection returns Cancel.
				return DialogResult.OK;
			}

			Auditor.LogMessage("Exit BranchUI.CancelRun()", "Debug");
			return DialogResult.Cancel;
		}

		///<summary>
		/// Displays a form to select a <see cref="CaptureRun"/> id from a list of cache and server active runs.
		/// </summary>
		/// <remarks>
		/// The call <see cref="BranchDataRepository.GetAvailableRunIds"/> will return a list of cache and server active
		/// runs. Use this form if the user may be interested in a run from either location, or the location unknown at this time.
		/// </remarks>
		/// <param name="dataRep">The <see cref="BranchDataRepository"/> to use to get the run id list to display.</param>
		/// <returns>A Guid which represents the selected run id.</returns>
		public static Guid SelectRunId(BranchDataRepository dataRep)
		{
			Auditor.LogMessage("Enter BranchUI.SelectRunId()", "Debug");

			using (var form = new RunIdSelectForm(dataRep.GetAvailableRunIds()))
			{
				ShowDialog(form);

				Auditor.LogMessage("Exit BranchUI.SelectRunId()", "Debug");
				return form.SelectedId;
			}
		}

		/// <summary>
		/// Displays a form to select a <see cref="CaptureRun"/> id from a list of server runs available for cancel.
		/// </summary>
		/// <param name="dataRep">The <see cref="BranchDataRepository"/> to use to get the run id list to display.</param>
		/// <returns>A Guid which represents the selected run id.</returns>
		public static Guid SelectAvailableForCancelRunId(BranchDataRepository dataRep)
		{
			Auditor.LogMessage("Enter BranchUI.SelectAvailableForCancelRunId()", "Debug");

			using (var form = new RunIdSelectForm(dataRep.GetAvailableForCancelRunIds()))
			{
				ShowDialog(form);

				Auditor.LogMessage("Exit BranchUI.SelectAvailableForCancelRunId()", "Debug");
				return form.SelectedId;
			}
		}

		/// <summary>
		/// Displays an <see cref="ApiExtractPasswordForm"/> form to get a file name and password to export
		/// any pending runs to a protected file.
		/// </summary>
		/// <param name="mgr">The branch manager.</param>
		/// <returns></returns>
		public static DialogResult ExportPendingRuns(BranchManager mgr)
		{
			try
			{
				using (var form = new ApiExtractPasswordForm())
				{
					var res = ShowDialog(form);
					if (res == DialogResult.OK)
					{
						//do not upload
						mgr.DataRepository.OfflineRepository.EnableOfflineUpload(false);

						// create instruction
						var info = new CaptureRunZipInfo();
						info.FileName = form.FileName;
						info.Password = form.Password;

						try
						{
							//create file
							var total = mgr.DataRepository.ExportPendingRuns(info);

							//let user know its finished
							GenericMessageBox.Show(form, string.Format(Resources.MessageExportComplete, total, info.FileName), Resources.TitleExportComplete,
												MessageBoxButtons.OK, MessageBoxIcon.Information);
							return DialogResult.OK;
						}
						catch (Exception ex)
						{
							Auditor.LogError(ex);
							GenericMessageBox.Show(form, Resources.MessageGenericErrorContactSysAdmin,
													Resources.TitleExportError, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					return DialogResult.Cancel;
				}
			}
			finally
			{
				//set original value
				var offlineSubmit = mgr.Configs.BranchConfig.BranchProfile.BranchClientSettings.AllowOfflineRunSubmit;
				mgr.DataRepository.OfflineRepository.EnableOfflineUpload(offlineSubmit);
			}
		}

		///<summary>
		/// Displays an extraction form to select any completed local runs to extract
		/// to a b64 format and remove from local storage as part of the extraction.
		/// </summary>
		/// <param name="mgr"></param>
		/// <param name="owner">The window that owns the extract form</param>
		/// <remarks>Because this is a modal form, the <see cref="owner"/> parameter should always
		/// be passed this form to ensure bring to front functionality with Win32 if of the owner form.</remarks>
		public static void ShowRunExtractionForm(BranchManager mgr, IWin32Window owner)
		{
			using (var extractForm = new CaptureRunExtractionForm())
			{
				var controller = new CaptureRunExtractionController(extractForm, mgr.SupportDirectory,
																		mgr.DataRepository, false);
				controller.PopulateRuns();
				if (owner != null)
				{
					extractForm.ShowDialog(owner);
				}
				else
				{
					extractForm.ShowDialog();
				}
			}
		}

		///<summary>
		/// Displays a form in which to create a new <see cref="CaptureRun"/> and add a <see cref="CaptureGroup"/> of the
		/// given <see cref="CaptureGroupConstraint"/> for capture.
		/// </summary>
		/// <param name="capMgr">The <see cref="BranchManager"/> this form will use to capture data.</param>
		/// <param name="groupConstraintName">The group constraint name of the first transaction to add to the branch.</param>
		/// <returns>A <see cref="DialogResult"/> to determine if the <see cref="CaptureItemCollectionForm._okBtn"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.</returns>
		public static DialogResult Capture(BranchManager capMgr, string groupConstraintName)
		{
			DialogResult result;
			Auditor.LogMessage("Enter BranchUI.Capture(...)", "Debug");

			//prep new run and group for capture
			capMgr.Run = new CaptureRun();

			//add first transaction
			capMgr.AddTransaction(groupConstraintName);

			//using the new run, perform capture - when the dialog result
			//is cancelled, the branchManager.Run and Transaction references are cleared
			result = CaptureCore(capMgr, true, false);
			// On cancel, the new run and group are cleared so the manager holds nothing from the
			// dialog that was abandoned.
			if (result == DialogResult.Cancel)
			{
				capMgr.Run = null;
				capMgr.SelectedGroup = null;
			}

			Auditor.LogMessage("Exit BranchUI.Capture(...)", "Debug");
			return result;
		}
		#endregion

		#region Capture

		///<summary>
		/// Displays a form in which to create a new <see cref="CaptureRun"/> and add a <see cref="CaptureGroup"/> of the
		/// selected <see cref="CaptureGroupConstraint"/> for capture.
		/// </summary>
		/// <param name="capMgr">The <see cref="BranchManager"/> this form will use to capture data.</param>
		/// <returns>A <see cref="DialogResult"/> to determine if the <see cref="CaptureItemCollectionForm._okBtn"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.</returns>
		///<remarks>
		/// The Constraints displayed to select are built from the Branch Profile settings<seealso cref="Branch_Profiling"/> and these constraints are configured for 
		/// the appropriate branch settings<seealso cref="Branch_Settings"/> .
		///</remarks>
		public static DialogResult SelectCapture(BranchManager capMgr)
		{
			DialogResult result;
			Auditor.LogMessage("Enter BranchUI.SelectCapture(...)", "Debug");

			using (var constForm = new GroupConstraintSelectForm { GroupConstraints = CaptureGroupConstraint.AvailableConstraints })
			{
				//display form, return if abort
				result = ShowDialog(constForm);

				//start new capture if ok
				if (result == DialogResult.OK)
				{
					result = Capture(capMgr, constForm.SelectedConstraint.Name);
				}

				Auditor.LogMessage("Exit BranchUI.SelectCapture(...)", "Debug");
				return result;
			}
		}

		/// <summary>
		/// Display form for capturing a <see cref="CaptureGroup"/> and adding it to an existing <see cref="CaptureRun"/>.
		/// </summary>
		/// <remarks>The overload of this method is essentially equivalent, just allows the display of the entire run.</remarks>
		/// <param name="capMgr">The <see cref="BranchManager"/> this form will use to capture data</param>
		/// <returns>A <see cref="DialogResult"/> to determine if the <see cref="CaptureItemCollectionForm._okBtn"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.</returns>
		public static DialogResult CaptureAppend(BranchManager capMgr)
		{
			return CaptureAppend(capMgr, false);
		}

		///<summary>
		/// Display form for capturing a <see cref="CaptureGroup"/> and adding it to an existing <see cref="CaptureRun"/>.
		/// Refer to overload for more information.
		/// </summary>
		/// <param name="capMgr">The <see cref="BranchManager"/> this form will use to capture data.</param>
		/// <param name="showEntireRun"><see cref="true"/> to show the entire run being processed; <see cref="false"/> to just show the transaction being captured. </param>
		///<returns>A <see cref="DialogResult"/>to determine if the <see cref="CaptureItemCollectionForm._okBtn"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.</returns>
		public static DialogResult CaptureAppend(BranchManager capMgr, bool showEntireRun)
		{
			Auditor.LogMessage("Enter BranchUI.CaptureAppend(...)", "Debug");

			try
			{
				var result = CaptureCore(capMgr, true, showEntireRun);
				Auditor.LogMessage("Exit BranchUI.CaptureAppend(...)", "Debug");
				return result;
			}
			catch(Exception)
			{
				//verify the capture device was turned off
				if (capMgr != null && capMgr.Device != null && !capMgr.Device.IsScanningThreadDone)
				{
					capMgr.EndCapture();
					// After a failure, the scanning thread gets up to ten seconds to stop, checked
					// once a second, before the original exception is rethrown. Without this wait,
					// the caller could retry while the device is still busy.
					var timeout = DateTime.Now.AddSeconds(10);
					while (!capMgr.Device.IsScanningThreadDone && DateTime.Now <= timeout)
					{
						Thread.Sleep(1000); //wait before checking again
					}

				}
				throw;
			}

		}

		///<summary>
		/// Allows a branch and/or scanning operator to insert one CaptureGroup into a CaptureRun at a specified index.
		/// Refer to overload for more information.
		/// </summary>
		/// <param name="capMgr">The <see cref="BranchManager"/> this form will use to capture data.</param>
		/// <param name="groupIndex">The index of the group where this new CaptureGroup should be inserted.</param>
		///<returns>A <see cref="DialogResult"/>to determine if the <see cref="CaptureItemCollectionForm._okBtn"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.</returns>
		public static DialogResult CaptureInsert(BranchManager capMgr, int groupIndex)
		{
			return CaptureInsert(capMgr, groupIndex, false);
		}

		///<summary>
		/// Allows a branch and/or scanning operator to insert one CaptureGroup into a CaptureRun at a specified index.
		/// Display form for capturing a <see cref="CaptureGroup"/> and adding it to an existing <see cref="CaptureRun"/>.
		///</summary>
		/// <param name="capMgr">The <see cref="BranchManager"/> this form will use to capture data.</param>
		/// <param name="groupIndex">The index of the group where this new CaptureGroup should be inserted.</param>
		/// <param name="showEntireRun"><see cref="true"/> to show the entire run being processed; <see cref="false"/> to just show the transaction being captured.</param>
		///<returns>A <see cref="DialogResult"/> to determine if the <see cref="CaptureItemCollectionForm._okBtn"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.
		/// <para>
		/// To insert at the beginning of the run, use 0.
		/// To insert at the end of the run, use the number of GroupCollectionItems in the run -1.
		/// </para>
		///</returns>
		public static DialogResult CaptureInsert(BranchManager capMgr, int groupIndex, bool showEntireRun)
		{
			// The device's sequence and increment are saved so they can be restored after the
			// insert capture.
			var priorSeq = capMgr.Device.CurrentSequence;
			var priorInc = capMgr.Device.Configuration.SequenceConfiguration.Increment;

			//change the increment to 1 so that we get a neater seq that increments by 1, if desired.
			//This will allow insertion to look like the document is a true insert.
			capMgr.Device.Configuration.SequenceConfiguration.Increment = 1;

			//look at the end of the group before the index specified and get the next number
			//off of its last item
			var targetSeq = capMgr.Run.Groups[groupIndex].Items[capMgr.Run.Groups[groupIndex].Items.Count - 1].CaptureSequence;

			//set the CaptureSequence to this location for scanning
			capMgr.Device.CurrentSequence = targetSeq;

			try
			{
				//capture
				return CaptureCore(capMgr, false, showEntireRun);
			}
			finally
			{
				//rest values to what they were before capture
				capMgr.Device.Configuration.SequenceConfiguration.Increment = priorInc;
				capMgr.Device.CurrentSequence = priorSeq;
			}
		}

		/// <summary>
		/// Displays an <see cref="RunIdSelectForm"/> If a selection is made, it is validated and displayed with a <see cref="CaptureItemCollectionForm"/> 
		/// configured for capture. 
		/// </summary>
		/// <remarks>
		/// Refer to <see cref="CaptureUpdate(BranchManager,bool)"/> overload for more detailed information.
		/// </remarks>
		/// <param name="capMgr">The <see cref="BranchManager"/> this form will use to capture data.</param>
		///<returns>A <see cref="DialogResult"/>to determine if the <see cref="CaptureItemCollectionForm._okBtn"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.</returns>
		public static DialogResult CaptureUpdate(BranchManager capMgr)
		{
			return CaptureUpdate(capMgr, false);
		}

		/// <summary>
		/// Displays a <see cref="RunIdSelectForm"/> If a selection is made, it is validated and displayed with a <see cref="CaptureItemCollectionForm"/> 
		/// configured for capture. 
		/// <para>
		/// This method may fail if the run id state is changed after the call <see cref="RunIdSelectForm"/> was displayed. The run may have
		/// been submitted or locked by another branch in the course of the branch selection and this method's call to <see cref="BranchDataRepository.GetCaptureRun"/>.
		/// If vaildation or a request is made against an invalid run id, that operation will fail and cannot continue for the selected run.
		/// </para>
		/// </summary>
		/// <param name="capMgr">The <see cref="BranchManager"/> this form will use to capture data.</param>
		/// <param name="showEntireRun"><see cref="true"/> to show the entire run being processed; <see cref="false"/> to just show the transaction being captured.</param>
		///<returns>A <see cref="DialogResult"/>to determine if the <see cref="CaptureItemCollectionForm._okBtn"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.</returns>
		///<remarks>
		///The selection run made by <see cref="BranchDataRepository"/>GetAvailableRunIds is locked during the capture if found. A client or client side
		///service may fail to release the lock, which can cause the run to be locked forever, requiring a support call to release the lock.
		///</remarks>
		public static DialogResult CaptureUpdate(BranchManager capMgr, bool showEntireRun)
		{
			var id = SelectRunId(capMgr.DataRepository);
			CaptureRun run = null;

			// The user is asked again until a run that can be loaded is chosen or the dialog is
			// cancelled. Cancelling returns Guid.Empty and ends the loop.
			while (id != Guid.Empty)
			{
				run = capMgr.DataRepository.GetCaptureRun(id);
				if (run != null)
				{
					break;
				}

				GenericMessageBox.Show(Resources.MessageUnknownRun, Resources.TitleUnknownRun, MessageBoxButtons.OK, MessageBoxIcon.Information);
				id = SelectRunId(capMgr.DataRepository);
			}

			//if no run obj selected
			if (run == null)
			{
				capMgr.Run = null;

				//return optional cancel to ui layer or branch control
				return DialogResult.Cancel;
			}

			//lock the selected run (acquire an exclusive lock)
			capMgr.DataRepository.LockCaptureRun(run.Id);

			try
			{
				// The run is attached without registering it, unlike assigning to Run.
				capMgr.SetRunNoRegister(run);

				//continue as a typical append
				if (AddTransaction(capMgr) != DialogResult.OK)
				{
					capMgr.Run = null;
					return DialogResult.Cancel;
				}

				// use existing capture and append method
				// Note that dialog result is not cancel (cancelled), the branchManager.Run and Transaction references
				// are replaced inside the capture method during the process (CaptureCore(...)).
				var result = CaptureAppend(capMgr, showEntireRun);
				if(result == DialogResult.Cancel)
				{
					capMgr.Run = null;
				}
				else
				{
					//set the modified run back against the server
					capMgr.DataRepository.Submit(capMgr.Run);
				}

				return result;
			}
			finally
			{
				//unlock when wrapped up
				capMgr.DataRepository.UnlockCaptureRun(run.Id);
			}
		}
		#endregion

		#region ShowRun
		///<summary>
		/// Displays a form which contains the data for a specific <see cref="CaptureRun"/>.
		/// </summary>
		/// <include file='CommentInclude.xml' path='CommentInclude/Class[@name="BranchUI"]/*' />
		/// <param name="mgr">The <see cref="BranchManager"/> this form will use to view data.</param>
		/// <param name="run">The <see cref="CaptureRun"/> containing data to be viewed.</param>
		/// <param name="readOnly"><see cref="true"/> to display the form with no editing ability; <see cref="false"/> to display the form with all functionality.</param>
		/// <returns>A <see cref="DialogResult"/> to determine if the <see cref="CaptureRunForm._okBtn"/> or <see cref="CaptureRunForm._cancelBtn"/> was pressed.</returns>
		///<remarks>
		/// The <see cref="DialogResult"/> being called to show this form should always be a result of the <see cref="CaptureRunCollectionForm"/> or 
		/// a <see cref="CaptureRunForm"/> successful record select via the load button(s).
		///</remarks>
		public static DialogResult ShowRun(BranchManager mgr, CaptureRun run, bool readOnly)
		{
			Auditor.LogMessage("Enter BranchUI.ShowRun(.....)", "Debug");

			//get data
			CaptureRunForm form = RunForm;

			//configure for display
			form.ReadOnly = readOnly;
			form.GuiConfiguration = mgr.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig;
			form.Configuration = mgr.Configs.CaptureRunControlConfiguration;
		    form.ItemsControl.DeviceConfiguration = mgr.DeviceConfiguration;
			form.Run = run;

			//apply display properties
			form.SetDisplayProperties(DisplayProperties);

			//settings for non-capturing
			form.ShowImageFormatToolbar = false;
			form.ShowAmountQuickEditBox = false;
			form.HideFormMenu = true;

			using (new RunFormListener(form, mgr))
			{
				//show it
				DialogResult result = ShowDialogWithCutPaste(mgr, form);

				Auditor.LogMessage("Exit BranchUI.ShowRun(.....)", "Debug");
				return result;
			}
		
		}

		private static void form_DupReviewRequested(object sender, EventArgs e)
		{
			//find the referenced item(s)
			var control = sender as CaptureItemCollectionGridControl;
			if (control != null)
			{
				var item = control.SelectedItem;

				if (item != null)
				{
					// A new review form is created for each request. A selected item that is not a
					// PhysicalItem is passed as null.
					dupFormController.View = new DuplicateItemReviewForm();
					dupFormController.ShowForm(item as PhysicalItem, control.PointToScreen(control.Location).Y - 20, control.ParentForm.Size, control.ParentForm.DesktopLocation);
				}				
				else
				{
					GenericMessageBox.Show(Resources.MessageCannotLocateItemData, Resources.TitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				GenericMessageBox.Show(Resources.MessageCannotLocateItemData, Resources.TitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);	
			}
		}

		///<summary>
		/// Displays a <see cref="CaptureRunCollectionForm"/> which a contains the data for a specific range of <see cref="CaptureRun"/> objects.
		/// </summary>
		/// <param name="mgr">The <see cref="BranchManager"/> this form will use to view data.</param>
		/// <param name="runs">A <see cref="CaptureRunCollection"/> containing runs to be viewed.</param>
		/// <returns>A <see cref="DialogResult"/>to determine if the <see cref="CaptureRunCollectionForm._okBtn"/> or <see cref="CaptureRunCollectionForm._cancelBtn"/> was pressed.</returns>
		///<remarks>
		/// The <see cref="DialogResult"/> being called to show this form should always be a result of a successful record select via
		/// the load button(s).
		///</remarks>
		public static DialogResult ShowRuns(BranchManager mgr, CaptureRunCollection runs)
		{
			Auditor.LogMessage("Enter BranchUI.ShowRuns(...)", "Debug");
			CaptureRunCollectionForm form = RunCollectionForm;

			//configure for display
			form.GuiConfiguration = mgr.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig;
			form.Configuration = mgr.Configs.CaptureRunControlConfiguration;

			//apply display properties
			form.SetDisplayProperties(DisplayProperties);

			form.RunCollectionControl.RunControl.ShowBackImage = false;
			form.RunCollectionControl.RunControl.ToolbarLabelsVisible = false;
			form.RunCollectionControl.RunControl.ShowOverrideButton = false;
			form.RunCollectionControl.RunControl.ShowVirtualItemButton = false;
			form.RunCollectionControl.RunControl.ShowInsertButton = false;
			form.RunCollectionControl.RunControl.ShowReplaceImageButton = false;
			form.RunCollectionControl.RunControl.ShowCutPasteButton = false;
			form.RunCollectionControl.RunControl.ShowRemoveButton = false;

			form.Runs = runs;

			//get result
			DialogResult result = ShowDialogWithCutPaste(mgr, form);

			Auditor.LogMessage("Exit BranchUI.ShowRuns(...)", "Debug");
			return result;

		}

		///<summary>
		/// Displays a <see cref="CaptureRunCollectionForm"/> which a contains the data for all available run objects.
		/// <seealso cref="BranchDataRepository"/> for more information.
		/// </summary>
		/// <param name="mgr">The <see cref="BranchManager"/> this form will use to view data.</param>
		/// <returns>A <see cref="DialogResult"/>to determine if the <see cref="CaptureRunCollectionForm._okBtn"/> or <see cref="CaptureRunCollectionForm._cancelBtn"/> was pressed.</returns>
		public static DialogResult ShowAvailableRuns(BranchManager mgr)
		{
			return ShowRuns(mgr, mgr.DataRepository.GetAvailableRuns());
		}

		///<summary>
		/// Displays a <see cref="CaptureRunCollectionForm"/> which a contains the data for all available run objects with the given <see cref="ProcessingStage"/>.
		/// <seealso cref="BranchDataRepository"/> for more information.
		/// </summary>
		/// <param name="mgr">The <see cref="BranchManager"/> this form will use to view data.</param>
		/// <param name="stage">The <see cref="ProcessingStage"/> for which the runs being viewed are.</param>
		/// <returns>A <see cref="DialogResult"/>to determine if the <see cref="CaptureRunCollectionForm._okBtn"/> or <see cref="CaptureRunCollectionForm._cancelBtn"/> was pressed.</returns>
		public static DialogResult ShowAvailableRuns(BranchManager mgr, ProcessingStage stage)
		{
			return ShowRuns(mgr, mgr.DataRepository.GetRunsByStage(stage));
		}

		///<summary>
		/// Displays a <see cref="CaptureRunCollectionForm"/> which a contains all available with a status of rejected.
		/// </summary>
		/// <param name="mgr">The <see cref="BranchManager"/> this form will use to view data.</param>
		/// <returns>A <see cref="DialogResult"/>to determine if the <see cref="CaptureRunCollectionForm._okBtn"/> or <see cref="CaptureRunCollectionForm._cancelBtn"/> was pressed.</returns>
		///<remarks>
		/// The <see cref="DialogResult"/> being called to show this form should always be a result of a successful record select via
		/// the load button(s).
		///</remarks>
		public static DialogResult ShowRejectedRuns(BranchManager mgr)
		{
			Auditor.LogMessage("Enter BranchUI.ShowRejectedRuns()", "Debug");

			//just the rejected runs from cache
			var runs = mgr.DataRepository.Cache.RetrieveCachedRuns(ProcessingStage.Rejected);
			CaptureRunCollectionForm form = RunCollectionForm;
			form.Runs = runs;
			form.SetDisplayProperties(DisplayProperties);

			DialogResult result = ShowDialogWithCutPaste(mgr, form);

			Auditor.LogMessage("Exit BranchUI.ShowRejectedRuns()", "Debug");
			return result;
		}

		///<summary>
		/// Displays a <see cref="RunIdSelectForm"/> for the user to select a <see cref="CaptureRun"/> with its Id.
		/// </summary>
		/// <include file='CommentInclude.xml' path='CommentInclude/Class[@name="BranchUI"]/*' />
		/// <param name="mgr">The <see cref="BranchManager"/> this form will use to view data.</param>
		/// <param name="readOnly"><see cref="true"/> to display the form with no editing ability; <see cref="false"/> to display the form with all functionality.</param>
		/// <returns>A <see cref="DialogResult"/> to determine if the <see cref="RunIdSelectForm._okBtn"/> or <see cref="RunIdSelectForm._cancelBtn"/> was pressed.</returns>
		/// <remarks>
		/// See <see cref="ShowRun(BranchManager,Guid,bool)"/> and <see cref="ShowRun(BranchManager,CaptureRun,bool)"/> for more information.
		/// </remarks>
		public static DialogResult ShowSelectRun(BranchManager mgr, bool readOnly)
		{
			Auditor.LogMessage("Enter BranchUI.ShowSelectRun(...)", "Debug");

			//get id
			Guid id = SelectRunId(mgr.DataRepository);
			if (id == Guid.Empty)
			{
				return DialogResult.Cancel;
			}

			//show it
			DialogResult result = ShowRun(mgr, id, readOnly);
			Auditor.LogMessage("Exit BranchUI.ShowSelectRun(...)", "Debug");
			return result;
		}

		///<summary>
		/// Displays a form which contains the data for a specific <see cref="CaptureRun"/> id, where the possibilities of the selected id being in the cache
		/// or a server are possible.
		/// </summary>
		/// <include file='CommentInclude.xml' path='CommentInclude/Class[@name="BranchUI"]/*' />
		/// <param name="mgr">The <see cref="BranchManager"/> this form will use to view data.</param>
		/// <param name="runId">The <see cref="Guid"/> containing the id of the run to view.</param>
		/// <param name="readOnly"><see cref="true"/> to display the form with no editing ability; <see cref="false"/> to display the form with all functionality.</param>
		/// <returns>A <see cref="DialogResult"/> to determine if the <see cref="CaptureRunForm._okBtn"/> or <see cref="CaptureRunForm._cancelBtn"/> was pressed.</returns>
		///<remarks>
		/// See <see cref="ShowRun(BranchManager,Guid,bool)"/> and <see cref="ShowRun(BranchManager,CaptureRun,bool)"/> for more information.
		///</remarks>
		public static DialogResult ShowRun(BranchManager mgr, Guid runId, bool readOnly)
		{
			Auditor.LogMessage("Enter BranchUI.ShowRun(...)", "Debug");

			//get data
			CaptureRun run = mgr.DataRepository.GetCaptureRun(runId);
			// A run that cannot be found raises ArgumentException rather than showing an empty
			// form.
			if (run == null)
			{
				throw new ArgumentException("Invalid Run ID.", "runId");
			}
			//show it
			DialogResult result = ShowRun(mgr, run, readOnly);

			Auditor.LogMessage("Exit BranchUI.ShowRun(...)", "Debug");
			return result;
		}
		#endregion
		#region ShowGroup
		///<summary>
		/// Displays a form which contains the data for a specific <see cref="CaptureRun"/> group id, where the group is located on the client or a server.
		/// </summary>
		/// <param name="mgr">The <see cref="BranchManager"/> this form will use to view data.</param>
		/// <param name="groupId">The <see cref="Guid"/> containing the id of the group to view.</param>
		/// <param name="readOnly"><see cref="true"/> to display the form with no editing ability; <see cref="false"/> to display the form with all functionality.</param>
		/// <returns>A <see cref="DialogResult"/> to determine if the <see cref="CaptureItemCollectionForm._okBtn"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.</returns>
		///<remarks>
		/// The searches of runs do not retrieve each group, only list items. So, this method uses the group id to retrieve its parent run id and pull the
		/// client in running it, then filter the group pulled from the parent.
		///</remarks>
		public static DialogResult ShowTransaction(BranchManager mgr, Guid groupId, bool readOnly)
		{
			Auditor.LogMessage("Enter BranchUI.ShowTransaction(...)", "Debug");

			//get run id
			var runId = mgr.DataRepository.GetGroupRunId(groupId);

			//get run
			var run = mgr.DataRepository.GetCaptureRun(runId);
			//get group from run
			var grp = run.Groups[groupId];
			if (grp == null)
			{
				throw new ArgumentException("Group ID not found", "groupId");
			}

			Auditor.LogMessage("Exit BranchUI.ShowTransaction(...)", "Debug");

			//show it
			return ShowTransaction(mgr, grp, readOnly);
		}

		///<summary>
		/// Displays a form which contains the data for a specific <see cref="CaptureGroup"/>.
		/// </summary>
		/// <param name="mgr">The <see cref="BranchManager"/> this form will use to view data.</param>
		/// <param name="grp">The <see cref="CaptureGroup"/> containing the data to be viewed.</param>
		/// <param name="readOnly"><see cref="true"/> to display the form with no editing ability; <see cref="false"/> to display the form with all functionality.</param>
		/// <returns>A <see cref="DialogResult"/> to determine if the <see cref="CaptureItemCollectionForm._okBtn"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.</returns>
		///<remarks>
		/// The <see cref="DialogResult"/> being called to show this form should always be a result of the <see cref="CaptureRunCollectionForm"/> or 
		/// a <see cref="CaptureRunForm"/> successful record select via the load button(s).
		///</remarks>
		public static DialogResult ShowTransaction(BranchManager mgr, CaptureGroup grp, bool readOnly)
		{
			Auditor.LogMessage("Enter BranchUI.ShowTransaction(...)", "Debug");

			CaptureItemCollectionForm formGroup = ItemCollectionForm;

			formGroup.ReadOnly = readOnly;

			//configure for display
			formGroup.GuiConfiguration = mgr.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig;
			formGroup.Configuration = mgr.Configs.CaptureRunControlConfiguration;
			formGroup.ItemsControl.DeviceConfiguration = mgr.DeviceConfiguration;

			formGroup.Items = grp.Items;
			// Tag lets form_Closing validate the group's items with this manager when OK is
			// pressed.
			formGroup.Tag = mgr; //for validation in closing
			
			//turn on dup btn in filter dropdown
			formGroup.ItemsControl.ShowDupReviewButton = true;

			//turn off reject repair functions
			formGroup.ItemsControl.ShowRejectRepair = false;

			//set display
			formGroup.SetDisplayProperties(DisplayProperties);

			//settings for non-capturing
			formGroup.ShowImageFormatToolbar = false;
			formGroup.ShowAmountQuickEditBox = false;

			using (new RunFormListener(formGroup, mgr))
			{
				//show it
				DialogResult result = ShowDialogWithCutPaste(mgr, formGroup);

				Auditor.LogMessage("Exit BranchUI.ShowTransaction(...)", "Debug");
				return result;
			}
		}

		///<summary>
		/// Displays an <see cref="InputBox"/> to prompt for a <see cref="CaptureGroup"/> id to be selected for viewing with a <see cref="CaptureItemCollectionForm"/>.
		/// </summary>
		/// <param name="mgr">The <see cref="BranchManager"/> this form will use to view data.</param>
		/// <param name="readOnly"><see cref="true"/> to display the form with no editing ability; <see cref="false"/> to display the form with all functionality.</param>
		/// <returns>A <see cref="DialogResult"/>to determine if the <see cref="InputBox"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.</returns>
		public static DialogResult ShowSelectTransaction(BranchManager mgr, bool readOnly)
		{
			Auditor.LogMessage("Enter BranchUI.ShowTransaction(...)", "Debug");

			string id = InputBox.Show(Resources.TitleTransactionId, Resources.LabelTransactionId);

			DialogResult result;

			// InputBox returns null on cancel. Text that cannot be parsed as a Guid returns Abort
			// after a warning.
			if (id == null)
			{
				result = DialogResult.Cancel;
			}
			else
			{
				try
				{
					Guid guidId = new Guid(id);

					//show it
					result = ShowTransaction(mgr, guidId, readOnly);
				}
				catch(FormatException ex)
				{
					Auditor.LogError(ex);
					GenericMessageBox.Show(Resources.MessageInvalidIdFormat, Resources.MessageInvalidIdFormat, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					result = DialogResult.Abort;
				}
				catch(Exception ex)
				{
					Auditor.LogError(ex);
					GenericMessageBox.Show(Resources.MessageCannotRetrieveTransaction, Resources.TitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					result = DialogResult.Abort;
				}
			}

			Auditor.LogMessage("Exit BranchUI.ShowTransaction(...)", "Debug");
			return result;
		}
		#endregion

		#region ShowItem
		///<summary>
		/// Displays a form which contains the data for a specific <see cref="CaptureItemBase"/> with a given id.
		/// </summary>
		/// <param name="dataRep">The <see cref="BranchDataRepository"/> this form will use get the data to view.</param>
		/// <param name="itemId">The <see cref="Guid"/> containing the id of the item to view.</param>
		/// <param name="readOnly"><see cref="true"/> to display the form with no editing ability; <see cref="false"/> to display the form with all functionality.</param>
		/// <param name="guiCfg">The <see cref="GuiConfiguration"/> to set for the form being displayed.</param>
		/// <param name="crcCfg">The <see cref="CaptureRunControlConfiguration"/> to set for the form being displayed.</param>
		/// <returns>A <see cref="DialogResult"/>to determine if the <see cref="CaptureItemCollectionForm._okBtn"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.</returns>
		///<remarks>
		/// The searches of runs do not retrieve each item, only the item list. So, this method uses the item id to retrieve its parent run id and pull the
		/// client in running it, then filter the run for the item.
		///</remarks>
		public static DialogResult ShowItem(BranchDataRepository dataRep,
											Guid itemId, bool readOnly,
											GuiConfiguration guiCfg, CaptureRunControlConfiguration crcCfg)
		{
			Auditor.LogMessage("Enter BranchUI.ShowItem(...)", "Debug");

			//get run id
			var runId = dataRep.GetItemRunId(itemId);

			//get run
			var run = dataRep.GetCaptureRun(runId);

			var item = run.Items[itemId];
			if (item == null)
			{
				throw new ArgumentException("Item ID not found", "itemId");
			}

			CaptureItemCollectionForm formItem = ItemCollectionForm;

			formItem.ReadOnly = readOnly;

			//configure for display
			formItem.GuiConfiguration = guiCfg;
			formItem.Configuration = crcCfg;

			//setup for specific item
			formItem.Items = new CaptureItemCollection();
			formItem.Items.Add(item);
			formItem.SetDisplayProperties(DisplayProperties);
			DialogResult retVal = ShowDialog(formItem);

			Auditor.LogMessage("Exit BranchUI.ShowItem(...)", "Debug");
			return retVal;
		}

		///<summary>
		/// Displays an <see cref="InputBox"/> to prompt for a <see cref="CaptureItemBase"/> id to be selected for viewing with a <see cref="CaptureItemCollectionForm"/>.
		/// </summary>
		/// <param name="dataRep">The <see cref="BranchDataRepository"/> this form will use get the data to view.</param>
		/// <param name="readOnly"><see cref="true"/> to display the form with no editing ability; <see cref="false"/> to display the form with all functionality.</param>
		/// <param name="guiCfg">The <see cref="GuiConfiguration"/> to set for the form being displayed.</param>
		/// <param name="crcCfg">The <see cref="CaptureRunControlConfiguration"/> to set for the form being displayed.</param>
		/// <returns>A <see cref="DialogResult"/>to determine if the <see cref="InputBox"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.</returns>
		public static DialogResult ShowSelectItem(BranchDataRepository dataRep,
												  bool readOnly, GuiConfiguration guiCfg,
												  CaptureRunControlConfiguration crcCfg)
		{
			Auditor.LogMessage("Enter BranchUI.ShowSelectItem(...)", "Debug");

			string id = InputBox.Show(Resources.TitleItemId, Resources.LabelItemId);

			DialogResult result;

			if (id == null)
			{
				result = DialogResult.Cancel;
			}
			else
			{
				try
				{
					// new Guid throws FormatException on malformed text, and that exception is
					// handled by the first catch.
					Guid guidId = new Guid(id);

					//show it
					result = ShowItem(dataRep, guidId, readOnly, guiCfg, crcCfg);
				}
				catch(FormatException ex)
				{
					Trace.WriteLine(ex.ToString());
					GenericMessageBox.Show(Resources.MessageInvalidIdFormat, Resources.MessageInvalidIdFormat, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					result = DialogResult.Abort;
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.ToString());
					GenericMessageBox.Show(Resources.MessageCannotRetrieveItem, Resources.TitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					result = DialogResult.Abort;
				}
			}

			Auditor.LogMessage("Exit BranchUI.ShowSelectItem(...)", "Debug");
			return result;
		}


		#endregion


		#region ShowReview

		///<summary>
		/// Displays a form which has the capability to review and process available runs.
		/// </summary>
		/// <param name="bm">The <see cref="BranchManager"/> this form use to get available runs, check accounts, submit runs
		/// and other related functionality</param>
		/// <returns>A <see cref="DialogResult"/>to determine if the <see cref="CaptureRunCollectionReviewForm.ReviewControl._okBtn"/> or <see cref="CaptureRunCollectionReviewForm.RunCollectionControl._cancelBtn"/> was pressed.</returns>
		///<remarks><seealso cref="Branch_Functionality"/> for a description on the functionality of this form.
		///</remarks>
		public static DialogResult ShowReviewRuns(BranchManager bm)
		{
			return ShowReviewRuns(bm, null, null);
		}

		///<summary>
		/// Displays a form which has the capability to review and process available runs.
		/// </summary>
		/// <param name="bm">The <see cref="BranchManager"/> this form use to get available runs, check accounts, submit runs
		/// and other related functionality</param>
		///<param name="windowTitle">An optional window title for the form created.</param>
		///<param name="windowIcon">An optional Icon for the form created.</param>
		/// <returns>A <see cref="DialogResult"/>to determine if the <see cref="CaptureRunCollectionReviewForm.ReviewControl._okBtn"/> or <see cref="CaptureRunCollectionReviewForm.RunCollectionControl._cancelBtn"/> was pressed.</returns>
		///<remarks><seealso cref="Branch_Functionality"/> for a description on the functionality of this form.
		///</remarks>
		public static DialogResult ShowReviewRuns(BranchManager bm, string windowTitle, Icon windowIcon)
		{
			// The controller is disposed when the review form closes. The review form itself is
			// shared and kept for later calls.
			using (var controller = new ReviewRunsFormController(bm, RunCollectionReviewForm, windowTitle, windowIcon))
			{
				return controller.Show();
			}
		}

		///<summary>
		/// Displays a form to select the processing date used for new runs.
		///</summary>
		///<param name="bm">The <see cref="BranchManager"/> this form will use.</param>
		///<returns>
		/// The dialog result of the processing date form.
		///</returns>
		public static DialogResult ShowSelectProcessingDate(BranchManager bm)
		{
			ProcessingDateForm.GuiConfig = bm.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig;
			// The form is reused across calls, so it is loaded with the current date each time it
			// is shown.
			ProcessingDateForm.CurrentProcessingDate = CaptureRun.CurrentProcessingDate;
			ProcessingDateForm.SetDisplayProperties(DisplayProperties);
			DialogResult retVal = ShowDialog(ProcessingDateForm);

			if (retVal == DialogResult.OK)
			{
				// The processing date is changed only on OK. It is static, so it applies to every
				// new CaptureRun.
				CaptureRun.CurrentProcessingDate = ProcessingDateForm.SelectedProcessingDate;
			}

			return retVal;
		}
		#endregion
		#region Other Methods

		private static void ApplyDisplayProperties(CaptureFormDisplayProperties properties, CaptureItemCollectionForm form)
		{
			// apply some as static as appropriate
			form.RightJustifyAmount = properties.RightJustifyAmount;

			//apply all ... these may have been changed
			form.Size = new Size(properties.Width, properties.Height);
			if (properties.CaptureFormButtonLocation == ButtonPosition.Left)
			{
				form.AlignFormButtonsLeft();
			}
			else
				if (properties.CaptureFormButtonLocation == ButtonPosition.Middle)
				{
					form.AlignFormButtonsCenter();
				}
				else
				{
					form.AlignFormButtonsRight();
				}
		}

		/// <summary>
		/// Captures the current opened form.
		/// </summary>
		public static Form CurrentForm
		{
			get;
			private set;
		}

		/// <summary>
		/// Displays a form modally using the common <see cref="FormLauncher"/> instance.
		/// </summary>
		/// <param name="form">The form to display.</param>
		/// <returns>The dialog result of the form.</returns>
		internal static DialogResult ShowDialog(Form form)
		{
			// Size and button alignment apply only to capture item forms. Position and formatting
			// apply to every form.
			var iFrm = form as CaptureItemCollectionForm;
			if (iFrm != null)
			{
				ApplyDisplayProperties(DisplayProperties, iFrm);
			}
			
			//force start position if overriden
			if (DisplayProperties.XPosition != int.MinValue && DisplayProperties.YPosition != int.MinValue)
			{
				form.StartPosition = FormStartPosition.Manual;
				form.Location = new Point(DisplayProperties.XPosition, DisplayProperties.YPosition);
			}

			// The amount formatting flags are static on CaptureItemBase, so every dialog shown
			// sets them again from the current display properties.
			CaptureItemBase.AmountFormatting.UseCurrencyFormatting = DisplayProperties.UseCurrencyFormatting;
			CaptureItemBase.AmountFormatting.AssumeDecimal = DisplayProperties.AssumeDecimalOnAmountEdit;

			FormLauncher.Enabled = DisplayProperties.UseNumPadPlusMinusAsTab;

			try
			{
				// The KeyDown handler is attached only while a dialog is open, and it is removed
				// in the finally block. CurrentForm is non-null only during that time.
				FormLauncher.KeyDown += FormLauncher_KeyDown;
				CurrentForm = form;
				// A configured parent window becomes the dialog's owner, so the dialog stays in
				// front of that window.
				if (DisplayProperties != null && DisplayProperties.HasParentWindow())
				{
					return FormLauncher.ShowDialog(form, DisplayProperties.GetHandle());
				}
				return FormLauncher.ShowDialog(form);
			}
			finally
			{
				CurrentForm = null;
				FormLauncher.KeyDown -= FormLauncher_KeyDown;
			}
		}

		private static void FormLauncher_KeyDown(object sender, CancelEventArgs e)
		{
			if (FormLauncher.Enabled)
			{
				// While a capture item form is in edit mode, the keypress is cancelled. This keeps
				// numpad plus and minus from acting as Tab when they are used to edit.
				e.Cancel = sender is CaptureItemCollectionForm && ((CaptureItemCollectionForm) sender).IsInEditMode();
			}
		}

		private class ApiExtractPasswordForm : CreateProtectedFileForm
		{
			public ApiExtractPasswordForm()
			{
				OkClick += ApiExtractPasswordForm_OkClick;
			}

			private void ApiExtractPasswordForm_OkClick(object sender, CancelEventArgs e)
			{
				var res = GenericMessageBox.Show(this, string.Format(Resources.MessageConfirmExport, FileName), Resources.TitleConfirmExport,
												 MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

				// The OK click is cancelled unless the user confirms the export to the chosen file
				// name.
				e.Cancel = res != DialogResult.OK;
			}
		}

		///<summary>
		/// Displays an dialog modally to prompt and attempt to re-initialize a scanner.
		/// </summary>
		/// <remarks>
		/// This method blocks the 'main' ui while a dialog is used within a different thread
		/// to re-initialize the Scanner in the background.
		/// </remarks>
		/// <param name="capMgr"></param>
		/// <param name="form"></param>
		/// <param name="scanner"></param>
		private static void ShowReinitDialog(BranchManager capMgr, CaptureItemCollectionForm form, Scanner scanner)
		{
			//modal popup - block ui
			//while trying to disconnect in background thread
			using (var popup = new GenericModalForm(form.GuiConfiguration)
			{
				Title = scanner.Name,
				MessageText = Resources.MessageRepairDeviceConnection,
				Height = 150
			})
			{
				// Cancel only closes the popup. Accept starts the repair, and its buttons stay
				// disabled until the background attempt reports back.
				popup.CancelClicked += (s, e) => popup.Close();
				popup.AcceptClicked += (s, e) =>
				{
					// switch to processing
					popup.MessageText = Resources.MessageDisconnecting;
					popup.AcceptButtonEnabled = false;
					popup.AnimationVisible = true;
					popup.CancelButtonEnabled = false;

					//init try to do enum disconnect from device (ignoring error since we are validating connection)
					ThreadPool.QueueUserWorkItem(o =>
						{
							try
							{
								capMgr.Device.EnumerateDevice(scanner);
							}
							catch
							{
							}

							// The processing state is kept while the device is reinitialised
							// below.
							popup.InvokeIfRequired(new Action(() =>
									{
										popup.AnimationVisible = true;
										popup.CancelButtonEnabled = false;
										popup.AcceptButtonEnabled = false;
										popup.MessageText = Resources.MessageDisconnecting;
									}));

							//wait
							Thread.Sleep(1500);

							//if connected, this will break any connection thru but 
							//or take a long time to fail
							//if disconnected, it will reconnect
							popup.InvokeIfRequired(new Action(() => popup.MessageText = Resources.MessageReconnecting));

							// A successful reinitialise closes the capture form itself, not just
							// the popup. The popup then closes with its owner.
							if (capMgr.Device.InitializeDevice(scanner))
							{
								popup.InvokeIfRequired(new Action(() =>
									{
										form.Close();
									}));
							}
							else
							{
								popup.InvokeIfRequired(new Action(() =>
									{
										popup.AnimationVisible = false;
										popup.CancelButtonEnabled = true;
										popup.AcceptButtonEnabled = true;
										popup.MessageText = Resources.MessageErrorRepairingDeviceTryAgain;
									}));
							}
						});
				};

				popup.ShowDialog(form);
			}
		}

		///<summary>
		/// Displays an type of <see cref="Form"/> for capture and applies the parameters to activate or deactivate functionality on the form to affect
		/// how capture occurs.
		/// </summary>
		/// <param name="capMgr">The <see cref="BranchManager"/> to use to initiate the capture of a group.</param>
		/// <param name="sequenceCaching">
		/// <see cref="true"/> to enable automatic document sequence numbering functionality, which should be used
		/// during most capture situations; <see cref="false"/> to suppress this functionality
		/// </param>
		/// <param name="showEntireRun"><see cref="true"/> to show the entire run being processed; <see cref="false"/> to just show the transaction being captured.</param>
		/// <returns>A <see cref="DialogResult"/>to determine if the <see cref="CaptureItemCollectionForm._okBtn"/> or <see cref="CaptureItemCollectionForm._cancelBtn"/> was pressed.
		/// and whether a scanning operation was cancelled.</returns>
		private static DialogResult CaptureCore(BranchManager capMgr, bool sequenceCaching, bool showEntireRun)
		{
			Auditor.LogMessage("Enter BranchUI.CaptureCore(...)", "Debug");

			// The run is read before capMgr is validated, so a null capMgr fails on this line and
			// not in the check below.
			var run = capMgr.Run;
			//make sure a pre-existing run and transaction has been set by the branch user.
			Syrinex.Direct.Utility.Validation.VerifyReferenceNotNull<BranchManager>(capMgr, "capMgr");
			Syrinex.Direct.Utility.Validation.VerifyReferenceNotNull<CaptureRun>(run, "capMgr.Run");
			Syrinex.Direct.Utility.Validation.VerifyReferenceNotNull<CaptureGroup>(capMgr.SelectedGroup, "capMgr.SelectedGroup");
			Syrinex.Direct.Utility.Validation.VerifyReferenceNotNull<BranchClientRegistration>(RegistrationManager.ClientRegistration, "RegistrationManager.ClientRegistration");
			
			// The scanner is the entry in the branch configuration whose ScannerId matches this
			// client's registration. If there is no match, it is null and the next line throws.
			var scanner = capMgr.Configs.BranchConfig.Scanners.FirstOrDefault(s => s.ScannerId == RegistrationManager.ClientRegistration.ScannerId);
			Syrinex.Direct.Utility.Validation.VerifyReferenceNotNull<Scanner>(scanner, "scanner");

			// Backup state in case this is cancelled and the run does not get submitted
			var prvRun = (CaptureRun) capMgr.Run.Clone();
			var prvTGrp = capMgr.SelectedGroup.Id;
			
			//Setup form
			CaptureItemCollectionForm form = ItemCollectionForm;
			form.Items = null;

			//configure for display
			form.GuiConfiguration = capMgr.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig;
			form.Configuration = capMgr.Configs.CaptureRunControlConfiguration;
		    form.ItemsControl.DeviceConfiguration = capMgr.DeviceConfiguration;

			//apply display properties
			form.SetDisplayProperties(DisplayProperties);
			// Tag carries the manager to form_Closing, which uses it to validate items and stop
			// scanning. When Tag is null, that validation is skipped.
			form.Tag = capMgr; // make manager accessible in closing
			form.ItemsControl.Filter = ItemGridFilter.AllItems;
			form.ItemsControl.EnableGridSorting = true;
			if (capMgr.CheckUserPrivilege("Tools_ResetScanner"))
			{
				AddResetScanner(capMgr, scanner, form);
			}
			using (var formListener = new RunFormListener(form, capMgr))
			{
				formListener.ShowRejectRepairAtCapture = DisplayProperties.ShowRejectRepairAtCapture;

				//load data
				form.Items = showEntireRun ? capMgr.Run.Items : capMgr.SelectedGroup.Items;

				//paste and cut management for this use
				form.PasteRequested += capMgr.PasteRequested;
				capMgr.PasteCompleted += form.PasteCompleted;

				//subscribe to reject repair requests
				form.ItemsControl.RejectRepairRequested += ItemsControl_RejectRepairRequested;
				form.ItemsControl.RejectRepairClosed += ItemsControl_RejectRepairClosed;

				// Note: capMgr is unable to use the invoke control, because it sets it when running the Device.BeginScanning in a thread
				//		 This was causing crossthread execptions to occur if an exception occurs in the io thread
				//		 The feed off and initial capMgr.Device.BeginScanning in the thread must remain though (due to dll wants in a thread) 
				//		 we need a way to marshall the exception management when failures occur during capture.
				Syrinex.Direct.Client.Device.CaptureExceptionEventHandler captureExceptionOccured = (s, e) =>
					{
						Trace.WriteLine("Capture Device Exception:\n" + e.Status, "Warning");
						form.InvokeIfRequired(() =>
							{
								//show notification of the error
								GenericMessageBox.Show(form, string.Format(Resources.MessageCaptureDeviceException, e.GetResourcedMessage()),
													   Resources.TitleDeviceError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							});
					};
				//new mechanism to allow capture thread exception marshalling to be resolved
				capMgr.CaptureExceptionOccured += captureExceptionOccured;

				EventHandler captureBeginScanning = (s, e) =>
					{
						// Capture starts one second after Shown, on a pool thread, and is then
						// marshalled back to the form. Shown can fire before the form has finished
						// painting, and the delay keeps scanning from starting against a
						// half-drawn form. BeginCapture errors are logged and shown here, so they
						// never reach ShowDialog.
						ThreadPool.QueueUserWorkItem(o =>
							{
								Thread.Sleep(1000);
								form.InvokeIfRequired(() =>
								{
									//second resume to cover cases where the first invoke occurred before the frm completed showing
									//start capturing
									try
									{
										capMgr.BeginCapture(true, sequenceCaching);
									}
									catch (Exception ex)
									{
										Auditor.LogError(ex);
										GenericMessageBox.Show(form, string.Format(Resources.MessageCaptureDeviceException, XCaptureStatus.DeviceError.ToStringResourced()),
											   Resources.TitleDeviceError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
									}
								});
							});
					};
				form.Shown += captureBeginScanning;

				//set invoke control for capture (if this is a multi-threaded app, show subsequent required control)
				// thread handle will assume the currentuicontext is the form started on main
				Syrinex.Direct.Client.ThreadHandle.SetInvokeControl(form);

				try
				{
					//a capture form handles locks, retries and other related lock functionality, until cancelled out of
					DialogResult result = ShowDialog(form);
					Syrinex.Direct.Client.ThreadHandle.SetInvokeControl(null);

					//if cancel, we need to reset branch state
					if (result == DialogResult.Cancel)
					{
						//items which have been added since the backup
						//need to be marked so we do not save them, which will mark them
						//for delete
						var comp = new GenericEqualityComparer<CaptureItemBase, Guid>(item => item != null ? item.Id : Guid.Empty);
						// Items are matched by Id rather than by reference, because the backup
						// holds cloned objects that would never compare equal to the live ones.
						// Any item whose Id is absent from the backup was added during this
						// dialog, so it is flagged Cancelled and not saved. The comparer maps a
						// null item to Guid.Empty so that nulls in either list do not throw.
						var items = (from i in capMgr.Run.GetAllItems() 
									 where !prvRun.GetAllItems().Contains(i,comp)
									 select i);

						foreach (var i in items)
						{
							if (i != null)
							{
								i.Cancelled = true;
							}
						}

						//remove this run from cache
						capMgr.DataRepository.Cache.Unregister(prvRun);
						
						//set the backup states
						capMgr.Run = prvRun;
						// The selected group is looked up by Id in the restored clone, so the
						// manager never points at a group object from the discarded run.
						capMgr.SelectedGroup = prvRun.Groups[prvTGrp];

						//make sure the new group items attached
						foreach (CaptureItemBase item in capMgr.Run.Items)
						{
							item.PropertyChanged += capMgr.item_PropertyChanged;
						}
					}

					//stop capturing
					try
					{
						// Capture is ended after both OK and Cancel. An XCaptureStatusException is
						// only logged, so a device that is already stopped does not hide the
						// dialog result. Any other exception passes up through the finally block.
						capMgr.EndCapture();
					}
					catch (XCaptureStatusException ex)
					{
						Auditor.LogError(ex);
						Auditor.LogMessageVerbose(ex.ToString());
					}

					//remove sorting
					form.ItemsControl.EnableGridSorting = false;
					Auditor.LogMessage("Exit BranchUI.CaptureCore(...)", "Debug");

					// Items are not disposed at this point, so a collection is forced to release
					// image memory before returning.
					GC.Collect(); //help it release mem wherever possible since items arent disposed yet
					return result;
				}
				// Clean up event handlers
				finally
				{
					// The form is a shared instance that is reused across calls. Every handler
					// added in this method must be removed here, or later dialogs would fire it
					// several times and keep this manager alive.
					capMgr.CaptureExceptionOccured -= captureExceptionOccured;
					form.ItemsControl.RejectRepairRequested -= ItemsControl_RejectRepairRequested;
					form.ItemsControl.RejectRepairClosed -= ItemsControl_RejectRepairClosed;

					form.PasteRequested -= capMgr.PasteRequested;
					capMgr.PasteCompleted -= form.PasteCompleted;

					form.Shown -= captureBeginScanning;
				}
			}
		}

		private static void AddResetScanner(BranchManager capMgr, Scanner scanner, CaptureItemCollectionForm form)
		{
			var kvps = new List<KeyValuePair<string, string>> {
																	new KeyValuePair<string, string>(Resources.LabelName, scanner.Name),
																	new KeyValuePair<string, string>(Resources.LabelBrand, scanner.Brand),
																	new KeyValuePair<string, string>(Resources.LabelModel, scanner.Model)
																};

			// When the remoteDevice section is missing or has another type, an empty configuration
			// is used. The address line is added only for a positive port.
			var configSection = ConfigurationManager.GetSection("remoteDevice") as IFactory<RemoteDeviceConfiguration>
							   ?? AbstractFactory.Create<RemoteDeviceConfiguration>(() => RemoteDeviceConfiguration.Empty);
			var configuration = configSection.Create();
			if(configuration != null && configuration.Port > 0)
			{
				kvps.Add(new KeyValuePair<string, string>(Resources.LabelAddress, string.Format("{0}:{1}", configuration.Address, configuration.Port)));
			}
			
			var build = new StringBuilder();
			foreach (var kvp in kvps)
			{
				// Each label is left-aligned in 20 characters and each value is right-aligned in
				// 30, so every line is 50 characters wide unless a field is longer.
				build.AppendFormat("{0,-20}{1,30}", kvp.Key + ":", kvp.Value)
					 .AppendLine();
			}

			// now show notification of a failed scanner
			// offer the same repair options as the System Test form
			form.ActivateDevicePanel(Resources.MessageClickToRepair, build.ToString(), () => ShowReinitDialog(capMgr, form, scanner));
		}

		private static void ItemsControl_RejectRepairClosed(object sender, EventArgs e)
		{
			_rejectRepairActive = false;
		}

		private static void ItemsControl_RejectRepairRequested(object sender, EventArgs e)
		{
			_rejectRepairActive = true;
		}

		private static void form_Closing(object sender, CancelEventArgs e)
		{
			// Due to the amount of time it takes to complete the Reject Repair process,
			// they are allowed to execute at the same time. While the reject repair form is up,
			// we do not want the capture form to be closed
			if (_rejectRepairActive)
			{
				e.Cancel = true;
				return;
			}

			//validate form amount, if okay
			var form = (CaptureItemCollectionForm) sender;
			// Validation runs only when OK is pressed on a form that has a manager in Tag. Any
			// validation failure cancels the close and keeps the user on the form.
			if (form.DialogResult == DialogResult.OK && form.Tag != null)
			{
				//only check validation for a run, not an individual group
				if (form.Items.Count > 0)
				{
					var result = ((BranchManager) form.Tag).DataRepository.Validate(form.Items);
					switch (result)
					{
						case ValidationResult.Fail:
							GenericMessageBox.Show(Resources.MessageFailedItems, Resources.TitleFailedItems, MessageBoxButtons.OK,
													 MessageBoxIcon.Warning);
							e.Cancel = true;
							break;
						case ValidationResult.ZeroAmount:
							GenericMessageBox.Show(Resources.MessageZeroAmountItems, Resources.TitleZeroAmountItems, MessageBoxButtons.OK,
													 MessageBoxIcon.Warning);
							e.Cancel = true;
							break;
						case ValidationResult.ItemWithException:
							GenericMessageBox.Show(Resources.MessageItemsWithErrors, Resources.TitleItemsWithErrors, MessageBoxButtons.OK,
													 MessageBoxIcon.Warning);
							e.Cancel = true;
							break;
					}
				}
			}
			else
			{
				//ask confirmation to cancel run group only if item data was not submitted yet
				if (!form.ReadOnly
					&& GenericMessageBox.Show(Resources.MessageConfirmCancel, Resources.TitleCancel, MessageBoxButtons.YesNo, MessageBoxIcon.Question) !=
					   DialogResult.Yes)
				{
					e.Cancel = true;
				}
			}

			//Stop capture if "capturing"
			try
			{
				// Scanning is stopped even when the close was cancelled above. A failure here is
				// only logged, so it never blocks the close.
				var manager = form.Tag as BranchManager;
				if ((manager != null) && manager.Device.Capturing)
				{
					manager.Device.EndScanning();
				}
			}
			catch (Exception ex)
			{
				Auditor.LogError(ex);
			}
		}

		/// <summary>
		/// The two overloads attach paste handlers only for the life of one dialog, so the shared
		/// forms never keep a manager from an earlier call.
		/// </summary>
		private static DialogResult ShowDialogWithCutPaste(BranchManager mgr, CaptureItemCollectionForm form)
		{
			// paste and cut management for this use
			form.PasteRequested += mgr.PasteRequested;
			mgr.PasteCompleted += form.PasteCompleted;

			try
			{
				return ShowDialog(form);
			}
			finally
			{
				form.PasteRequested -= mgr.PasteRequested;
				mgr.PasteCompleted -= form.PasteCompleted;
			}
		}

		private static DialogResult ShowDialogWithCutPaste(BranchManager mgr, CaptureRunCollectionForm form)
		{
			// paste and cut management for this use
			form.PasteRequested += mgr.PasteRequested;
			mgr.PasteCompleted += form.PasteCompleted;

			try
			{
				return ShowDialog(form);
			}
			finally
			{
				form.PasteRequested -= mgr.PasteRequested;
				mgr.PasteCompleted -= form.PasteCompleted;
			}
		}
		#endregion
	}
}
