/*
 * End-to-end tests of the branch application's windows cover login and privileges, capture and
 * balancing, virtual items, extract and import files, branch selection, the status bar, messages,
 * reports, review, rescans and auto-submit. Each fact passes its static Steps method to
 * BranchApp.Run, which executes it in the program's domain, where the steps find forms, click
 * tools and read private fields through BranchApp's helpers. All facts share one running program
 * with its logged-in user, registration, current branch and server folder. Each steps method
 * therefore starts from MainWindow or a logout and counts the items already in the run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinToolbars;
using Syrinex.Direct.Branch.Extract;
using Syrinex.Direct.Gui;
using Syrinex.Direct.Gui.Controls;
using Syrinex.Direct.Gui.Forms;
using Syrinex.Gui.Ultra.Forms;
using Xunit;
using static Syrinex.Direct.Branch.App.Tests.BranchApp;

namespace Syrinex.Direct.Branch.App.Tests
{
    [Collection("app")]
    public class BranchAppTests
    {
        private readonly BranchApp app;

        public BranchAppTests(BranchApp app)
        {
            this.app = app;
        }

        private static bool ToolVisible(BranchForm form, string key)
        {
            // Reads whether the tool is shown from the form's private toolbar manager.
            return Field<UltraToolbarsManager>(form, "ultraToolbarsManager1").Tools[key].SharedProps.Visible;
        }

        [Fact]
        public void LogInRefusesAWrongPasswordShowsToolsByPrivilegeAndLogsOutAndIn()
        {
            app.Run(LogInRefusesAWrongPasswordShowsToolsByPrivilegeAndLogsOutAndInSteps);
        }

        private static void LogInRefusesAWrongPasswordShowsToolsByPrivilegeAndLogsOutAndInSteps()
        {
            // A window left by an earlier test is logged out so the login window is showing.
            var existing = Application.OpenForms.OfType<BranchForm>().FirstOrDefault(f => f.Visible);
            if (existing != null)
                LogOut(existing);
            var login = Form<LoginForm>();
            Ui(login, () => { login.Username = Teller; login.Password = "wrong"; login.DialogResult = DialogResult.OK; });
            // The refusal window is found by its type name, and closing it brings back the login
            // window that LogIn answers next.
            var refusal = Form<Form>(f => f.GetType().Name == "MessageBoxForm");
            Ui(refusal, refusal.Close);

            BranchForm clerk = LogIn(Clerk);
            Register(clerk);
            // The clerk holds only Capture Run_CaptureRun, so capture is shown while extract and
            // review stay hidden.
            Assert.Equal(Clerk, clerk.GetStatusPanel(StatusPanel.User).Text);
            Assert.True(ToolVisible(clerk, "ActivateCapture"));
            Assert.False(ToolVisible(clerk, "ActivateExtract"), "extract");
            Assert.False(ToolVisible(clerk, "ActivateReview"), "review");

            LogOut(clerk);
            BranchForm teller = LogIn(Teller);
            // Logging out leaves the clerk's window disposed or hidden, and logging in opens a
            // different window for the teller.
            Assert.NotSame(clerk, teller);
            Assert.True(ToolVisible(teller, "ActivateExtract"));
            Assert.True(ToolVisible(teller, "ActivateReview"));
            // The institution name is the one WriteConfiguration gives.
            Assert.Equal("First Bank", teller.GetStatusPanel(StatusPanel.Institution).Text);
        }

        [Fact]
        public void CaptureScansAndAnEditedAmountMovesTheBalance()
        {
            app.Run(CaptureScansAndAnEditedAmountMovesTheBalanceSteps);
        }

        private static void CaptureScansAndAnEditedAmountMovesTheBalanceSteps()
        {
            BranchForm form = MainWindow();
            BranchCaptureControl capture = form.CaptureControl;
            Assert.True(capture.Visible, "capture pane");
            // Earlier tests may have left items in the loaded run, so every count here is relative
            // to had.
            int had = form.Manager.Run == null ? 0 : form.Manager.Run.Items.Count;
            // A debit and a credit, whose amounts show below as $5.00 and $4.00.
            Load(">111>\tDBCR=Debit\tAmount=500", ">222>\tDBCR=Credit\tAmount=400");
            // The first click on Capture starts scanning, and the second click below stops it.
            Click(form, "Capture");
            WaitFor(() => form.Manager.Run != null && form.Manager.Run.Items.Count == had + 2);
            // Waits until each physical item's analysis has left Pending before the grid and
            // summary are checked.
            WaitFor(() => form.Manager.Run.Items.OfType<PhysicalItem>().All(i => i.Analysis != null && i.Analysis.Status != Syrinex.Direct.Utility.AnalysisStatus.Pending));
            Click(form, "Capture");
            WaitFor(() => !capture.ViewController.CaptureModeActive);
            Assert.Equal(had + 2, capture.RunControl.Items.Count);
            Assert.Contains("Scanner", Find<Label>(capture, "lblDeviceState").Text);

            // The transaction summary shows the scanned debit and credit; correcting the credit's amount to the
            // debit's, as an edit in the grid does, balances the group there.
            CaptureItemBase credit = form.Manager.Run.Items[had + 1];
            // Reads the summary row whose Tag is the index of the credit's group, skipping its
            // first cell. Before the edit it holds credit $4.00, debit $5.00 and difference
            // ($1.00); setting the credit to 5.00 gives $5.00, $5.00, $0.00.
            Func<object[]> shown = () => capture.GroupSummaryControl.Rows.Cast<DataGridViewRow>()
                .Single(r => (int)r.Tag == form.Manager.Run.Groups.IndexOf(credit.ParentGroup)).Cells.Cast<DataGridViewCell>().Skip(1).Select(c => c.Value).ToArray();
            Assert.Equal(new object[] { "$4.00", "$5.00", "($1.00)" }, shown());
            // SetUserValue is the private method a grid edit goes through; calling it on the UI
            // thread must mark the amount as edited by the user.
            Ui(form, () => typeof(CaptureItemCollectionControl).GetMethod("SetUserValue", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(capture.RunControl, new object[] { credit, CaptureItemBase.FormattedAmountFieldName, "5.00" }));
            Assert.True(credit.UserEditedAmount, "edited");
            Assert.Equal(new object[] { "$5.00", "$5.00", "$0.00" }, shown());

            Screenshot(form, "main-after-capture");

            // Submitted as the user does it: the server keeps the run with its items, the app no longer holds it.
            Guid runId = form.Manager.Run.Id;
            Submit(form);
            Assert.Null(capture.RunControl.Run);
            // With no run loaded, the panes that wait for none open again.
            var tools = Field<UltraToolbarsManager>(form, "ultraToolbarsManager1").Tools;
            // Asserted inside Ui so the tool state is read on the UI thread.
            Ui(form, () => Assert.All(new[] { "ActivateReview", "ActivateReports", "ActivateExtract", "ActivateImport" }, key => Assert.True(tools[key].SharedProps.Enabled, key)));
            // The run is read back from the server's Runs folder and must hold every item
            // captured.
            using (var s = File.OpenRead(Path.Combine(ServerFolder, "Runs", runId + ".xml")))
                Assert.Equal(had + 2, ((CaptureRun)new XmlSerializer(typeof(CaptureRun)).Deserialize(s)).GetAllItems().Count());
        }

        [Fact]
        public void AVirtualItemIsAddedToTheCapturedRun()
        {
            app.Run(AVirtualItemIsAddedToTheCapturedRunSteps);
        }

        private static void AVirtualItemIsAddedToTheCapturedRunSteps()
        {
            BranchForm form = MainWindow();
            BranchCaptureControl capture = form.CaptureControl;
            int had = form.Manager.Run == null ? 0 : form.Manager.Run.Items.Count;
            Load(">555>\tDBCR=Debit\tAmount=250");
            Click(form, "Capture");
            WaitFor(() => form.Manager.Run != null && form.Manager.Run.Items.Count == had + 1);
            Click(form, "Capture");
            WaitFor(() => !capture.ViewController.CaptureModeActive);

            // Once the scanner has stopped, the user answers the virtual-item window: a credit Deposit slip, appended to the run.
            WaitFor(() => Field<UltraToolbarsManager>(form, "ultraToolbarsManager1").Tools["VirtualItem"].SharedProps.Enabled && !form.Manager.Device.Capturing);
            Click(form, "VirtualItem");
            var ask = Form<VirtualItemForm>();
            Ui(ask, () =>
            {
                // Filled through the window's private controls: item type Deposit, Credit in the
                // first field, the amount, append, and then OK as the user presses it.
                Field<ComboBox>(ask, "itemTypeComboBox").SelectedItem = "Deposit";
                Field<DataGridView>(ask, "fieldsGrid").Rows[0].Cells[1].Value = "Credit";
                Field<TextBox>(ask, "amountTextBox").Text = "250.00";
                Field<RadioButton>(ask, "appendRadioButton").Checked = true;
                Field<Button>(ask, "okButton").PerformClick();
            });
            WaitFor(() => form.Manager.Run.Items.Count == had + 2);
            // Because it is appended, the virtual item follows the cheque at index had + 1.
            var added = Assert.IsType<VirtualItem>(form.Manager.Run.Items[had + 1]);
            Assert.Equal("Deposit", added.ItemTypeName);
            Assert.Equal(AmountType.Credit, added.AmountType);
            // The grid sits in a private field of the run control's private gridControl, and its
            // row count and Tag are read on the UI thread at each poll.
            var grid = Field<DataGridView>(Field<object>(capture.RunControl, "gridControl"), "Grid");
            WaitFor(() =>
            {
                bool shown = false;
                Ui(form, () => shown = grid.Rows.Count == had + 2 && grid.Rows[had + 1].Tag == added);
                return shown;
            });
            // No visible message box, so the item went in without a complaint.
            Assert.Empty(Application.OpenForms.OfType<Syrinex.Gui.Forms.GenericMessageBoxForm>().Where(f => f.Visible));

            // The slip balances the cheque.
            Submit(form);
        }

        [Fact]
        public void ExtractWritesEngineRunsToAProtectedFile()
        {
            app.Run(ExtractWritesEngineRunsToAProtectedFileSteps);
        }

        private static void ExtractWritesEngineRunsToAProtectedFileSteps()
        {
            BranchForm form = MainWindow();
            // A run written straight into the server's Runs folder, for extraction to find.
            var run = new CaptureRun { BranchName = "Main" };
            Directory.CreateDirectory(Path.Combine(ServerFolder, "Runs"));
            using (var s = File.Create(Path.Combine(ServerFolder, "Runs", run.Id + ".xml")))
                new XmlSerializer(typeof(CaptureRun)).Serialize(s, run);
            string zip = Path.Combine(Root, "extract.zip");

            Click(form, "ActivateExtract");
            WaitFor(() => form.ActiveControlPane is UI.ExtractControl, 60, () => "pane " + form.ActiveControlPane);
            Click(form, "ExtractNew");
            var ask = Form<CreateProtectedFileForm>();
            Ui(ask, () =>
            {
                ask.FileName = zip;
                // The password and its confirmation must match; pw is used again to open the file
                // at the end.
                Field<TextBox>(ask, "passwordTextBox").Text = Field<TextBox>(ask, "confirmTextBox").Text = "pw";
                Field<Button>(ask, "okButton").PerformClick();
            });
            // The controller comes from the form's private extract pane.
            var controller = Field<ExtractionController>(Field<object>(form, "_extractControl"), "Controller");
            // The run must reach Ready in the source list before extraction; on timeout the
            // message lists source states, destination count, the zip, the file and the engine's
            // run ids.
            WaitFor(() => controller.Source.Any(r => r.Id == run.Id && r.State.Current == RunStates.Ready), 60, () => "source " + string.Join(",", controller.Source.Select(r => r.Id + ":" + r.State.Current)) + " dest " + controller.Destination.Count + " zip " + (Field<object>(controller, "Zip") != null) + " file " + File.Exists(zip) + " run " + run.Id + " ids " + string.Join(",", form.Manager.Adapter.GetAvailableRunIds()));
            Click(form, "ExtractExtract");
            WaitFor(() => controller.Destination.Any(r => r.Id == run.Id && r.State.Current == RunStates.Completed), 60, () => "dest " + string.Join(",", controller.Destination.Select(r => r.Id + ":" + r.State.Current)));
            // The working box closes when every ready run is extracted; then the user closes the file.
            WaitFor(() => !Application.OpenForms.OfType<UI.WorkerOpForm>().Any());
            Click(form, "ExtractClose");
            // Closing the file empties the destination list.
            WaitFor(() => controller.Destination.Count == 0, 60, () => "dest left " + controller.Destination.Count);
            // Opened again with the same password, the file must hold the run.
            using (var file = new CaptureRunZipFile(zip, "pw"))
                Assert.Equal(run.Id, file.GetRun(run.Id).Instance.Id);
        }

        /// <summary>The import pane, with the file picked as the user picks it in the open dialog.</summary>
        private class PickedFileImportControl : UI.ImportControl
        {
            public CaptureRunZipInfo Picked;
            /// <summary>
            /// Returns Picked whether a new or an existing file is asked for, so no open dialog is
            /// shown.
            /// </summary>
            public override CaptureRunZipInfo AskZipFile(bool newFile) { return Picked; }
        }

        [Fact]
        public void ImportRegistersTheRunsOfAFileWithTheEngineAndListsUnreadableOnes()
        {
            app.Run(ImportRegistersTheRunsOfAFileWithTheEngineAndListsUnreadableOnesSteps);
        }

        private static void ImportRegistersTheRunsOfAFileWithTheEngineAndListsUnreadableOnesSteps()
        {
            BranchForm form = MainWindow();
            var run = new CaptureRun { BranchName = "Main" };
            string zip = Path.Combine(Root, "import.zip");
            // The zip holds the run, added through CaptureRunZipFile, and an entry that is not a
            // run, added with Ionic.Zip, which the import must list as unreadable.
            using (var file = new CaptureRunZipFile(zip, "pw"))
                file.AddRun(run);
            using (var zf = Ionic.Zip.ZipFile.Read(zip))
            {
                zf.AddEntry("broken.xml", "<not-a-run/>");
                zf.Save();
            }
            PickedFileImportControl screen = null;
            ImportController controller = null;
            // The screen and controller are built on the UI thread, and OnOpenFileRequested then
            // reads the picked file.
            Ui(form, () =>
            {
                screen = new PickedFileImportControl { Picked = new CaptureRunZipInfo { FileName = zip, Password = "pw" } };
                controller = new ImportController(new CEImportRepository(form.Manager.Adapter), screen, new UI.UIDispatcher(form));
                screen.OnOpenFileRequested(false);
            });
            // Exactly one source entry besides the run must exist, the broken one, in the Error
            // state.
            Assert.Equal(RunStates.Error, controller.Source.Single(r => r.Id != run.Id).State.Current);
            Ui(form, screen.OnProcessRequested);
            Assert.Equal(run.Id, controller.Destination.Single().Id);
            // Processing registers the run with the engine, which writes it to the server's
            // Registered folder.
            Assert.True(File.Exists(Path.Combine(ServerFolder, "Registered", run.Id + ".xml")));
        }

        [Fact]
        public void SelectBranchChangesTheBranchOnTheStatusBar()
        {
            app.Run(SelectBranchChangesTheBranchOnTheStatusBarSteps);
        }

        private static void SelectBranchChangesTheBranchOnTheStatusBarSteps()
        {
            BranchForm form = MainWindow();
            // PerformSelectBranch opens a modal window, so it is started asynchronously.
            UiAsync(form, () => typeof(BranchForm).GetMethod("PerformSelectBranch", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
            var select = Form<BranchSelectionForm>();
            Ui(select, () =>
            {
                // East in group North, one of the branches WriteConfiguration defines.
                select.SetSelectionByName("North", "East");
                select.DialogResult = DialogResult.OK;
            });
            WaitFor(() => form.GetStatusPanel(StatusPanel.Branch).Text == "East");
            // DefaultBranchName is static in the program's domain and stays East for later steps,
            // so tests that build inbox paths from it follow whatever branch is current.
            Assert.Equal("East", CaptureRun.DefaultBranchName);
            Assert.True(form.CaptureControl.ConfirmProcessingDateChange);
        }

        [Fact]
        public void StatusBarShowsTheEngineAndTheMessageCountAndSupportLinkIsSet()
        {
            app.Run(StatusBarShowsTheEngineAndTheMessageCountAndSupportLinkIsSetSteps);
        }

        private static void StatusBarShowsTheEngineAndTheMessageCountAndSupportLinkIsSetSteps()
        {
            BranchForm form = MainWindow();
            // The inbox folder is named after the current branch.
            string inbox = Directory.CreateDirectory(Path.Combine(ServerFolder, "Messages", "ToBranch", CaptureRun.DefaultBranchName)).FullName;
            File.WriteAllText(Path.Combine(inbox, Guid.NewGuid() + ".xml"), "<MessageTransmission />");
            var messages = Field<UltraToolbarsManager>(form, "ultraToolbarsManager1").Tools["ActivateMessages"].SharedProps;
            // As the engine poll does it (the poll's own timer may have counted just before the message came).
            WaitFor(() =>
            {
                // Setting the engine status on the UI thread recounts the messages, so each poll
                // can see the new one.
                Ui(form, () => form.SetEngineStatus(form.Manager.IsConnectionAvailable()));
                return messages.Caption == "&Messages (1)";
            }, 20, () => messages.Caption);
            Assert.True(form.StatusBar.EngineAvailable);
            var support = Field<UltraToolbarsManager>(form, "ultraToolbarsManager1").Tools["Support"].SharedProps;
            Assert.True(support.Enabled);
            // The caption is the SupportLinkText that WriteConfiguration sets.
            Assert.Equal("Help desk", support.Caption);
            Ui(form, () => form.SetStatusUnavailable());
            Assert.False(form.StatusBar.EngineAvailable);
            // Removing the message keeps it out of the counts later tests take.
            foreach (string f in Directory.GetFiles(inbox))
                File.Delete(f);
        }
        [Fact]
        public void MessagesReportsAndReviewPanesShowWhatTheEngineHolds()
        {
            app.Run(MessagesReportsAndReviewPanesShowWhatTheEngineHoldsSteps);
        }

        private static void MessagesReportsAndReviewPanesShowWhatTheEngineHoldsSteps()
        {
            BranchForm form = MainWindow();
            string inbox = Directory.CreateDirectory(Path.Combine(ServerFolder, "Messages", "ToBranch", CaptureRun.DefaultBranchName)).FullName;
            string message = Path.Combine(inbox, Guid.NewGuid() + ".xml");
            using (var s = File.Create(message))
                new XmlSerializer(typeof(Syrinex.Direct.Messaging.MessageTransmission)).Serialize(s,
                    new Syrinex.Direct.Messaging.MessageTransmission(new Syrinex.Direct.Messaging.Message { BranchName = CaptureRun.DefaultBranchName }));
            Ui(form, () => form.SetEngineStatus(true));
            Click(form, "ActivateMessages");
            WaitFor(() => form.ActiveControlPane is ImageRescanRequestControl, 20, () => "pane " + form.ActiveControlPane);
            var messages = (ImageRescanRequestControl)form.ActiveControlPane;
            // The single row is the message just written, which is deleted once it shows.
            WaitFor(() => messages.Grid.Rows.Count == 1, 20, () => "rows " + messages.Grid.Rows.Count);
            File.Delete(message);

            // A run the engine holds for today and this branch: the example's Daily report lists it, its row opens the
            // report's sub-report of its items, and the review pane's search finds it.
            var held = new CaptureRun { BranchName = CaptureRun.DefaultBranchName, ProcessingDate = DateTime.Today };
            held.Groups.Add(new Transaction());
            held.Groups[0].Items.Add(new PhysicalItem { RawMicr = ">777>", CaptureSequence = 7 });
            // The run file goes in the server's Runs folder, named by its Id.
            using (var s = File.Create(Path.Combine(Directory.CreateDirectory(Path.Combine(ServerFolder, "Runs")).FullName, held.Id + ".xml")))
                new XmlSerializer(typeof(CaptureRun)).Serialize(s, held);
            Click(form, "ActivateReports");
            WaitFor(() => form.ActiveControlPane is ReportsControl);
            var reports = (ReportsControl)form.ActiveControlPane;
            WaitFor(() => Field<ComboBox>(reports, "reportComboBox").Items.Contains("Daily"));
            // Generate is clicked asynchronously, and the wait looks for the held run's Id in the
            // report's DataTable.
            UiAsync(form, () => Field<Button>(reports, "generateButton").PerformClick());
            var runs = Field<DataGridView>(reports, "reportGrid");
            WaitFor(() => runs.DataSource is System.Data.DataTable t && t.Rows.Cast<System.Data.DataRow>().Any(r => held.Id.Equals(r["Id"])));
            // The grid shows rows in the DataTable's DefaultView order, so the row index comes
            // from the view and not from the table.
            int row = ((System.Data.DataTable)runs.DataSource).DefaultView.Cast<System.Data.DataRowView>().ToList().FindIndex(r => held.Id.Equals(r["Id"]));
            // The private double-click handler is called for column 0 of that row to open the
            // sub-report.
            UiAsync(form, () => typeof(ReportsControl).GetMethod("reportGrid_CellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(reports, new object[] { runs, new DataGridViewCellEventArgs(0, row) }));
            // The sub-report must list the run's one item, whose RawMicr is >777>.
            WaitFor(() => Field<DataGridView>(reports, "subReportGrid").DataSource is System.Data.DataTable t && t.Rows.Count == 1 && (string)t.Rows[0]["RawMicr"] == ">777>");
            Click(form, "ActivateReview");
            WaitFor(() => form.ActiveControlPane is CaptureRunCollectionReviewControl);
            var review = (CaptureRunCollectionReviewControl)form.ActiveControlPane;
            // A search with the pane's default criteria must list the held run.
            UiAsync(form, () => Field<Button>(review, "searchButton").PerformClick());
            WaitFor(() => review.Runs != null && review.Runs.Any(r => r.Id == held.Id));
            // Ends on the capture pane, the state MainWindow leaves for the next test.
            Click(form, "ActivateCapture");
            WaitFor(() => form.ActiveControlPane == form.CaptureControl);
        }

        [Fact]
        public void RescanningAnItemFromAMessageReplacesItsImagesAndAnswersTheRequest()
        {
            app.Run(RescanningAnItemFromAMessageReplacesItsImagesAndAnswersTheRequestSteps);
        }

        private static void RescanningAnItemFromAMessageReplacesItsImagesAndAnswersTheRequestSteps()
        {
            BranchForm form = MainWindow();
            // A run the engine holds, with a 60 pixel wide image of its item, and the request to rescan that item.
            var item = new PhysicalItem { RawMicr = ">555>", CaptureSequence = 5 };
            var run = new CaptureRun { BranchName = CaptureRun.DefaultBranchName };
            run.Groups.Add(new Transaction());
            run.Groups[0].Items.Add(item);
            using (var s = File.Create(Path.Combine(Directory.CreateDirectory(Path.Combine(ServerFolder, "Runs")).FullName, run.Id + ".xml")))
                new XmlSerializer(typeof(CaptureRun)).Serialize(s, run);
            using (var b = new Bitmap(60, 30))
            {
                // The path LocalFileImageProvider gives for the item's front grayscale image under
                // ServerFolder, where the held 60-pixel image is stored.
                string held = new Syrinex.Direct.Imaging.LocalFileImageProvider(run.Id, run.ProcessingDate) { BaseDirectory = ServerFolder }.GetPath(ImageType.FrontGrayscale, item);
                Directory.CreateDirectory(Path.GetDirectoryName(held));
                b.Save(held, System.Drawing.Imaging.ImageFormat.Tiff);
            }
            // The request names the item, and its Id is matched later against the answer's
            // UpdateId.
            var request = new Syrinex.Direct.Messaging.RescanRequest { Item = item, BranchName = CaptureRun.DefaultBranchName };
            string inbox = Directory.CreateDirectory(Path.Combine(ServerFolder, "Messages", "ToBranch", CaptureRun.DefaultBranchName)).FullName;
            using (var s = File.Create(Path.Combine(inbox, Guid.NewGuid() + ".xml")))
                new XmlSerializer(typeof(Syrinex.Direct.Messaging.MessageTransmission)).Serialize(s, new Syrinex.Direct.Messaging.MessageTransmission(request));

            Ui(form, () => form.SetEngineStatus(true));
            Click(form, "ActivateMessages");
            WaitFor(() => form.ActiveControlPane is ImageRescanRequestControl);
            var messages = (ImageRescanRequestControl)form.ActiveControlPane;
            WaitFor(() => messages.Grid.Rows.Count == 1);
            // Makes the request row current before scanning.
            Ui(messages, () => messages.Grid.CurrentCell = messages.Grid.Rows[0].Cells[0]);
            // The rescanned cheque gets Load's 120-pixel-wide image, which differs from the
            // 60-pixel held one.
            Load(">555>");
            ClickMenu(form, "&Scan");
            // Scanning must load the held run and mark the item's image for replacement.
            WaitFor(() => form.Manager.Run != null && form.Manager.Run.Id == run.Id && form.Manager.Run.Items[item.Id].ReplaceImage);
            ClickMenu(form, "&Complete");
            WaitFor(() => messages.Grid.Rows.Count == 0);

            // The answer sent to the engine carries the rescanned cheque's image (120 pixels wide), not the one it held.
            var answer = Directory.GetFiles(Path.Combine(ServerFolder, "Messages"), "*.xml")
                .Select(f => { using (var s = File.OpenRead(f)) return (Syrinex.Direct.Messaging.MessageTransmission)new XmlSerializer(typeof(Syrinex.Direct.Messaging.MessageTransmission)).Deserialize(s); })
                .Select(t => t.Content).OfType<Syrinex.Direct.Messaging.RescanRequestCompleteMessage>().Single(m => m.UpdateId == request.Id);
            // The answer comes from files directly in the Messages folder, not its ToBranch
            // subfolders, and must be the only completion whose UpdateId is the request's Id.
            var front = answer.RescanMessage.Images.First(i => i.ItemGuid == item.Id && i.ImageType == ImageType.FrontGrayscale);
            using (var image = Image.FromStream(new MemoryStream(front.ImageData)))
                Assert.Equal(120, image.Width);

            Click(form, "ActivateCapture");
            // Waits for the capture pane with no run loaded, the state the next test expects.
            WaitFor(() => form.ActiveControlPane == form.CaptureControl && form.Manager.Run == null);
        }

        /// <summary>Clicks the shown menu entry with this caption, as the user does.</summary>
        private static void ClickMenu(Form form, string caption)
        {
            // Declared before it is assigned so the lambda can call itself for drop-down items; it
            // flattens a tool strip's items at every depth.
            Func<ToolStripItemCollection, IEnumerable<ToolStripItem>> all = null;
            all = items => items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem ? all(((ToolStripDropDownItem)i).DropDownItems) : Enumerable.Empty<ToolStripItem>()));
            // Only ToolStrips in the toolbar dock areas are searched; the first available item
            // with the caption is clicked asynchronously, since a click may open a window.
            UiAsync(form, () => form.Controls.OfType<UltraToolbarsDockArea>().SelectMany(a => a.Controls.OfType<ToolStrip>())
                .SelectMany(t => all(t.Items)).First(i => i.Text == caption && i.Available).PerformClick());
        }

        [Fact]
        public void AnIdleRunGetsTheAutoSubmitWarning()
        {
            app.Run(AnIdleRunGetsTheAutoSubmitWarningSteps);
        }

        private static void AnIdleRunGetsTheAutoSubmitWarningSteps()
        {
            // Auto-submit all day after no idle minutes, as the engine's configuration gives it at the next login.
            WriteConfiguration(c =>
            {
                // Zero idle minutes and a window covering the whole day make any stopped run idle
                // at once.
                var settings = c.BranchProfile.BranchClientSettings;
                settings.AutoSubmitEnabled = true;
                settings.AutoSubmitIdleMinutes = 0;
                settings.AutoSubmitWarningSeconds = 30;
                settings.AutoSubmitStartTime = TimeSpan.Zero;
                settings.AutoSubmitEndTime = new TimeSpan(23, 59, 59);
            });
            BranchForm form;
            // The configuration is restored in finally, so later logins get the defaults even if
            // this login fails.
            try
            {
                // The program reads its configuration at login, so the teller logs out and in
                // again, and logging out also closes any run still loaded.
                LogOut(MainWindow());
                form = LogIn(Teller);
            }
            finally
            {
                WriteConfiguration(c => { });
            }
            Register(form);
            // The settings object the form has loaded, so a change to it affects the running
            // program directly.
            var autoSubmit = form.Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings;
            try
            {
                Load(">333>\tDBCR=Debit\tAmount=100", ">444>\tDBCR=Credit\tAmount=100");
                Click(form, "Capture");
                // The new login starts without a run, so exactly two items are expected.
                WaitFor(() => form.Manager.Run != null && form.Manager.Run.Items.Count == 2);
                Click(form, "Capture");
                Guid runId = form.Manager.Run.Id;
                // Stopping capture leaves the run idle, and with zero idle minutes the warning
                // window appears.
                var warning = Form<UI.AutoSubmitWarningForm>();
                // Cancel, with the next tick's warning turned off in the same step.
                Ui(warning, () => { autoSubmit.AutoSubmitEnabled = false; Field<Button>(warning, "btnCancel").PerformClick(); });
                WaitFor(() => warning.IsDisposed || !warning.Visible);
                // The run is still loaded with the same Id, so cancelling kept it from being
                // submitted.
                Assert.Equal(runId, form.Manager.Run.Id);
            }
            finally
            {
                // Auto-submit is turned off again even when a step fails, so the shared program
                // doesn't submit runs during later tests.
                Ui(form, () => autoSubmit.AutoSubmitEnabled = false);
            }
            // Submitted by hand so the next test starts without this run.
            Submit(form);
        }
    }
}
