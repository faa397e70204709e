/*
 * Drives dialogs and review controls inside real, shown WinForms windows, using the GuiTestSupport
 * helpers. Hosted docks a control into a visible form before the test body runs. Find looks a
 * child up by name at any depth and requires exactly one match. WhenShown arms a 50 ms timer that
 * acts on the first visible form of the given type, so a blocking ShowDialog or InputBox.Show can
 * be filled in and closed from inside its own modal loop. Each test plays the caller's part by
 * answering the control's events and then asserts what the control reports back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Gui.Controls;
using Syrinex.Direct.Gui.Forms;
using Syrinex.Direct.Gui.Properties;
using Syrinex.Direct.Utility;
using Xunit;
using static Syrinex.Direct.Gui.Tests.GuiTestSupport;

namespace Syrinex.Direct.Gui.Tests
{
	public class DialogTests
	{
		[Fact]
		public void ReviewControl_SearchesByDateAndStatusAndShowsTheChosenRun()
		{
			// Run(4, 6) gives a run of two items, which is why the run grid later shows 2 rows.
			CaptureRun run = Run(4, 6);
			Hosted(new CaptureRunCollectionReviewControl(), review =>
			{
				var searches = new List<Tuple<DateTime, CaptureRunReviewStatus>>();
				// The handler records the date and status the control holds when the search fires,
				// then answers as a caller would by supplying the found runs.
				review.SearchRequested += (s, e) =>
				{
					searches.Add(Tuple.Create(review.SelectedProcessingDate, review.SelectedRunStatus));
					review.Runs = new[] { new CaptureRunInfo(run) };
				};
				review.SelectedProcessingDate = new DateTime(2024, 3, 5);
				review.SelectedRunStatus = CaptureRunReviewStatus.Pending;
				// One click must raise exactly one search carrying the date and status set just
				// before.
				Find<Button>(review, "searchButton").PerformClick();
				Assert.Equal(Tuple.Create(new DateTime(2024, 3, 5), CaptureRunReviewStatus.Pending), searches.Single());

				// Selecting the list row is what loads that run into RunControl, whose grid then
				// shows one row per item.
				Find<ListView>(review, "runsListView").Items[0].Selected = true;
				Assert.Same(run, review.RunControl.Run);
				Assert.Equal(2, Find<DataGridView>(review.RunControl, "Grid").Rows.Count);

				// Reset must clear the results and return the filters to today and AllRuns.
				review.Reset();
				Assert.Null(review.Runs);
				Assert.Equal(DateTime.Today, review.SelectedProcessingDate);
				Assert.Equal(CaptureRunReviewStatus.AllRuns, review.SelectedRunStatus);
			});
		}

		[Fact]
		public void SelectionDialogs_ReturnTheDateRunIdConstraintAndText_OrNothingOnCancel()
		{
			// CurrentProcessingDate only seeds the picker; the result must be the date chosen
			// while the dialog is open.
			using (var form = new SelectProcessingDateForm { CurrentProcessingDate = new DateTime(2024, 3, 5) })
			{
				// WhenShown has to be armed before ShowDialog, because ShowDialog blocks until the
				// dialog closes and the timer tick runs inside its modal loop.
				WhenShown<SelectProcessingDateForm>(f => { Find<DateTimePicker>(f, "processingDatePicker").Value = new DateTime(2024, 3, 6); f.AcceptButton.PerformClick(); });
				Assert.Equal(DialogResult.OK, form.ShowDialog());
				Assert.Equal(new DateTime(2024, 3, 6), form.SelectedProcessingDate);
			}

			Guid[] ids = { Guid.NewGuid(), Guid.NewGuid() };
			using (var form = new RunIdSelectForm(ids))
			{
				WhenShown<RunIdSelectForm>(f => { Find<ListBox>(f, "runIdListBox").SelectedIndex = 1; f.AcceptButton.PerformClick(); });
				form.ShowDialog();
				Assert.Equal(ids[1], form.SelectedId);
			}
			using (var form = new RunIdSelectForm(ids))
			{
				// The same selection followed by Cancel must yield Guid.Empty, so a selection
				// counts only when accepted.
				WhenShown<RunIdSelectForm>(f => { Find<ListBox>(f, "runIdListBox").SelectedIndex = 1; f.CancelButton.PerformClick(); });
				form.ShowDialog();
				Assert.Equal(Guid.Empty, form.SelectedId);
			}

			var constraints = new CaptureGroupConstraintCollection();
			constraints.Add(new CaptureGroupConstraint { Name = "Deposit" });
			constraints.Add(new CaptureGroupConstraint { Name = "Payment" });
			// Constraints keep their insertion order in the list, so index 1 is "Payment".
			using (var form = new GroupConstraintSelectForm { GroupConstraints = constraints })
			{
				WhenShown<GroupConstraintSelectForm>(f => { Find<ListBox>(f, "constraintListBox").SelectedIndex = 1; f.AcceptButton.PerformClick(); });
				Assert.Equal(DialogResult.OK, form.ShowDialog());
				Assert.Equal("Payment", form.SelectedConstraint.Name);
			}

			// Identical typed text gives the text on accept and null on cancel.
			WhenShown<InputBox>(box => { Find<TextBox>(box, "inputTextBox").Text = "ABC-1"; box.AcceptButton.PerformClick(); });
			Assert.Equal("ABC-1", InputBox.Show("Transaction", "Id:"));
			WhenShown<InputBox>(box => { Find<TextBox>(box, "inputTextBox").Text = "ABC-1"; box.CancelButton.PerformClick(); });
			Assert.Null(InputBox.Show("Transaction", "Id:"));
		}

		[Fact]
		public void ReportsControl_ShowsTheReportDataAndTheSubReportOfARow()
		{
			// The temporary definition's only item is a subreport named RunItems, and that name is
			// what the subreport request must carry.
			string definition = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rdlc");
			File.WriteAllText(definition, "<Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition\"><Body><ReportItems><Subreport Name=\"s\"><ReportName>RunItems</ReportName></Subreport></ReportItems></Body></Report>");
			Guid runId = Guid.NewGuid();
			var report = new DataSet();
			// One report row whose Id is runId; double-clicking that row is expected to pass this
			// id on.
			report.Tables.Add("Runs").Columns.Add("Id", typeof(Guid));
			report.Tables[0].Columns.Add("Total", typeof(decimal));
			report.Tables[0].Rows.Add(runId, 15m);
			Hosted(new ReportsControl(), reports =>
			{
				reports.AddReportName("DailyRuns");
				// The handler acts as the report provider. It sets the branch, the definition and
				// the data, then refreshes.
				reports.GenerateReport += (name, start, end) =>
				{
					Assert.Equal("DailyRuns", name);
					reports.Branch = "Main";
					reports.ReportPath = definition;
					reports.ReportData = report;
					reports.RefreshReport();
				};
				string askedFor = null;
				// The handler records which subreport, run and branch were asked for, and answers
				// with two item rows.
				reports.GenerateSubReportData += (name, id, start, end, branch) =>
				{
					askedFor = name + "/" + id + "/" + branch;
					var items = new DataSet();
					items.Tables.Add("Items").Columns.Add("Amount", typeof(decimal));
					items.Tables[0].Rows.Add(10m);
					items.Tables[0].Rows.Add(5m);
					return items;
				};
				// The generate click must raise GenerateReport with the name added above.
				Find<Button>(reports, "generateButton").PerformClick();
				DataGridView grid = Find<DataGridView>(reports, "reportGrid");
				Assert.Equal(1, grid.Rows.Count);

				// OnCellDoubleClick is not public, so reflection raises the double-click on cell
				// (0, 0), the first column of the only row.
				typeof(DataGridView).GetMethod("OnCellDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
				// Each part of "RunItems/<id>/Main" comes from a different source. The name comes
				// from the definition, the id from the clicked row and the branch from the
				// handler.
				Assert.Equal("RunItems/" + runId + "/Main", askedFor);
				Assert.Equal(2, Find<DataGridView>(reports, "subReportGrid").Rows.Count);
			});
		}

		[Fact]
		public void ExtractionForm_OffersTheCachedRunsAndReportsThePassword()
		{
			Guid runId = Guid.NewGuid();
			using (var form = new CaptureRunExtractionForm())
			{
				CaptureRunExtractionControl extraction = form.ExtractionControl;
				int dateChanges = 0, passwordChanges = 0, extracts = 0;
				extraction.SelectedDateChanged += (s, e) => dateChanges++;
				extraction.PasswordChanged += (s, e) => passwordChanges++;
				form.ExtractClicked += (s, e) => extracts++;
				// Runs are keyed by capture time; the 9:00 run falls on the offered date.
				extraction.Dates = new List<DateTime> { new DateTime(2024, 3, 5) };
				extraction.Runs = new SortedDictionary<DateTime, Guid> { { new DateTime(2024, 3, 5, 9, 0, 0), runId } };
				extraction.DefaultRunText = "Please select run...";
				// Before any choice the control reports DateTime.MinValue and Guid.Empty.
				Assert.Equal(DateTime.MinValue, extraction.SelectedDate);
				Assert.Equal(Guid.Empty, extraction.SelectedRunId);
				// Setting SelectedDate from code must still raise SelectedDateChanged exactly
				// once.
				extraction.SelectedDate = new DateTime(2024, 3, 5);
				Assert.Equal(1, dateChanges);
				// Index 1 is the run because index 0 holds the DefaultRunText placeholder, as the
				// next assertion shows.
				Find<ComboBox>(form, "runComboBox").SelectedIndex = 1;
				Assert.Equal(runId, extraction.SelectedRunId);
				Assert.Equal("Please select run...", Find<ComboBox>(form, "runComboBox").Items[0]);

				// Typing while the extract button is disabled must still update Password and raise
				// PasswordChanged once.
				form.EnabledExtractButton(false);
				Find<TextBox>(form, "passwordTextBox").Text = "s3cret";
				Assert.Equal("s3cret", extraction.Password);
				Assert.Equal(1, passwordChanges);
				form.EnabledExtractButton(true);
				// The form is shown first because Button.PerformClick raises Click only on a
				// button that can be selected, meaning visible and enabled.
				form.Show();
				Find<Button>(form, "extractButton").PerformClick();
				Assert.Equal(1, extracts);
			}
		}

		[Fact]
		public void ProtectedFileForm_RefusesAnEmptyOrUnconfirmedPasswordAndLetsTheCallerRefuse()
		{
			// The checks run in order: an empty password, then passwords that differ, then a valid
			// pair refused by the OkClick handler.
			using (var form = new CreateProtectedFileForm { FileName = "pending.zip" })
			{
				bool refuse = true;
				// The handler reads refuse at click time, so changing the local later changes the
				// outcome.
				form.OkClick += (s, e) => e.Cancel = refuse;
				form.Show();
				Button ok = Find<Button>(form, "okButton");
				Label error = Find<Label>(form, "errorLabel");
				ok.PerformClick();
				Assert.Equal(Resources.MessagePasswordRequired, error.Text);
				Find<TextBox>(form, "passwordTextBox").Text = "pw";
				Find<TextBox>(form, "confirmTextBox").Text = "px";
				ok.PerformClick();
				Assert.Equal(Resources.MessagePasswordsDiffer, error.Text);
				Find<TextBox>(form, "confirmTextBox").Text = "pw";
				ok.PerformClick();
				// Even with matching passwords, a handler that cancels keeps the dialog open with
				// DialogResult.None.
				Assert.Equal(DialogResult.None, form.DialogResult);
				refuse = false;
				ok.PerformClick();
				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal("pw", form.Password);
			}
		}

		[Fact]
		public void DuplicateReview_ShowsBothItemsSideBySide_OrOneAlone()
		{
			// Two items whose fronts, by Run's 200 + 10 * index width, are 200x100 and 210x100.
			CaptureRun run = Run(7, 7);
			var left = new ItemContainer { Item = (PhysicalItem)run.Items[0] };
			var right = new ItemContainer { Item = (PhysicalItem)run.Items[1] };
			using (var form = new DuplicateItemReviewForm { DefaultImageFormat = ImageFormat.Grayscale, Size = new Size(600, 300) })
			{
				form.LeftView.DisplayCaption = "Device duplicate";
				form.LeftView.DetailView.AmountLabelText = "Amount :";
				form.LeftView.ItemData = left;
				form.RightView.ItemData = right;
				form.LeftView.Visible = true;
				form.RightView.Visible = true;
				form.Show();
				Application.DoEvents();
				// The views are the children of sidesPanel; Right <= Left proves they sit side by
				// side and do not overlap.
				Control[] views = form.Controls.Find("sidesPanel", true)[0].Controls.Cast<Control>().ToArray();
				Assert.Equal(2, views.Length);
				Assert.True(views[0].Right <= views[1].Left);
				// The left image is the first item's front at 200x100 and the right the second's
				// at 210x100.
				Assert.Equal(new Size(200, 100), Find<PictureBox>(views[0], "imageBox").Image.Size);
				Assert.Equal(new Size(210, 100), Find<PictureBox>(views[1], "imageBox").Image.Size);
				Assert.Equal("Amount :", Find<Label>(views[0], "amountLabel").Text);
				Assert.Equal(right.Item.FormattedAmount, Find<Label>(views[1], "amountValueLabel").Text);
			}
			// With the left view hidden, the right view must take over most of the 600-pixel
			// width.
			using (var form = new DuplicateItemReviewForm { Size = new Size(600, 300) })
			{
				form.LeftView.Visible = false;
				form.RightView.Visible = true;
				form.RightView.ItemData = right;
				form.Show();
				Application.DoEvents();
				Assert.False(form.Controls.Find("leftView", true)[0].Visible);
				Assert.True(form.Controls.Find("rightView", true)[0].Width > 500);
			}
		}
	}
}
