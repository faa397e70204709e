/*
 * Tests the installer two ways: as a separate mono process in silent mode, and in-process as the
 * wizard. The silent tests check its exit code, printed log, installed files and results log. In
 * the wizard tests, timed steps on the UI thread walk the pages. Each test gets its own temp root,
 * and the shipped InstallerConfiguration.xml is copied there with at most one text replacement, to
 * switch on demo mode or make a component fail. Parallel test runs are turned off for the
 * assembly, and every constructor sets the process-wide current directory to the bin folder.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DirectInstaller;
using Infragistics.Win.UltraWinListView;
using Syrinex.Gui.Wizard.Controls;
using Syrinex.Install;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DirectInstallerTests
{
	private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
	/// <summary>
	/// Unique per test, as xUnit creates a new class instance for each test; the N format gives 32
	/// hex digits with no hyphens.
	/// </summary>
	private readonly string _root = Path.Combine(Path.GetTempPath(), "directinstaller-tests-" + Guid.NewGuid().ToString("N"));

	public DirectInstallerTests()
	{
		Directory.CreateDirectory(_root);
		// Relative paths used below, such as the ControlResource.xml given to the wizard, then
		// resolve against the bin folder.
		Directory.SetCurrentDirectory(Bin);
	}

	/// <summary>
	/// The test never creates this folder; only an install does, and the demo-mode test asserts it
	/// is still absent afterwards.
	/// </summary>
	private string Install => Path.Combine(_root, "home", "SyrinexDirect");

	/// <summary>The shipped example configuration, changed as given, in a lower-case path.</summary>
	private string Config(string from = null, string to = null)
	{
		string xml = File.ReadAllText(Path.Combine(Bin, "InstallerConfiguration.xml"));
		string path = Path.Combine(_root, "installerconfiguration.xml");
		// String.Replace changes every occurrence; a from text that is not in the file leaves the
		// copy unchanged with no error.
		File.WriteAllText(path, from == null ? xml : xml.Replace(from, to));
		return path;
	}

	/// <summary>Runs the program in its folder as the README's start command does, with no input; its temp folder (log and results) is the test's.</summary>
	private string Run(out int exitCode, params string[] args)
	{
		// The arguments are joined with single spaces and not quoted, so each reaches the program
		// as one argument only if it holds no space.
		var info = new ProcessStartInfo("mono", "DirectInstaller.exe " + string.Join(" ", args))
		{
			WorkingDirectory = Bin, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true
		};
		// Makes Mono match file paths without regard to case.
		info.EnvironmentVariables["MONO_IOMAP"] = "all";
		// Mono takes the temp folder from TMPDIR, so the install log and results file land in
		// _root, where the silent test reads them.
		info.EnvironmentVariables["TMPDIR"] = _root;
		using (Process process = Process.Start(info))
		{
			// Closing standard input gives the program end of input at once, so a console read
			// returns instead of waiting.
			process.StandardInput.Close();
			// Output is read to the end before WaitForExit; waiting first could hang once the
			// program fills the output pipe.
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			exitCode = process.ExitCode;
			return output;
		}
	}

	[Fact]
	public void SilentInstallInstallsTheComponentsPrintsTheLogAndWritesTheResults()
	{
		// Arguments come in three forms: the bare word noui, PathToConfigFile: with a colon, and
		// Name=value pairs that set configuration parameters such as ServerName.
		string output = Run(out int code, "noui", "PathToConfigFile:" + Config(), "ServerName=db1", "InstallPath=" + Install);

		Assert.Equal(0, code);
		Assert.Contains("Set the value of config parameter ServerName to db1", output);
		Assert.Contains("Install for component Help finished. Result = Success", output);
		Assert.Contains("value=\"db1\"", File.ReadAllText(Path.Combine(Install, "Syrinex.Direct.config")));
		Assert.True(File.Exists(Path.Combine(Install, "Help.zip")));
		// Only the file name of the logger's path is kept and joined to _root, because TMPDIR
		// moved the temp folder there.
		XElement results = XDocument.Load(Path.Combine(_root, Path.GetFileName(InstallLogger.LogFilePath))).Root;
		// One result per component, in install order: Files, Settings, Help.
		Assert.Equal(new[] { "Files:Success", "Settings:Success", "Help:Success" },
			results.Descendants("InstallLogResult").Select(r => r.Attribute("name").Value + ":" + r.Attribute("result").Value));
	}

	[Fact]
	public void SilentInstallExitsWithOneWhenTheConfigurationCannotBeReadOrAComponentFails()
	{
		// An unknown component type makes the configuration unreadable, so the run ends with exit
		// code 1.
		string output = Run(out int code, "noui", "PathToConfigFile:" + Config("<Type>Zip</Type>", "<Type>Unknown</Type>"));

		Assert.Equal(1, code);
		Assert.Contains("Could not load configuration file", output);

		// A missing source file makes the Settings component fail, and the exit code is 1.
		output = Run(out code, "noui", "PathToConfigFile:" + Config("Source=\"Syrinex.Direct.config\"", "Source=\"missing.config\""), "InstallPath=" + Install);
		Assert.Contains("Install for component Settings finished. Result = Failed", output);
		Assert.Equal(1, code);
	}

	/// <summary>
	/// Shows the wizard and plays the steps on its UI thread, in turn: a step returns false while its page is not ready.
	/// A second timer ends a wizard that is stuck, also in a message box (Mono fires no timer inside its own Tick).
	/// </summary>
	private static void Play(MainForm form, params Func<bool>[] steps)
	{
		// Index of the next step; it moves on only when that step returns true, so a step whose
		// page is not ready is called again on the next tick.
		int step = 0;
		Exception error = null;
		// Every 50 ms the main timer calls the current step; the watchdog fires once, after 60
		// seconds.
		var timer = new Timer { Interval = 50 };
		var watchdog = new Timer { Interval = 60000 };
		timer.Tick += (s, e) =>
		{
			try
			{
				// Once the watchdog has set an error, the next tick closes the wizard, which ends
				// Application.Run.
				if (error != null) form.Close();
				else if (steps[step]() && ++step == steps.Length) timer.Stop();
			}
			catch (Exception ex)
			{
				// A failed assert inside a step lands here: the error is kept, ticking stops, and
				// closing the form ends Application.Run.
				error = ex;
				timer.Stop();
				form.Close();
			}
		};
		watchdog.Tick += (s, e) =>
		{
			watchdog.Stop();
			// Every open form other than the wizard, such as a message box, is named in the error
			// and cancelled, which ends its modal loop so the main timer can tick again and close
			// the wizard.
			Form[] open = Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray();
			error = new TimeoutException("Step not reached; open: " + string.Join(", ", open.Select(f => f.Text)));
			foreach (Form f in open) f.DialogResult = DialogResult.Cancel;
		};
		timer.Start();
		watchdog.Start();
		// Blocks on this thread's message loop until the wizard closes; every step runs inside it.
		Application.Run(form);
		timer.Dispose();
		watchdog.Dispose();
		// The message names the index of the step that was waiting, with the assert failure or
		// timeout as inner exception.
		if (error != null) throw new Exception("Step " + step + " failed", error);
		// Also fails when the wizard closed before every step had run.
		Assert.Equal(steps.Length, step);
	}

	private static MainForm Wizard(string config)
	{
		MainForm form = new MainForm();
		// Set before the form is shown; ControlResource.xml is a relative name and so is read from
		// the bin folder made current by the constructor.
		form.Controller.ConfigurationFile = config;
		form.Controller.ResourceFile = "ControlResource.xml";
		return form;
	}

	/// <summary>
	/// Without a name, returns the first control of type T in depth-first order; with one,
	/// Controls.Find searches all descendants. First throws when nothing matches.
	/// </summary>
	private static T Find<T>(Control parent, string name = null) where T : Control =>
		name == null ? All(parent).OfType<T>().First() : parent.Controls.Find(name, true).OfType<T>().First();

	/// <summary>
	/// Each child comes before its own descendants, giving a pre-order walk of the whole control
	/// tree.
	/// </summary>
	private static Control[] All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();

	/// <summary>
	/// Pages are told apart by class name; no current page counts as not being on the page.
	/// </summary>
	private static bool On(MainForm form, string page) => form.Controller.CurrentPage != null && form.Controller.CurrentPage.GetType().Name == page;

	private static string Title(MainForm form) => Find<Label>(form, "labelSection").Text;

	private static string Description(MainForm form) => Find<PageDescription>(form.Controller.CurrentPage.PageControl, "pageDescription").Description;

	private static Button Next(MainForm form) => Find<Button>(form, "buttonNext");

	/// <summary>Saves what the screen shows of the form into the test output folder.</summary>
	private static void Screenshot(Form form, string name)
	{
		// Pumps the message loop ten times, 30 ms apart, so the page is painted; CopyFromScreen
		// copies screen pixels, so the form has to be visible and uncovered.
		for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(30); }
		form.Refresh();
		using (var bitmap = new Bitmap(form.Width, form.Height))
		{
			using (Graphics g = Graphics.FromImage(bitmap)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
			bitmap.Save(Path.Combine(Bin, name + ".png"), ImageFormat.Png);
		}
	}

	[Fact]
	public void WizardWalksEveryPageValidatesInstallsTheChosenComponentsAndShowsTheResult()
	{
		MainForm form = Wizard(Config());
		string refused = null;
		TextBox installPath = null;
		Play(form,
			() => On(form, "WelcomePage") && Title(form) == "Welcome" && Description(form).StartsWith("This wizard installs") && Click(Next(form)),
			() =>
			{
				if (!On(form, "LicensePage")) return false;
				Assert.Contains("SOFTWARE LICENCE AGREEMENT", Find<TextBox>(form.Controller.CurrentPage.PageControl).Text);
				// Next stays disabled until the licence check box is ticked.
				Assert.False(Next(form).Enabled);
				Find<CheckBox>(form.Controller.CurrentPage.PageControl).Checked = true;
				return Click(Next(form));
			},
			() => On(form, "QualificationPage") && Title(form) == "System Check" &&
				Find<UltraListView>(form.Controller.CurrentPage.PageControl).Items.Count == 5 && Click(Next(form)),
			() =>
			{
				if (!On(form, "DSIStatusPage")) return false;
				Assert.Equal("Installation Type", Title(form));
				// The next step expects the component page after this choice.
				All(form.Controller.CurrentPage.PageControl).OfType<RadioButton>().Single(r => r.Text == "Customize Installation").Checked = true;
				return Click(Next(form));
			},
			() =>
			{
				if (!On(form, "ComponentPage")) return false;
				UltraListView list = Find<UltraListView>(form.Controller.CurrentPage.PageControl);
				Assert.Equal(new[] { "Program files", "Server settings", "Help files" }, list.Items.Cast<UltraListViewItem>().Select(i => (string)i.Value));
				// Unticking Help leaves two components, which the summary step counts as two list
				// items.
				list.Items.Cast<UltraListViewItem>().Single(i => i.Key == "Help").CheckState = CheckState.Unchecked;
				return Click(Next(form));
			},
			() =>
			{
				if (!On(form, "DSIConfigurationPage")) return false;
				Control[] rows = Find<TableLayoutPanel>(form.Controller.CurrentPage.PageControl, "tableLayoutPanel1").Controls.Cast<Control>().ToArray();
				Assert.Equal(new[] { "Server name", "Install folder" }, rows.OfType<Label>().Select(l => l.Text));
				installPath = rows.OfType<TextBox>().Last();
				// The install folder starts empty, so the Next click below is refused with a
				// message box, handled by the next step.
				Assert.Equal("", installPath.Text);
				return Click(Next(form));
			},
			() =>
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text.StartsWith("Invalid Parameter"));
				if (box == null) return false;
				refused = box.Text;
				// The box is closed by setting its DialogResult from a posted call that runs after
				// this tick has returned.
				box.BeginInvoke(new MethodInvoker(() => box.DialogResult = DialogResult.OK));
				return true;
			},
			() =>
			{
				// Waits until the message box is gone and the page can go back again before
				// filling in the folder.
				if (!Find<Button>(form, "buttonBack").Enabled || Application.OpenForms.Count > 1) return false;
				Assert.True(On(form, "DSIConfigurationPage"));
				installPath.Text = Install;
				// Saved as configuration-page.png in the bin folder, which the last assert checks
				// is not empty.
				Screenshot(form, "configuration-page");
				return Click(Next(form));
			},
			() => On(form, "SummaryPage") && Next(form).Text == "Install" &&
				Find<UltraListView>(form.Controller.CurrentPage.PageControl).Items.Count == 2 && Click(Next(form)),
			() => On(form, "DSIInstallPage") && Next(form).Enabled && Click(Next(form)),
			() =>
			{
				if (!On(form, "DSIFinishPage")) return false;
				Assert.Equal("The installation completed successfully.", Find<Label>(form.Controller.CurrentPage.PageControl, "labelInstallResult").Text);
				Assert.Equal("View Log", Find<Button>(form.Controller.CurrentPage.PageControl, "buttonViewLog").Text);
				Assert.Equal("Finish", Next(form).Text);
				return Click(Next(form));
			});

		Assert.Equal("Invalid Parameter: Install folder", refused);
		// Exactly one tier, App, remains selected after the customized choices.
		Assert.Equal("App", form.Controller.Data.SelectedTiers.Single().Name);
		// The server name was left as shown, so the written configuration holds localhost.
		Assert.Contains("value=\"localhost\"", File.ReadAllText(Path.Combine(Install, "Syrinex.Direct.config")));
		// Help was unticked, so its zip was not installed.
		Assert.False(File.Exists(Path.Combine(Install, "Help.zip")));
		Assert.True(new FileInfo(Path.Combine(Bin, "configuration-page.png")).Length > 0);
	}

	[Fact]
	public void WizardInDemoModeWalksEveryPageWithoutInstalling()
	{
		// With DemoMode true the wizard walks every page and reports success, yet nothing is
		// written, so the install folder never appears.
		MainForm form = Wizard(Config("Name=\"DemoMode\" Value=\"false\"", "Name=\"DemoMode\" Value=\"true\""));
		Play(form,
			() => On(form, "WelcomePage") && Click(Next(form)),
			() => On(form, "LicensePage") && (Find<CheckBox>(form.Controller.CurrentPage.PageControl).Checked = true) && Click(Next(form)),
			() => On(form, "QualificationPage") && Click(Next(form)),
			() => On(form, "DSIStatusPage") && Click(Next(form)),
			() => On(form, "DSIConfigurationPage") && Fill(Find<TableLayoutPanel>(form.Controller.CurrentPage.PageControl, "tableLayoutPanel1"), Install) && Click(Next(form)),
			() => On(form, "SummaryPage") && Click(Next(form)),
			() => On(form, "DSIInstallPage") && Next(form).Enabled && Click(Next(form)),
			() => On(form, "DSIFinishPage") && Find<Label>(form.Controller.CurrentPage.PageControl, "labelInstallResult").Text == "The installation completed successfully." && Click(Next(form)));

		Assert.False(Directory.Exists(Install));
	}

	[Fact]
	public void WizardReportsAFailedComponentThoughALaterOneSucceeds()
	{
		// The Settings source is missing, so the finish page reports failure, yet the later Help
		// component is still installed.
		MainForm form = Wizard(Config("Source=\"Syrinex.Direct.config\"", "Source=\"missing.config\""));
		Play(form,
			() => On(form, "WelcomePage") && Click(Next(form)),
			() => On(form, "LicensePage") && (Find<CheckBox>(form.Controller.CurrentPage.PageControl).Checked = true) && Click(Next(form)),
			() => On(form, "QualificationPage") && Click(Next(form)),
			() => On(form, "DSIStatusPage") && Click(Next(form)),
			() => On(form, "DSIConfigurationPage") && Fill(Find<TableLayoutPanel>(form.Controller.CurrentPage.PageControl, "tableLayoutPanel1"), Install) && Click(Next(form)),
			() => On(form, "SummaryPage") && Click(Next(form)),
			() => On(form, "DSIInstallPage") && Next(form).Enabled && Click(Next(form)),
			() =>
			{
				if (!On(form, "DSIFinishPage")) return false;
				Assert.Equal("The installation failed. See the log for details.", Find<Label>(form.Controller.CurrentPage.PageControl, "labelInstallResult").Text);
				return Click(Next(form));
			});

		Assert.True(File.Exists(Path.Combine(Install, "Help.zip")));
	}

	private static bool Fill(TableLayoutPanel rows, string installPath)
	{
		// The last text box of the table is the install folder, as the first wizard test shows;
		// returning true lets the call sit inside an && step.
		rows.Controls.OfType<TextBox>().Last().Text = installPath;
		return true;
	}

	private static bool Click(Button button)
	{
		// Returns true so a click can end an && step, which then counts as done.
		button.PerformClick();
		return true;
	}
}
