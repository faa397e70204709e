using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Syrinex.Direct.Gui.Controls
{
	/// <summary>
	/// Picks a cached run to extract, by processing date and creation time, and the password of the extract.
	/// Each list starts with its default text, which stands for no choice.
	/// </summary>
	public class CaptureRunExtractionControl : UserControl
	{
		private List<DateTime> _dates;
		/// <summary>
		/// Sorted by creation time, so combo item i matches Values.ElementAt(i - 1).
		/// </summary>
		private SortedDictionary<DateTime, Guid> _runs;
		private bool _filling;
		private Label dateLabel;
		private ComboBox dateComboBox;
		private Label runLabel;
		private ComboBox runComboBox;
		private Label passwordLabel;
		private TextBox passwordTextBox;

		public event EventHandler SelectedDateChanged;
		public event EventHandler SelectedRunChanged;
		public event EventHandler PasswordChanged;

		public CaptureRunExtractionControl()
		{
			InitializeComponent();
		}

		public List<DateTime> Dates
		{
			get { return _dates; }
			set { _dates = value; Fill(dateComboBox, value == null ? null : value.Select(d => (object)d.ToShortDateString())); }
		}

		/// <summary>
		/// The runs of the selected date, by creation time.
		/// </summary>
		public SortedDictionary<DateTime, Guid> Runs
		{
			get { return _runs; }
			set { _runs = value; Fill(runComboBox, value == null ? null : value.Select(r => (object)string.Format("{0:T}  {1}", r.Key, r.Value))); }
		}

		/// <summary>
		/// Item 0 always exists: the designer seeds each list with one entry and Fill puts it back.
		/// </summary>
		public string DefaultDateText { get { return (string)dateComboBox.Items[0]; } set { dateComboBox.Items[0] = value; } }
		public string DefaultRunText { get { return (string)runComboBox.Items[0]; } set { runComboBox.Items[0] = value; } }

		/// <summary>
		/// The chosen date, or DateTime.MinValue.
		/// </summary>
		public DateTime SelectedDate
		{
			// Item 0 is the default text, so item 3 maps to _dates[2].
			get { return dateComboBox.SelectedIndex > 0 ? _dates[dateComboBox.SelectedIndex - 1] : DateTime.MinValue; }
			// A date not in the list gives IndexOf -1, so 0, the default text, as does a null
			// list.
			set { dateComboBox.SelectedIndex = _dates == null ? 0 : _dates.IndexOf(value) + 1; }
		}

		/// <summary>
		/// The chosen run, or Guid.Empty.
		/// </summary>
		public Guid SelectedRunId
		{
			get { return runComboBox.SelectedIndex > 0 ? _runs.Values.ElementAt(runComboBox.SelectedIndex - 1) : Guid.Empty; }
		}

		public string Password { get { return passwordTextBox.Text; } }

		private void Fill(ComboBox comboBox, IEnumerable<object> entries)
		{
			// Clear and the reset to index 0 raise SelectedIndexChanged; the flag keeps the
			// handlers quiet meanwhile.
			_filling = true;
			object defaultText = comboBox.Items[0];
			comboBox.Items.Clear();
			comboBox.Items.Add(defaultText);
			if (entries != null) comboBox.Items.AddRange(entries.ToArray());
			comboBox.SelectedIndex = 0;
			_filling = false;
		}

		private void dateComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only a real date is reported; choosing the default text is not.
			if (!_filling && dateComboBox.SelectedIndex > 0 && SelectedDateChanged != null) SelectedDateChanged(this, e);
		}

		private void runComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Fires for the default text too, so listeners see a return to Guid.Empty.
			if (!_filling && SelectedRunChanged != null) SelectedRunChanged(this, e);
		}

		private void passwordTextBox_TextChanged(object sender, EventArgs e)
		{
			if (PasswordChanged != null) PasswordChanged(this, e);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.dateLabel = new System.Windows.Forms.Label();
			this.dateComboBox = new System.Windows.Forms.ComboBox();
			this.runLabel = new System.Windows.Forms.Label();
			this.runComboBox = new System.Windows.Forms.ComboBox();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// dateLabel
			// 
			this.dateLabel.Location = new System.Drawing.Point(3, 6);
			this.dateLabel.Name = "dateLabel";
			this.dateLabel.Size = new System.Drawing.Size(90, 20);
			this.dateLabel.Text = "Date:";
			// 
			// dateComboBox
			// 
			this.dateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dateComboBox.Items.AddRange(new object[] { string.Empty });
			this.dateComboBox.Location = new System.Drawing.Point(99, 3);
			this.dateComboBox.Name = "dateComboBox";
			this.dateComboBox.Size = new System.Drawing.Size(260, 21);
			this.dateComboBox.TabIndex = 0;
			this.dateComboBox.SelectedIndexChanged += new System.EventHandler(this.dateComboBox_SelectedIndexChanged);
			// 
			// runLabel
			// 
			this.runLabel.Location = new System.Drawing.Point(3, 33);
			this.runLabel.Name = "runLabel";
			this.runLabel.Size = new System.Drawing.Size(90, 20);
			this.runLabel.Text = "Run:";
			// 
			// runComboBox
			// 
			this.runComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.runComboBox.Items.AddRange(new object[] { string.Empty });
			this.runComboBox.Location = new System.Drawing.Point(99, 30);
			this.runComboBox.Name = "runComboBox";
			this.runComboBox.Size = new System.Drawing.Size(260, 21);
			this.runComboBox.TabIndex = 1;
			this.runComboBox.SelectedIndexChanged += new System.EventHandler(this.runComboBox_SelectedIndexChanged);
			// 
			// passwordLabel
			// 
			this.passwordLabel.Location = new System.Drawing.Point(3, 60);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(90, 20);
			this.passwordLabel.Text = "Password:";
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Location = new System.Drawing.Point(99, 57);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.Size = new System.Drawing.Size(260, 20);
			this.passwordTextBox.TabIndex = 2;
			this.passwordTextBox.UseSystemPasswordChar = true;
			this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
			// 
			// CaptureRunExtractionControl
			// 
			this.Controls.Add(this.dateLabel);
			this.Controls.Add(this.dateComboBox);
			this.Controls.Add(this.runLabel);
			this.Controls.Add(this.runComboBox);
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.passwordTextBox);
			this.Name = "CaptureRunExtractionControl";
			this.Size = new System.Drawing.Size(365, 84);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
