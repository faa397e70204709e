/*
 * Drives the Form1 window from test code while its message loop runs on its own STA thread, which
 * the constructor starts and Dispose closes. Controls are private fields read by name through
 * reflection. Typing is mimicked by setting a text box and raising its leave handling. The run
 * test writes three image files and a MICR list into a fresh temp folder and starts a two-thread
 * run without waiting for it. It then polls the per-thread logs and the status box until they show
 * the end of the run or 60 seconds pass.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DLLWrapperTest;
using Xunit;

namespace DLLWrapperTest.Tests
{
    /// <summary>
    /// Drives the test program as a user does: its form runs its own message loop on an STA thread.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Assigned on the UI thread inside the thread body, so it is only read after the ready
        /// event below has been set.
        /// </summary>
        private Form1 _form;
        private readonly Thread _ui;
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public Form1Tests()
        {
            // Set from the form's Load event; the constructor blocks on it for up to 120000 ms
            // (two minutes) and fails the test if the form never loads.
            var ready = new ManualResetEvent(false);
            _ui = new Thread(() =>
            {
                _form = new Form1();
                _form.Load += (s, e) => ready.Set();
                Application.Run(_form);
            });
            // Windows Forms needs a single-threaded apartment, and the apartment state has to be
            // set before Start.
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            Assert.True(ready.WaitOne(120000));
        }

        public void Dispose()
        {
            // Close must run on the form's own thread, so it goes through Invoke; closing the main
            // form ends Application.Run and lets the thread finish, which Join waits up to 10
            // seconds for.
            _form.Invoke((MethodInvoker)_form.Close);
            _ui.Join(10000);
        }

        /// <summary>
        /// Reads a Form1 field by name, public or not; an unknown name makes GetField return null
        /// so GetValue throws, and a field of another type throws on the cast.
        /// </summary>
        private T Control<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(_form);
        }

        /// <summary>Types into a text box and leaves it, as the user does.</summary>
        private void Type(string box, string text)
        {
            // Callers run this inside Invoke, on the UI thread; OnLeave is protected on Control,
            // so it is called through reflection to fire the box's Leave handlers without moving
            // focus.
            var tb = Control<TextBox>(box);
            tb.Text = text;
            typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tb, new object[] { EventArgs.Empty });
        }

        private static byte[] Cheque(string amount)
        {
            // A fixed byte prefix followed by the amount as ASCII text, so Cheque("20.00") ends
            // with the six bytes of "$20.00".
            var tiff = new byte[] { (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0, 2, 0, 0, 1, 3, 0, 1, 0, 0, 0, 0xB0, 4, 0, 0, 1, 1, 3, 0, 1, 0, 0, 0, 0x26, 2, 0, 0, 0, 0, 0, 0 };
            return tiff.Concat(System.Text.Encoding.ASCII.GetBytes("$" + amount)).ToArray();
        }

        [Fact]
        public void RunsTwoThreadsOverAFolderAndShowsAndLogsTheResults()
        {
            var images = Directory.CreateDirectory(Path.Combine(_dir, "images")).FullName;
            var xml = Directory.CreateDirectory(Path.Combine(_dir, "xml")).FullName;
            // Writes chk0.tif, chk1.tif and chk2.tif holding 10.00, 20.00 and 30.00; the wait
            // below looks for 20.00, the amount of chk1.tif.
            for (var i = 0; i < 3; i++)
                File.WriteAllBytes(Path.Combine(images, "chk" + i + ".tif"), Cheque((i + 1) * 10 + ".00"));
            var micrFile = Path.Combine(_dir, "micr.txt");
            // Only chk0.tif and chk1.tif get a MICR line, and only the first of them names a
            // scanner.
            File.WriteAllLines(micrFile, new[] { "Nm=chk0.tif Mcr=T123456789T 12345U 1001 Snm=Scanner1", "Nm=chk1.tif Mcr=T123456789T 12345U 1002" });
            var results = Path.Combine(_dir, "results.txt");

            // aiqa_send_with_micr with PPay_recv is no pair: the run is refused.
            _form.Invoke((MethodInvoker)(() =>
            {
                Control<ComboBox>("comboBoxSendFunc").SelectedIndex = 1;
                Control<ComboBox>("comboBoxRecvFunc").SelectedIndex = 3;
            }));
            // Invoke returns only after the selection handlers have run on the UI thread, so the
            // static flag can be read right away.
            Assert.False(Form1.m_match_send_recv);

            _form.Invoke((MethodInvoker)(() =>
            {
                Type("textBoxImgDir", images);
                Control<ComboBox>("comboBoxSendFunc").SelectedIndex = 1;
                Control<ComboBox>("comboBoxRecvFunc").SelectedIndex = 1;
                Type("textBoxThreads", "2");
                Type("textBoxMicrFile", micrFile);
                Type("textBoxResFile", results);
                _form.textBox1.Text = Path.Combine(_dir, "stat.txt");
                _form.checkBoxSaveXml.Checked = true;
                Type("textBoxSaveXml", xml);     // typed once saving is ticked
                _form.checkBoxMicrRepair.Checked = true;
            }));
            // Leaving the MICR file box has already loaded the list into the static map, keyed by
            // image file name.
            Assert.Equal("T123456789T 12345U 1001", Form1.m_micrs["chk0.tif"].Micr);

            var run = Control<Button>("buttonRun");
            // BeginInvoke posts the click and returns at once, so this thread can poll while the
            // run handler works; Invoke would block until the handler returned.
            _form.BeginInvoke((MethodInvoker)(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(run, new object[] { EventArgs.Empty })));

            // With two threads the test expects one log per thread, named after results.txt with
            // _0 and _1 added.
            var logs = new[] { Path.Combine(_dir, "results_0.txt"), Path.Combine(_dir, "results_1.txt") };
            var deadline = DateTime.Now.AddSeconds(60);
            // Polls every 500 ms until both logs hold 20.00, the folder box is enabled again, the
            // static session flag is set and the status shows the close message; on timeout the
            // loop just ends and the asserts below report what is missing.
            while (DateTime.Now < deadline && !(logs.All(l => Shared(l).Contains("20.00")) && Control<TextBox>("textBoxImgDir").Enabled && Form1.bOnlineActiveSession && StatusSays("Close succeeded")))
                Thread.Sleep(500);
            Thread.Sleep(1000);

            foreach (var log in logs)
            {
                var text = Shared(log);
                Assert.Contains("chk0.tif", text);
                Assert.Contains("T123456789T 12345U 1001", text);
                Assert.Contains("20.00", text);
            }
            // One XML file per image, since saving was ticked with the xml folder.
            Assert.Equal(3, Directory.GetFiles(xml, "*.xml").Length);
            Assert.StartsWith("Got result for image chk", Text("textBoxResults"));
            Assert.Contains("sent: 3 items", Text("textBoxStatus"));
        }

        // A thread's log is complete once it is closed; the other thread may still be writing when the first says so.
        private static string Shared(string path)
        {
            // A log not yet created reads as empty, so the poll keeps waiting.
            if (!File.Exists(path))
                return "";
            // FileShare.ReadWrite lets the log be read while the program still holds it open for
            // writing.
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }

        private bool StatusSays(string s)
        {
            return Text("textBoxStatus").Contains(s);
        }

        private string Text(string box)
        {
            // The text is read on the UI thread through Invoke, because the poll loop runs on the
            // test thread.
            return (string)_form.Invoke((Func<string>)(() => Control<TextBox>(box).Text));
        }

        [Fact]
        public void AboutShowsTheInfoFile()
        {
            // The program reads ..\..\InfoFile.txt, so it starts in bin/Debug of its folder.
            var home = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../027_DLLWrapperTest"));
            // The current directory is process-wide, so it is put back in finally even when an
            // assert fails.
            var old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.Combine(home, "bin/Debug");
            try
            {
                var about = Control<ToolStripMenuItem>("aboutToolStripMenuItem");
                var shown = (string)_form.Invoke((Func<string>)(() =>
                {
                    // Runs on the UI thread; the About window is then found among the open forms
                    // by its title and must hold exactly one text box.
                    about.PerformClick();
                    var box = Application.OpenForms.Cast<Form>().Single(f => f.Text.StartsWith("How to use")).Controls.OfType<TextBox>().Single();
                    return box.Text;
                }));
                Assert.Equal(File.ReadAllText(Path.Combine(home, "InfoFile.txt")), shown);
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
        }
    }
}
