/*
 * Starts the branch application once for all tests in the "app" collection and gives those tests
 * helpers to drive it. The constructor writes Users.xml and BranchConfiguration.xml into a new
 * server folder, hosts CaptureEngineService over WCF at the address the client configuration
 * names, and writes BranchSettings.xml. It then runs the program's exe on an STA thread in a
 * second application domain. Tests hand static step methods to Run, which executes them in that
 * domain so that Application.OpenForms and static state are the program's own. The helpers wait
 * for forms, invoke on the UI thread and read private fields by reflection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinToolbars;
using Syrinex.Direct.CaptureServer;
using Syrinex.Direct.CaptureServer.Contract;
using Syrinex.Direct.Client;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using Xunit;
using BranchConfiguration = Syrinex.Direct.DepositGateway.Configuration.BranchConfiguration;
using DeviceConfiguration = Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Syrinex.Direct.Branch.App.Tests
{
    /// <summary>
    /// The branch application started once as its exe (Program.Main, isolate-test) in an application
    /// domain of its own, against the capture server stand-in on 127.0.0.1, with BranchSettings.xml in
    /// a folder of its own. The tests run their steps in that domain (Run) and drive its windows as a
    /// user would.
    /// </summary>
    public class BranchApp : IDisposable
    {
        /// <summary>
        /// Both users share this password and belong to branch Main; the teller gets every
        /// privilege listed below, the clerk only Capture Run_CaptureRun.
        /// </summary>
        public const string Teller = "teller", Clerk = "clerk", Password = "Secret-1";
        /// <summary>
        /// Read from application-domain data, so it resolves in the test domain and, after the
        /// constructor copies it there, in the program's domain as well; ServerFolder and
        /// WriteConfiguration depend on it in both.
        /// </summary>
        public static string Root { get { return (string)AppDomain.CurrentDomain.GetData("root"); } }
        public static string ServerFolder { get { return Path.Combine(Root, "server"); } }
        /// <summary>
        /// Resolved against the current directory when the class is first used; Load empties and
        /// refills this folder for every batch of cheques.
        /// </summary>
        public static readonly string Hopper = Path.GetFullPath("hopper");
        public static readonly string Screenshots = Path.GetFullPath("screenshots");
        private readonly ServiceHost _server;
        private readonly AppDomain _domain;
        /// <summary>
        /// Set by the program thread when ExecuteAssembly throws; Run adds it to a failure message
        /// so a program that ended shows why.
        /// </summary>
        private Exception _mainError;

        public BranchApp()
        {
            // A new folder name for each fixture, so files from earlier runs are never read.
            AppDomain.CurrentDomain.SetData("root", Path.Combine(Path.GetTempPath(), "branchapp" + Guid.NewGuid().ToString("N")));
            // The stand-in is hosted where the program's config points the capture engine.
            string url = ((ClientSection)ConfigurationManager.GetSection("system.serviceModel/client")).Endpoints[0].Address.ToString();

            Directory.CreateDirectory(ServerFolder);
            var privileges = new[] { "Capture Run_CaptureRun", "Capture Run_SubmitRun", "Administrative_ChangeBranch", "Items_InsertVirtualItem",
                "CEUtility_ExportRuns", "CEUtility_ImportRuns", "Administrative_Messages", "Administrative_ReviewRuns", "Administrative_GenerateReports", "Tools_ChangeDeviceId" };
            var users = new List<CaptureServerUser>
            {
                new CaptureServerUser { Name = Teller, Password = Password, Branch = "Main", Privileges = privileges.ToList() },
                new CaptureServerUser { Name = Clerk, Password = Password, Branch = "Main", Privileges = { "Capture Run_CaptureRun" } },
            };
            using (var s = File.Create(Path.Combine(ServerFolder, "Users.xml")))
                new XmlSerializer(typeof(List<CaptureServerUser>)).Serialize(s, users);
            // Written before the host opens, so the first login already finds a configuration.
            WriteConfiguration(c => { });
            _server = new ServiceHost(new CaptureEngineService(ServerFolder), new Uri(url));
            // WCF's default limit on a received message is 64 KB; raising it and the reader quotas
            // to int.MaxValue lets large messages through.
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas.MaxStringContentLength = binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            _server.AddServiceEndpoint(typeof(IBranchCaptureService), binding, "");
            _server.Open();

            // BranchSettings.xml where the program reads it: the common application data folder.
            string common = Directory.CreateDirectory(Path.Combine(Root, "common")).FullName;
            // The template's folder and endpoint are replaced with Root and the hosted url, so the
            // program keeps its files under Root and talks to this host.
            File.WriteAllText(Path.Combine(common, "BranchSettings.xml"), File.ReadAllText("BranchSettings.xml")
                .Replace("/var/tmp/SyrinexBranch", Root).Replace("http://127.0.0.1:8731/CaptureEngine", url));
            // Same base directory and configuration file, so the program loads the same assemblies
            // and endpoint settings.
            _domain = AppDomain.CreateDomain("branch", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile });
            // The new domain has its own data and statics, so root is copied in and
            // SetCommonFolder runs there through DoCallBack; setting ClientDirectories here would
            // change only the test domain.
            _domain.SetData("root", Root);
            _domain.DoCallBack(SetCommonFolder);
            // ExecuteAssembly blocks until Main returns, so it runs on a background thread of its
            // own; the constructor returns while the program is still starting, and the helpers
            // wait for its windows.
            var main = new Thread(() =>
            {
                try { _domain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Syrinex.Direct.Branch.App.exe"), new[] { "isolate-test" }); }
                catch (Exception x) { _mainError = x; }
            }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment on its UI thread.
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
        }

        private static void SetCommonFolder()
        {
            ClientDirectories.Default.CommonApplicationDataLong = Path.Combine(Root, "common");
        }

        /// <summary>Runs a test's steps (a static method) in the program's domain; a failure there fails the test here.</summary>
        public void Run(Action steps)
        {
            // Runner is created in the program's domain and comes back as a proxy, since it
            // derives from MarshalByRefObject; only the type and method names cross, and the
            // method is looked up again on the far side.
            var runner = (Runner)_domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            string failure = runner.Run(steps.Method.DeclaringType.FullName, steps.Method.Name);
            // A null string means the steps returned normally; otherwise the failure text, plus
            // the program's own exception if it has ended, fails the test in this domain.
            Assert.True(failure == null, failure + (_mainError == null ? "" : "\nThe program ended: " + _mainError));
        }

        public class Runner : MarshalByRefObject
        {
            public string Run(string type, string method)
            {
                try
                {
                    // Only static methods, public or not, of types in the test assembly are found,
                    // so steps can't capture locals or instance state.
                    typeof(Runner).Assembly.GetType(type).GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, null);
                    return null;
                }
                catch (TargetInvocationException x)
                {
                    // Invoke wraps exceptions thrown by the steps, and the inner one crosses back
                    // to the test domain as text.
                    return x.InnerException.ToString();
                }
            }
        }

        /// <summary>The configuration the server hands out, after change has set what a test needs.</summary>
        public static void WriteConfiguration(Action<BranchConfiguration> change)
        {
            // The example configuration's item types, capture keys, templates and zip directives, and its Client.zip.
            BranchConfiguration example;
            using (var s = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Example", "BranchConfiguration.xml")))
                example = (BranchConfiguration)new XmlSerializer(typeof(BranchConfiguration)).Deserialize(s);
            // Only the zip directives come from the example's profile; the rest of the profile
            // keeps BranchProfile's defaults.
            var profile = new BranchProfile();
            profile.BranchClientSettings.ZipFileDirectives = example.BranchProfile.BranchClientSettings.ZipFileDirectives;
            // One institution with group North holding Main and East, the names branch selection
            // picks from.
            var north = new LightWeightBranchGroupObject { Name = "North" };
            north.Branches.Add(new LightWeightBranchObject { Name = "Main" });
            north.Branches.Add(new LightWeightBranchObject { Name = "East" });
            var institution = new LightWeightBranchInstitutionObject { Name = "First Bank" };
            institution.BranchGroups.Add(north);
            var config = new BranchConfiguration
            {
                BranchProfile = profile,
                Institution = institution,
                DirectConfig = example.DirectConfig,
                DeviceConfiguration = new DeviceConfiguration(),
                IqaConfiguration = new IqaConfiguration(),
                DisplayConfiguration = new DisplayConfiguration { DisplayConfig = new DisplayConfig { CaptureFieldGroup = new[] { "AnalysisStatus", "Serial", "ItemTypeName", "Amount" }
                    .Select(f => new CaptureField { Name = f, DisplayName = f, Visible = true }).ToList() } },
                DefaultBranchName = "Main",
                DefaultBranchGroupName = "North",
                SupportLinkURL = "http://127.0.0.1/support[user]",
                SupportLinkText = "Help desk",
                LastUpdated = DateTime.Now,
                Scanners = new List<Scanner> { new Scanner { ScannerId = Guid.NewGuid(), Description = "Stand-in scanner", IsAvailable = true } }
            };
            // change runs after every default is set, so a test's settings override them, and the
            // result replaces the previous file.
            change(config);
            using (var s = File.Create(Path.Combine(ServerFolder, "BranchConfiguration.xml")))
                new XmlSerializer(typeof(BranchConfiguration)).Serialize(s, config);
            // Client.zip is copied with overwrite, so calling this again, as a test does to change
            // settings, still works.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Example", "Client.zip"), Path.Combine(ServerFolder, "Client.zip"), true);
        }

        /// <summary>
        /// Polls done every 100 ms until it is true; after the given seconds it fails the test,
        /// naming each open form's type, caption, control texts and whether it is hidden, plus
        /// what() when given. done runs on the calling thread, not on the UI thread.
        /// </summary>
        public static void WaitFor(Func<bool> done, int seconds = 60, Func<string> what = null)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.Elapsed > TimeSpan.FromSeconds(seconds))
                {
                    string open = "";
                    // Listing forms from this thread can throw; any error leaves the list empty so
                    // the timeout message still comes through.
                    try { open = string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + "(" + f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)) + ")" + (f.Visible ? "" : " hidden"))); } catch (Exception) { }
                    Assert.True(false, "timed out; open: " + open + (what == null ? "" : " " + what()));
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>The first visible open form of type T that matches.</summary>
        public static T Form<T>(Func<T, bool> match = null) where T : Form
        {
            T found = null;
            WaitFor(() =>
            {
                try
                {
                    // OpenForms can change while it is enumerated off the UI thread, which throws
                    // InvalidOperationException; that poll is skipped and the next one tries
                    // again.
                    found = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !f.IsDisposed && (match == null || match(f)));
                }
                catch (InvalidOperationException)
                {
                }
                return found != null;
            });
            return found;
        }

        public static void Ui(Control control, Action action)
        {
            // Invoke waits for the action to finish on the control's UI thread, so an action that
            // opens a modal window would block here; those go through UiAsync.
            control.Invoke(action);
        }

        /// <summary>Starts the action on the UI thread and returns at once, for actions that open a modal window.</summary>
        public static void UiAsync(Control control, Action action)
        {
            control.BeginInvoke(action);
        }

        public static T Field<T>(object owner, string name)
        {
            // Walks up the base types because reflection does not return private fields declared
            // on a base class when asked through the derived type.
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants; Single throws when the name is missing or appears more
            // than once.
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>Answers the login window; returns the main window when the login is accepted.</summary>
        public static BranchForm LogIn(string user, string password = Password)
        {
            var login = Form<Syrinex.Gui.Ultra.Forms.LoginForm>();
            // Setting DialogResult closes the modal login window as OK would; the wait then finds
            // the main window whose manager holds this user.
            Ui(login, () => { login.Username = user; login.Password = password; login.DialogResult = DialogResult.OK; });
            return Form<BranchForm>(f => f.Manager.User.Name == user);
        }

        /// <summary>The main window, logged in as the teller and registered.</summary>
        public static BranchForm MainWindow()
        {
            BranchForm form = null;
            // Enumeration may throw while forms change; the form is then looked for again below.
            try { form = Application.OpenForms.OfType<BranchForm>().FirstOrDefault(f => f.Visible && f.Manager.User.Name == Teller); } catch (InvalidOperationException) { }
            if (form == null)
            {
                // Another user's window is logged out first, so that the login window comes up for
                // the teller.
                var other = Application.OpenForms.OfType<BranchForm>().FirstOrDefault(f => f.Visible);
                if (other != null)
                    LogOut(other);
                form = LogIn(Teller);
            }
            // Register runs every time, so the window returned always shows the capture pane.
            Register(form);
            return form;
        }

        /// <summary>Activates a pane with its toolbar button, as a click on it does.</summary>
        public static void Click(BranchForm form, string toolKey)
        {
            // Calls the form's private toolbar handler with a click event for the tool. It is
            // started asynchronously because some tools open modal windows, so the caller has to
            // wait for the effect.
            UiAsync(form, () =>
            {
                var tools = Field<UltraToolbarsManager>(form, "ultraToolbarsManager1").Tools;
                typeof(BranchForm).GetMethod("ultraToolbarsManager1_ToolClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { form, new ToolClickEventArgs(tools[toolKey]) });
            });
        }

        /// <summary>Shows the capture pane; an unregistered client, asked on its first showing, is registered with the stand-in scanner.</summary>
        public static void Register(BranchForm form)
        {
            // Registration is asked only on the first showing, and later calls go straight to
            // activating the capture pane.
            if (RegistrationManager.ClientRegistration == null)
            {
                var reg = Form<Syrinex.Direct.Branch.UI.RegistrationForm>();
                // A fixed device id is entered; the wait then needs both the registration and an
                // enabled capture pane.
                Ui(reg, () => { reg.DeviceId = 42; reg.DialogResult = DialogResult.OK; });
                WaitFor(() => RegistrationManager.ClientRegistration != null && form.CaptureControl.Enabled);
            }
            Click(form, "ActivateCapture");
            WaitFor(() => form.ActiveControlPane == form.CaptureControl && form.CaptureControl.Visible, 60, () => "pane " + form.ActiveControlPane + " visible " + form.CaptureControl.Visible + " registered " + (RegistrationManager.ClientRegistration != null));
        }

        public static void LogOut(BranchForm form)
        {
            Click(form, "LogoutLogin");
            // Yes to logging out, and to closing with a run loaded when one is.
            WaitFor(() =>
            {
                // Each poll answers whatever message box is visible with Yes, so one or several
                // questions are all covered.
                var question = Application.OpenForms.OfType<Syrinex.Gui.Forms.GenericMessageBoxForm>().FirstOrDefault(f => f.Visible);
                if (question != null)
                    Ui(question, () => question.DialogResult = DialogResult.Yes);
                return form.IsDisposed || !form.Visible;
            });
        }

        /// <summary>Submits the loaded run as the user does, once the app allows it; the app then holds no run.</summary>
        public static void Submit(BranchForm form)
        {
            // Waits for the Submit tool to be enabled before clicking, then for the manager to
            // drop the run.
            WaitFor(() => Field<UltraToolbarsManager>(form, "ultraToolbarsManager1").Tools["Submit"].SharedProps.Enabled);
            Click(form, "Submit");
            WaitFor(() => form.Manager.Run == null);
        }

        /// <summary>Puts cheques in the scanner stand-in's emptied hopper: front and back TIFFs and the MICR line of each.</summary>
        public static void Load(params string[] micrLines)
        {
            // The hopper is emptied first so that only these cheques are scanned.
            if (Directory.Exists(Hopper))
                Directory.Delete(Hopper, true);
            Directory.CreateDirectory(Hopper);
            foreach (string line in micrLines)
            {
                // Each cheque gets two TIFFs, numbered on from those already there: the first
                // cheque gets 000.tif and 001.tif, the second 002.tif and 003.tif.
                int n = Directory.GetFiles(Hopper, "*.tif").Length;
                using (var b = new Bitmap(120, 50))
                {
                    using (var g = Graphics.FromImage(b))
                    {
                        g.Clear(Color.White);
                        // Only the text before the first tab is drawn, and the same 120x50 image
                        // is saved as both front and back; a line with no tab is drawn whole.
                        g.DrawString(line.Split('\t')[0], SystemFonts.DefaultFont, Brushes.Black, 5, 30);
                    }
                    b.Save(Path.Combine(Hopper, n.ToString("000") + ".tif"), ImageFormat.Tiff);
                    b.Save(Path.Combine(Hopper, (n + 1).ToString("000") + ".tif"), ImageFormat.Tiff);
                }
                // The whole line, tab-separated fields included, goes into micr.txt, one line per
                // cheque in hopper order.
                File.AppendAllText(Path.Combine(Hopper, "micr.txt"), line + "\n");
            }
        }

        public static void Screenshot(Control control, string name)
        {
            Directory.CreateDirectory(Screenshots);
            Ui(control, () =>
            {
                // As the screen shows it (Mono's DrawToBitmap leaves out the child controls).
                control.Refresh();
                Application.DoEvents();
                // The screen area under the control's client area, clipped to its screen, is what
                // gets copied into the bitmap.
                Rectangle shown = Rectangle.Intersect(control.RectangleToScreen(control.ClientRectangle), Screen.FromControl(control).Bounds);
                using (var b = new Bitmap(shown.Width, shown.Height))
                {
                    using (var g = Graphics.FromImage(b))
                        g.CopyFromScreen(shown.Location, Point.Empty, shown.Size);
                    b.Save(Path.Combine(Screenshots, name + ".png"), ImageFormat.Png);
                }
            });
        }

        public void Dispose()
        {
            // Close can throw when the host is faulted, and Abort then tears it down.
            try { _server.Close(); } catch (Exception) { _server.Abort(); }
        }
    }

    /// <summary>
    /// Every test class in the "app" collection gets this single BranchApp instance; xUnit creates
    /// it before the first such test and disposes it after the last.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<BranchApp>
    {
    }
}
