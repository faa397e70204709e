/*
 * Static entry points that show a GenericMessageBoxForm modally and return its DialogResult. Each
 * overload goes through FormLauncher.ShowDialog, so the keypad Tab mapping applies whenever
 * FormLauncher.Enabled is set. Only the last overload forwards check box settings, and only it
 * copies the form's RequestNoPrompt into a static flag afterwards. The other overloads pass false
 * with an empty check box text and leave that flag as it was.
 */
using System;
using System.Windows.Forms;

namespace Syrinex.Gui.Forms
{
    /// <summary>
    /// Holds no instance state; every member is static.
    /// </summary>
    public sealed class GenericMessageBox
    {
        #region public member variable

        /// <summary>
        /// Shared across calls: it keeps the value from the last check-box overload until that
        /// overload runs again.
        /// </summary>
        private static bool _requestNoPrompt;

        #endregion

        #region public properties

        /// <summary>
        /// RequestNoPrompt
        /// </summary>
        public static bool RequestNoPrompt
        {
            get { return _requestNoPrompt; }
        }

        #endregion

        #region method

        /// <summary>
        /// method name: Show
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult Show(string message)
        {
            // Empty caption, OK button only and no icon.
            GenericMessageBoxForm frm = new GenericMessageBoxForm(
                message,
                String.Empty,
                MessageBoxButtons.OK,
                MessageBoxIcon.None,
                false,
                String.Empty);

            return FormLauncher.ShowDialog(frm);
        }

        /// <summary>
        /// Show
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        public static DialogResult Show(
            string message,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            // Caption, buttons and icon are passed as given, with the check box off.
            GenericMessageBoxForm frm = new GenericMessageBoxForm(
                message,
                caption,
                buttons,
                icon,
                false,
                String.Empty);

            return FormLauncher.ShowDialog(frm);
        }

        /// <summary>
        /// Show
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <param name="defaultButton"></param>
        /// <returns></returns>
        public static DialogResult Show(
            string message,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton)
        {
            // Same as the four-argument overload plus the default button, which goes through the
            // seven-argument constructor.
            GenericMessageBoxForm frm = new GenericMessageBoxForm(
                message,
                caption,
                buttons,
                icon,
                false,
                String.Empty,
                defaultButton);

            return FormLauncher.ShowDialog(frm);
        }

        /// <summary>
        /// Show
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        public static DialogResult Show(
            IWin32Window owner,
            string message,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            // owner goes to ShowDialog, not to the form constructor.
            GenericMessageBoxForm frm = new GenericMessageBoxForm(
                message,
                caption,
                buttons,
                icon,
                false,
                String.Empty);

            return FormLauncher.ShowDialog(frm, owner);
        }

        /// <summary>
        /// Show
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <param name="showCheckBoxMessage"></param>
        /// <param name="checkBoxMessage"></param>
        /// <returns></returns>
        public static DialogResult Show(
            IWin32Window owner,
            string message,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            bool showCheckBoxMessage,
            string checkBoxMessage)
        {
            // The only overload that forwards the check box flag and text.
            GenericMessageBoxForm frm = new GenericMessageBoxForm(
                message,
                caption,
                buttons,
                icon,
                showCheckBoxMessage,
                checkBoxMessage);

            DialogResult result = FormLauncher.ShowDialog(frm, owner);
            // frm.RequestNoPrompt is read after the modal call returns, so it holds the form's
            // value at close; callers read it through RequestNoPrompt.
            _requestNoPrompt = frm.RequestNoPrompt;

            return result;
        }

        #endregion
    }
}
