/*
 * Wraps an Infragistics text editor as a currency entry box that keeps a Currency value and
 * redraws the text from it. Keys that edit text (typed characters, Backspace, Delete) are
 * intercepted: the handler builds the text the key would produce and passes it to SetAmount, which
 * removes '.', '$' and ',' and parses the rest into a new Currency. The Amount setter then
 * reformats the box and raises AmountChanged. The caret is restored by its distance from the end
 * of the text, since reformatting can change the length. Load, focus and resize also redraw the
 * box from the stored amount, and the control's height is pinned to the editor's.
 */
using Syrinex.EvvaDex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syrinex.Gui.Ultra.Controls
{
    public partial class CurrencyEditor : UserControl, ISupportInitialize, IDisposable
    {
        public event EventHandler AmountChanged;
        /// <summary>
        /// Null means no amount has been entered; Amount then reads 0, and only Text tells the two
        /// apart.
        /// </summary>
        private Currency _amount;
        private bool _defaultToZero;

        #region Initialization

        public CurrencyEditor()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Public Properties

        [Category("Appearance")]
        public Infragistics.Win.AppearanceBase Appearance
        {
            get { return this._textBox.Appearance; }
            set { this._textBox.Appearance = value; }
        }

        [Category("Appearance")]
        public bool DefaultToZero
        {
            get { return _defaultToZero; }
            // Changing this doesn't redraw the box; it takes effect at the next UpdateTextBox call
            // (load, focus, resize or any amount change) and in SetAmount's empty-input case.
            set { _defaultToZero = value;  }
        }

        [Category("Data")]
        public Int64 Amount
        {
            get
            {
                if (_amount != null) return _amount.ScaledValue;
                return 0;
            }
            set 
            { 
                // Every set, even to the same value, rebuilds the Currency from the scaled
                // integer, reformats the box and raises AmountChanged.
                _amount = new Currency(value);
                this.UpdateTextBox();
                this.OnAmountChanged();
            }
        }

        public override string Text
        {
            get { return this._textBox.Text; }
            set
            {
                // The empty string bypasses SetAmount, so it clears the amount even when
                // DefaultToZero is set and raises no AmountChanged.
                if (value.Equals(string.Empty))
                {
                    _textBox.Text = value;
                    _amount = null;
                    return;
                }

                this.SetAmount(value);
            }
        }

        public Int32 SelectionStart
        {
            get 
            {
                // In design mode the inner editor isn't queried and reads give 0; errors from the
                // editor are swallowed and also read as 0.
                if (!this.DesignMode)
                {
                    try { return this._textBox.SelectionStart; }
                    catch { return 0; }
                }

                return 0; 
            }
            set
            {
                if (!this.DesignMode)
                {
                    try { this._textBox.SelectionStart = value; }
                    catch { }
                }
            }
        }

        public Int32 SelectionLength
        {
            get 
            {
                if (!this.DesignMode)
                {
                    try { return this._textBox.SelectionLength; }
                    catch { return 0; }
                }

                return 0; 
            }
            set
            {
                if (!this.DesignMode)
                {
                    try { this._textBox.SelectionLength = value; }
                    catch { }
                }
            }
        }

        public bool ReadOnly
        {
            get { return this._textBox.ReadOnly; }
            set { this._textBox.ReadOnly = value; }
        }

        #endregion

        #region Public Methods

        public void SelectAll()
        {
            if (!this.DesignMode)
            {
                try { this._textBox.SelectAll(); }
                catch { }
            }
        }

        #endregion

        #region ISupportInitialize

        /// <summary>
        /// Forwarded so the designer's batch initialization also brackets the inner editor's.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
            ((ISupportInitialize)this._textBox).BeginInit();
        }

        void ISupportInitialize.EndInit()
        {
            ((ISupportInitialize)this._textBox).EndInit();
        }

        #endregion

        #region Event Handlers

        private void CurrencyEditor_Resize(object sender, EventArgs e)
        {
            this.SetHeight();
        }

        private void _textBox_AfterExitEditMode(object sender, EventArgs e)
        {
            this.SetAmount(_textBox.Text);
        }

        private void _textBox_AfterEnterEditMode(object sender, EventArgs e)
        {
            // Puts the caret at the end of the text on entering edit mode, so typing starts after
            // the last character.
            _textBox.SelectionStart = _textBox.Text.Length;
        }

        private void _textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            string newChar = string.Empty;
            string txt = _textBox.Text;
            int selStart = _textBox.SelectionStart;
            // Despite its name, selLen counts the characters to the right of the selection's end;
            // the caret is later placed that far from the end of the reformatted text. For
            // example, 6 characters with the caret at 4 gives 2, so a reformatted text of 7
            // characters puts the caret at 5.
            int selLen = _textBox.Text.Length - (selStart + _textBox.SelectionLength);
            int txtSelLen = _textBox.SelectionLength;

            if (e.KeyChar == (char)8)
            {
                // Backspace with no selection becomes a one-character removal just before the
                // caret; with a selection only the selection is removed, and at position 0 with no
                // selection nothing is removed.
                if (selStart > 0 && txtSelLen == 0)
                {
                    selStart--;
                    txtSelLen = 1;
                }
            }
            else if (e.KeyChar == '\r')
            {
                // Enter inserts nothing and re-parses the current text, committing whatever is in
                // the box.
                selStart = _textBox.Text.Length;
            }
            else
            {
                newChar = e.KeyChar.ToString();
            }

            try
            {
                // Remove and Insert throw before SetAmount runs when positions are out of range,
                // so such a key leaves the box unchanged.
                if (txtSelLen > 0) txt = txt.Remove(selStart, txtSelLen);
                txt = txt.Insert(selStart, newChar);
                this.SetAmount(txt);

                _textBox.SelectionLength = 0;
                _textBox.SelectionStart = Math.Min(_textBox.Text.Length, Math.Max(0, (_textBox.Text.Length - selLen)));
            }
            catch (Exception)
            {
            }

            // Handled is always set, so the editor never inserts the character itself; all visible
            // text comes from SetAmount's reformat.
            e.Handled = true;
        }

        /// <summary>
        /// Specifies the behavior of resizing the control.
        /// </summary>
        /// <param name="e">The System.EventArgs instance containing the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            // Setting Height inside SetHeight raises another resize; the inequality check in
            // SetHeight stops that loop after one round.
            this.SetHeight();
            this.UpdateTextBox();
            base.OnResize(e);
        }

        /// <summary>
        /// Raises the GotFocus event.
        /// </summary>
        /// <param name="e">The System.EventArgs instance containing the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            // Redrawing here replaces any text that hasn't been parsed yet with the formatted
            // stored amount.
            this.UpdateTextBox();
            base.OnGotFocus(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            this.UpdateTextBox();
            base.OnLoad(e);
        }
        #endregion

        #region Private Methods

        private void SetHeight()
        {
            // The control is kept exactly as tall as the docked editor, whatever height the
            // designer or layout asks for.
            if (this.Height != this._textBox.Height)
                this.Height = this._textBox.Height;
        }

        private void OnAmountChanged()
        {
            if (AmountChanged != null)
                AmountChanged(this, EventArgs.Empty);
        }

        private void UpdateTextBox()
        {
            if (_defaultToZero)
            {
                // With DefaultToZero and no amount, the box shows a formatted zero while _amount
                // stays null.
                if (_amount != null) _textBox.Text = _amount.ToString();
                else _textBox.Text = (new Currency(0L)).ToString();
            }
            else
            {
                if (_amount != null) _textBox.Text = _amount.ToString();
                else _textBox.Text = string.Empty;
            }
        }

        private void SetAmount(string textAmt)
        {

            // Removing '.', '$' and ',' means the point's position in the typed text is not passed
            // on; Currency(string, false) receives the remaining characters as one run.
            textAmt = textAmt.Replace(".", "");
            textAmt = textAmt.Replace("$", "");
            textAmt = textAmt.Replace(",", "");

            // Empty input gives zero (raising AmountChanged) when DefaultToZero is set; otherwise
            // the amount is cleared with no event and the box is blanked.
            if (textAmt == null || textAmt.Length == 0)
            {
                if (_defaultToZero)
                {
                    this.Amount = (long)new Currency(0L);
                    return;
                }
                _amount = null;
                this.UpdateTextBox();
                return;
            }

            try
            {
                // The parsed Currency is converted to its long scaled value and fed through
                // Amount, so a successful parse always reformats the box and raises AmountChanged.
                this.Amount = (long)new Currency(textAmt, false);
            }
            catch (CurrencyException ce)
            {
                // On CurrencyException the message is shown, owned by this control, and the
                // previous amount is kept; any other exception is ignored the same way without a
                // message.
                MessageBox.Show(this, ce.Message);
            }

            catch (Exception)
            {
            }
        }


        #endregion

        private void _textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete is handled here because it produces no KeyPress character; it removes the
            // selection, or the character right of the caret, and re-parses the way KeyPress does.
            if (e.KeyCode == Keys.Delete)
            {
                string txt = _textBox.Text;
                int selStart = _textBox.SelectionStart;
                int selLen = _textBox.Text.Length - (selStart + _textBox.SelectionLength);
                int txtSelLen = _textBox.SelectionLength;

                try
                {
                    if (txtSelLen > 0)
                    {
                        txt = txt.Remove(selStart, txtSelLen);
                        this.SetAmount(txt);
                        _textBox.SelectionLength = 0;
                        _textBox.SelectionStart = Math.Min(_textBox.Text.Length, Math.Max(0, (_textBox.Text.Length - selLen)));
                    }

                    else if (selStart < txt.Length)
                    {
                        txt = txt.Remove(selStart, 1);
                        this.SetAmount(txt);
                        _textBox.SelectionLength = 0;
                        // After a single-character delete, one fewer character remains to the
                        // right of the caret than selLen counted, hence the +1: with selLen 4 and
                        // a reformatted text of 5 characters the caret lands at 2.
                        _textBox.SelectionStart = Math.Min(_textBox.Text.Length, Math.Max(0, (_textBox.Text.Length - selLen)))+1;
                    }
                }
                catch (Exception)
                {
                }

                e.Handled = true;
                return;
            }

            // Delete is consumed above, while every other key is passed on so the control's own
            // KeyDown subscribers see it.
            this.OnKeyDown(e);
        }
    }
}
