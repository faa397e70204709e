/*
 * Drives the item grid control and the run and virtual-item forms in real, shown windows. Each
 * grid row carries its item in Tag, which lets the tests compare the displayed order with the
 * run's item objects. The tests cover an amount edit that updates the item and the totals, then
 * filtering, sorting and image display. They also cover insert, removal with a reason, and cut and
 * paste, where the test's handler performs the move the control requests. The last test covers
 * validation in the virtual item dialog.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syrinex.Direct.Gui.Controls;
using Syrinex.Direct.Gui.Forms;
using Syrinex.Direct.Gui.Properties;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex;
using Xunit;
using static Syrinex.Direct.Gui.Tests.GuiTestSupport;

namespace Syrinex.Direct.Gui.Tests
{
	public class ItemGridTests
	{
		/// <summary>
		/// Returns the items in display order, read from each row's Tag. Find requires exactly one
		/// control named "Grid".
		/// </summary>
		static List<CaptureItemBase> Rows(Control control) =>
			Find<DataGridView>(control, "Grid").Rows.Cast<DataGridViewRow>().Select(r => (CaptureItemBase)r.Tag).ToList();

		[Fact]
		public void RunForm_ShowsTheItemsAndAnAmountEditMovesTheTotals()
		{
			// The totals start at 10 + 5 = 15; editing the first amount to 20 gives 25.
			CaptureRun run = Run(10, 5);
			using (var form = new CaptureRunForm { Run = run })
			{
				var edits = new List<CaptureItemEventArgs>();
				form.ItemsControl.UserEdit += (s, e) => edits.Add(e);
				form.Show();
				DataGridView grid = Find<DataGridView>(form, "Grid");
				Assert.Equal(run.Items.Cast<CaptureItemBase>(), Rows(form));
				Label totals = Find<Label>(form, "totalsLabel");
				Assert.Contains(new Currency(15.0).ToString(), totals.Text);

				// Writing the cell value takes the same path as a user edit. It updates the item's
				// Amount, sets UserEditedAmount and raises one UserEdit event.
				grid.Rows[0].Cells[CaptureItemBase.FormattedAmountFieldName].Value = "20.00";

				Assert.Equal(20.0, run.Items[0].Amount.ToDouble());
				Assert.True(run.Items[0].UserEditedAmount);
				Assert.Equal(CaptureItemBase.FormattedAmountFieldName, edits.Single().PropertyName);
				Assert.Contains(new Currency(25.0).ToString(), totals.Text);
				// The screenshot is written into the test output folder; the existence check
				// confirms the capture completed.
				Assert.True(File.Exists(Screenshot(form, "ItemGridWithTwoItems")));
			}
		}

		[Fact]
		public void ItemControl_FiltersSortsAndShowsTheSelectedItemsImages()
		{
			// Item 1 is marked edited, while item 2 has parse errors and a Reject status, so each
			// filter matches a single item.
			CaptureRun run = Run(1, 2, 3);
			run.Items[1].UserEdited = true;
			((PhysicalItem)run.Items[2]).HasCaptureErrorsWhileParsing = true;
			((PhysicalItem)run.Items[2]).Analysis.Status = AnalysisStatus.Reject;
			Hosted(new CaptureItemCollectionControl { Items = run.Items, EnableGridSorting = true }, control =>
			{
				int filterChanges = 0;
				control.FilterChanged += (s, e) => filterChanges++;
				control.Filter = ItemGridFilter.EditedItems;
				Assert.Equal(new[] { run.Items[1] }, Rows(control));
				control.Filter = ItemGridFilter.FailedItems;
				Assert.Equal(new[] { run.Items[2] }, Rows(control));
				control.Filter = ItemGridFilter.AllItems;
				Assert.Equal(3, Rows(control).Count);
				// Each of the three Filter assignments raises one FilterChanged.
				Assert.Equal(3, filterChanges);

				GridSortOrderChangedEventArgs sorted = null;
				control.GridSortOrderChanged += (s, e) => sorted = e;
				DataGridView grid = Find<DataGridView>(control, "Grid");
				// A descending amount sort of 1, 2, 3 reverses the rows. The event reports
				// descending, and the grid no longer counts as sorted by sequence ascending.
				grid.Sort(grid.Columns[CaptureItemBase.FormattedAmountFieldName], System.ComponentModel.ListSortDirection.Descending);
				Assert.Equal(new[] { run.Items[2], run.Items[1], run.Items[0] }, Rows(control));
				Assert.False(sorted.SortAscending);
				Assert.False(control.GridSortedBySequenceAscending);

				control.SelectedItem = run.Items[1];
				PictureBox imageBox = Find<PictureBox>(control, "imageBox");
				// Item 1's images are 210 wide (200 + 10 * 1). The front is 100 tall, and
				// ShowBackImage switches to the 50-tall back.
				Assert.Equal(new System.Drawing.Size(210, 100), imageBox.Image.Size);
				control.ShowBackImage = true;
				Assert.Equal(new System.Drawing.Size(210, 50), imageBox.Image.Size);
			});
		}

		[Fact]
		public void ItemControl_InsertsRemovesWithAReasonAndCutsAndPastes()
		{
			CaptureRun run = Run(1, 2, 3);
			CaptureItemBase first = run.Items[0], second = run.Items[1], third = run.Items[2];
			// EnableRemovalReason makes remove ask for a reason through an InputBox before
			// anything is removed.
			Hosted(new CaptureItemCollectionControl { Items = run.Items, EnableRemovalReason = true }, control =>
			{
				CaptureItemBase insertBefore = null;
				control.InsertRequested += (s, e) => insertBefore = e.Item;
				control.SelectedItem = second;
				((ToolStripButton)Tool(control, "insertButton")).PerformClick();
				// Insert reports the selected item as the one to insert before.
				Assert.Same(second, insertBefore);

				// An empty reason keeps the item; a reason removes it and stays in its audit data.
				CaptureItemBase removed = null;
				control.ItemRemoved += (s, e) => removed = e.Item;
				WhenShown<InputBox>(box => box.AcceptButton.PerformClick());
				((ToolStripButton)Tool(control, "removeButton")).PerformClick();
				Assert.Null(removed);
				WhenShown<InputBox>(box => { Find<TextBox>(box, "inputTextBox").Text = "damaged"; box.AcceptButton.PerformClick(); });
				((ToolStripButton)Tool(control, "removeButton")).PerformClick();
				Assert.Same(second, removed);
				Assert.Equal(new[] { first, third }, Rows(control));
				Assert.Equal("damaged", second.AuditData.Single(a => a.FieldName == Resources.LabelRemovalReason).CurrentValue);

				// The manager moves the cut item before the selected one, then reports the paste.
				control.PasteRequested += (s, e) =>
				{
					// The handler does the move itself on e.Items and then calls PasteCompleted.
					// With rows first and third, moving third before first gives third, first.
					e.Items.Remove(e.CutItem);
					e.Items.Insert(e.Items.IndexOf(e.PasteBeforeItem), e.CutItem);
					control.PasteCompleted(this, e);
				};
				control.SelectedItem = third;
				((ToolStripButton)Tool(control, "cutButton")).PerformClick();
				// Cut enables paste, and a completed paste disables it again.
				Assert.True(control.PasteEnabled);
				control.SelectedItem = first;
				((ToolStripButton)Tool(control, "pasteButton")).PerformClick();
				Assert.Equal(new[] { third, first }, Rows(control));
				// The pasted item becomes the selection.
				Assert.Same(third, control.SelectedItem);
				Assert.False(control.PasteEnabled);
			});
		}

		[Fact]
		public void VirtualItemForm_GivesAmountTypeFieldsAndOnlyAnOfferedPlacement()
		{
			// The template's single dynamic text element, keyed "Memo", becomes row 0 of the
			// fields grid.
			var template = new Syrinex.Imaging.ImageTemplate { Name = "VirtualDebit", Size = new System.Drawing.Size(300, 120) };
			template.Elements.Add(new Syrinex.Imaging.DynamicTextElement { Key = "Memo", FontName = "DejaVu Sans", EmSize = 10, Location = new System.Drawing.Point(5, 5), Size = new System.Drawing.Size(200, 30) });
			// The backs' template is offered as no item type: only the virtual item type's template is.
			CaptureItemType.AvailableItemTypes = new Syrinex.Direct.Collections.CaptureItemTypeCollection { new CaptureItemType("VirtualDebit") { IsVirtual = true } };
			using (var form = new VirtualItemForm { DefaultPlacement = VirtualItemForm.ItemPlacement.Insert })
			{
				form.ImageTemplates = new Syrinex.Imaging.ImageTemplateCollection { new Syrinex.Imaging.ImageTemplate { Name = "VDP" }, template };
				Assert.Equal(new object[] { "VirtualDebit" }, Find<ComboBox>(form, "itemTypeComboBox").Items.Cast<object>());
				form.Reset();
				// Only TopOfFront and Append are offered. Insert's radio is disabled and Placement
				// reads None, even though DefaultPlacement asked for Insert.
				form.EnableRadioButtons(VirtualItemForm.ItemPlacement.TopOfFront | VirtualItemForm.ItemPlacement.Append);
				Assert.False(Find<RadioButton>(form, "insertRadioButton").Enabled);
				Assert.Equal(VirtualItemForm.ItemPlacement.None, form.Placement);

				// Validation reports the invalid amount first, then the missing placement; the
				// third click, with both fixed, closes the dialog.
				WhenShown<VirtualItemForm>(f =>
				{
					Find<ComboBox>(f, "itemTypeComboBox").SelectedIndex = 0;
					Find<TextBox>(f, "amountTextBox").Text = "abc";
					Find<Button>(f, "okButton").PerformClick();
					Assert.Equal(Resources.MessageInvalidAmount, Find<Label>(f, "errorLabel").Text);
					Find<TextBox>(f, "amountTextBox").Text = "12.34";
					Find<Button>(f, "okButton").PerformClick();
					Assert.Equal(Resources.MessagePlacementRequired, Find<Label>(f, "errorLabel").Text);
					// Cell 1 of row 0 holds the Memo value, which comes back through
					// form.Dictionary.
					Find<DataGridView>(f, "fieldsGrid").Rows[0].Cells[1].Value = "rent";
					Find<RadioButton>(f, "appendRadioButton").Checked = true;
					Find<Button>(f, "okButton").PerformClick();
				});
				Assert.Equal(DialogResult.OK, form.ShowDialog());
				Assert.Equal("VirtualDebit", form.ItemTypeName);
				// Compared to two decimal places.
				Assert.Equal(12.34, form.Amount.ToDouble(), 2);
				Assert.Equal("rent", form.Dictionary["Memo"]);
				Assert.Equal(VirtualItemForm.ItemPlacement.Append, form.Placement);
			}
		}
	}
}
