/*
 * Drives the ClientUI login, password-change and approval dialogs without a person at the
 * keyboard. Script queues steps and starts a 50 ms WinForms timer, and each test then makes a
 * blocking ClientUI call. Because that timer ticks on the UI thread, it keeps firing inside the
 * modal loop of each dialog ClientUI shows. On each tick the front step checks the top window,
 * records its title in shown and answers it, usually by setting DialogResult. TestGateKeeper
 * supplies the fixed user table for the approval test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Security;
using Syrinex.Gui.Ultra.Forms;
using Xunit;

namespace Syrinex.Direct.Client.Tests
{
    /// <summary>Signs users in from a fixed table: user name, password and privileges.</summary>
    public class TestGateKeeper : GateKeeperBase
    {
        public override PasswordChangeInfo ChangeUserPassword(string username, string oldPwd, string newPwd) { throw new NotSupportedException(); }

        protected override UserInfo MasterValidate(string username, string pwd)
        {
            // Any user who gives the password "pw" is valid. Every other password is invalid,
            // whatever the user name.
            var info = new UserInfo { Status = pwd == "pw" ? UserStatus.Valid : UserStatus.Invalid };
            // Only "dave" receives the Approve privilege. So "carol" signs in validly but still
            // lacks the privilege the approval test asks for.
            info.Privileges = username == "dave" ? new List<string> { "Approve" } : new List<string>();
            return info;
        }
    }

    /// <summary>Runs the ClientUI dialogs under Xvfb, answering each window the way a user would.</summary>
    public class ClientUITests
    {
        /// <summary>
        /// Holds the title of every window a step acted on, across all Script calls in one test.
        /// The login test expects three entries: login, error box, login.
        /// </summary>
        readonly List<string> shown = new List<string>();

        /// <summary>Each step acts once on the first visible window of its kind, in order.</summary>
        void Script(params Tuple<Func<Form, bool>, Action<Form>>[] steps)
        {
            // Steps run strictly in queue order, and only the front step is tried on each tick.
            var queue = new Queue<Tuple<Func<Form, bool>, Action<Form>>>(steps);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Takes the last visible entry in Application.OpenForms, which is the dialog the
                // user would be facing. ProgressForm is skipped so that a progress window never
                // takes a step meant for the dialog behind it.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !(f is ProgressForm));
                // When the front step does not match the current window, the tick does nothing and
                // the step waits for a later tick.
                if (queue.Count == 0 || form == null || !queue.Peek().Item1(form))
                    return;
                // The title is recorded before the action runs, because the action usually closes
                // the form.
                shown.Add(form.Text);
                queue.Dequeue().Item2(form);
                // Disposing the timer stops its ticks. A finished script then cannot act on the
                // dialogs of the next Script call in the same test.
                if (queue.Count == 0)
                    timer.Dispose();
            };
            timer.Start();
        }

        /// <summary>
        /// Matches the exact runtime type only, so a subclass of T does not match. The form is then
        /// cast to T for the action.
        /// </summary>
        static Tuple<Func<Form, bool>, Action<Form>> On<T>(Action<T> act) where T : Form
        {
            return Tuple.Create<Func<Form, bool>, Action<Form>>(f => f.GetType() == typeof(T), f => act((T)f));
        }

        /// <summary>
        /// Matches a window by its title alone. Setting DialogResult to OK ends that dialog's modal
        /// loop, the way clicking OK would.
        /// </summary>
        static Tuple<Func<Form, bool>, Action<Form>> Close(string title)
        {
            return Tuple.Create<Func<Form, bool>, Action<Form>>(f => f.Text == title, f => f.DialogResult = DialogResult.OK);
        }

        /// <summary>
        /// Fills in both fields and accepts the dialog in a single step.
        /// </summary>
        static void Login(LoginForm f, string user, string password)
        {
            f.Username = user;
            f.Password = password;
            f.DialogResult = DialogResult.OK;
        }

        [Fact]
        public void LoginLoopShowsTheErrorForAWrongPasswordAndAsksAgain()
        {
            var tries = new List<string>();
            // Every attempt is logged before it is checked. Any password other than "secret"
            // throws, which PerformLogin must report and then retry.
            var mgr = new TestManager
            {
                OriginApplication = DirectClientApplication.Branch,
                SignIn = (user, pwd) =>
                {
                    tries.Add(user + "/" + pwd);
                    if (pwd != "secret")
                        throw new ApplicationException("Invalid User");
                    return new UserInfo { Status = UserStatus.Valid, PasswordState = PasswordState.Normal };
                }
            };
            // Order matters here: first the failed login, then the error box titled for a bad user
            // or password, then the successful retry.
            Script(On<LoginForm>(f => Login(f, "alice", "wrong")), Close("Invalid User Name or Password"), On<LoginForm>(f => Login(f, "alice", "secret")));
            Assert.True(ClientUI.PerformLogin(mgr));
            Assert.Equal(new[] { "alice/wrong", "alice/secret" }, tries);
            Assert.Equal(3, shown.Count);
        }

        [Fact]
        public void ChangePasswordAsksAgainUntilTheConfirmationMatchesThenNotifies()
        {
            string changed = null;
            var mgr = new TestManager
            {
                PasswordChange = (user, oldPwd, newPwd) =>
                {
                    changed = user + ":" + oldPwd + ">" + newPwd;
                    return new PasswordChangeInfo { PasswordChangeState = PasswordChangeState.Success };
                }
            };
            // The first attempt confirms "n2" against "n1" and gets the mismatch box. The second
            // dialog keeps the old and new passwords and only clears the confirmation. That is why
            // the change delegate finally sees "bob:old>n1".
            Script(
                On<ChangePasswordForm>(f =>
                {
                    f.Password = "old";
                    f.NewPassword = "n1";
                    f.ConfirmNewPassword = "n2";
                    f.Email = "bob@example.org";
                    f.DialogResult = DialogResult.OK;
                }),
                Close("Passwords Do Not Match"),
                On<ChangePasswordForm>(f =>
                {
                    Assert.Equal("", f.ConfirmNewPassword);
                    f.ConfirmNewPassword = "n1";
                    f.DialogResult = DialogResult.OK;
                }),
                Close("Password Changed"));
            Assert.True(ClientUI.ChangePassword(mgr, "bob"));
            Assert.Equal("bob:old>n1", changed);
            // The notification gets the user name and the e-mail address from the first dialog,
            // joined by a space.
            Assert.Equal("bob bob@example.org", mgr.Notified);
        }

        [Fact]
        public void SecondUserApprovalNeedsTheUserToHoldThePrivilege()
        {
            // A unique temporary directory serves as the gatekeeper's cache, so runs do not share
            // cached sign-ins.
            string dir = Path.Combine(Path.GetTempPath(), "gate" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var mgr = new TestManager { GateKeeper = new TestGateKeeper { CacheDirectory = dir } };
                Script(On<LoginForm>(f => Login(f, "carol", "pw")), Close("Approval Required"));
                // "carol" signs in with a valid password but lacks Approve. The result is Failed,
                // with her recorded as approver, after the "Approval Required" box is answered.
                ApprovalAuditMessage refused = ClientUI.PerformPrivilegeApproval(mgr, null, "Approve", "Void the deposit?");
                Assert.Equal(ApprovalStatus.Failed, refused.ApprovalStatus);
                Assert.Equal("carol", refused.Approver);

                // "dave" holds Approve, so no message box appears and only the login step is
                // needed.
                Script(On<LoginForm>(f => Login(f, "dave", "pw")));
                Assert.Equal(ApprovalStatus.Successful, ClientUI.PerformPrivilegeApproval(mgr, null, "Approve", "Void the deposit?").ApprovalStatus);

                // Cancelling the login dialog yields Canceled rather than Failed.
                Script(On<LoginForm>(f => f.DialogResult = DialogResult.Cancel));
                Assert.Equal(ApprovalStatus.Canceled, ClientUI.PerformPrivilegeApproval(mgr, null, "Approve", "Void the deposit?").ApprovalStatus);
            }
            finally
            {
                // Recursive delete also removes anything the gatekeeper wrote into its cache.
                Directory.Delete(dir, true);
            }
        }
    }
}
