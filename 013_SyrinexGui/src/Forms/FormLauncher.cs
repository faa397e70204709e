/*
 * Lets the numeric keypad minus and plus keys move focus backward and forward, like Shift+Tab and
 * Tab, in dialogs opened through its ShowDialog methods. When the static Enabled flag is set,
 * ShowDialog attaches a launcher to the form's KeyDown for the length of the modal call and
 * disposes it afterwards, which detaches the handler. Before a key is mapped, the static KeyDown
 * event is raised with a CancelEventArgs, and any subscriber that sets Cancel stops the mapping
 * for that key press.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syrinex.Gui.Forms
{
    /// <summary>
    /// Form Launcher class
    /// </summary>
    public class FormLauncher : IDisposable
    {
        #region member variable

        private Form _formToListen = null;
        /// <summary>
        /// Shared by all launchers and dialogs. It is read only when ShowDialog starts, so changing
        /// it does not affect a dialog that is already open.
        /// </summary>
        private static bool _enabled = false;

        #endregion

        #region public property

        /// <summary>
        /// FormToListen
        /// </summary>
        public Form FormToListen
        {
            get { return _formToListen; }
        }

        /// <summary>
        /// Enabled
        /// </summary>
        public static bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        #endregion

        #region constructor

        /// <summary>
        /// FormLauncher
        /// </summary>
        /// <param name="form"></param>
        public FormLauncher(Form form)
        {
            _formToListen = form;
            // Paired with the removal in Dispose.
            _formToListen.KeyDown += new KeyEventHandler(Parent_KeyDown);
        }

        #endregion

        #region optional delegate

        /// <summary>
        /// KeyDown
        /// </summary>
        public static event CancelEventHandler KeyDown;

        #endregion

        #region event method

        /// <summary>
        /// Parent_KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Parent_KeyDown(object sender, KeyEventArgs e)
        {
            // sender is the form whose KeyDown the constructor subscribed to.
            OnKeyDown((Form)sender, e);
        }

        #endregion

        #region virtual method

        /// <summary>
        /// OnKeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnKeyDown(Form sender, KeyEventArgs e)
        {
            // Cancel starts false, so with no subscribers the mapping always runs.
            CancelEventArgs defaultExec = new CancelEventArgs();

            if (KeyDown != null)
            {
                // Raised for every key press, not only the two mapped keys; the sender passed on
                // is the dialog form.
                KeyDown(sender, defaultExec);
            }

            if (!defaultExec.Cancel)
            {
                // - -> SHIFT + TAB
                if (e.KeyCode == Keys.Subtract)
                {
                    // SendWait waits until the synthetic keystroke is processed; Handled marks the
                    // original keypad key as dealt with.
                    SendKeys.SendWait("+{TAB}");
                    e.Handled = true;
                }
                // + -> TAB
                else if (e.KeyCode == Keys.Add)
                {
                    SendKeys.SendWait("{TAB}");
                    e.Handled = true;
                }
            }
        }

        #endregion

        #region public static method

        /// <summary>
        /// ShowDialog
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public static DialogResult ShowDialog(Form form)
        {
            DialogResult result;

            if (Enabled)
            {
                // The using block detaches the handler when the dialog returns, even if ShowDialog
                // throws.
                using (FormLauncher launcher = new FormLauncher(form))
                    result = form.ShowDialog();
            }
            else
            {
                result = form.ShowDialog();
            }

            return result;
        }

        /// <summary>
        /// ShowDialog
        /// </summary>
        /// <param name="form"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public static DialogResult ShowDialog(Form form, IWin32Window owner)
        {
            DialogResult result;

            if (Enabled)
            {
                using (FormLauncher helper = new FormLauncher(form))
                    result = form.ShowDialog(owner);
            }
            else
            {
                result = form.ShowDialog(owner);
            }

            return result;
        }

        #endregion

        #region implementation of IDisposable

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            if (FormToListen != null)
            {
                // A new delegate for the same static method compares equal to the one that was
                // added, so this removes it. Clearing the field makes a second Dispose do nothing.
                FormToListen.KeyDown -= new KeyEventHandler(Parent_KeyDown);
                _formToListen = null;
            }
        }

        #endregion
    }
}
