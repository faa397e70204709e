/*
 * Shows one grid row per group of a capture run with its credits, debits and balance, colouring
 * unbalanced groups red and, under ShowUnbalanced, listing only those. Setting Run or Filter
 * rebuilds all rows through Reload, where each row's Tag keeps the group's index in the run and
 * UpdateRow fills the cells from that index. UpdateBalance refreshes a single row after a group
 * changes, and falls back to a full reload when the set of shown rows would change. A selection in
 * the grid raises SelectedGroupChanged with the group's first item, while the _selecting flag
 * keeps selection changes made by the code from raising it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Gui.Controls
{
    public enum GroupGridFilter { ShowAll, ShowUnbalanced }

    /// <summary>
    /// The transactions of the run with their credits, debits and balance; selecting one selects
    /// its first item in the grid.
    /// </summary>
    public class GroupSummaryControl : UserControl
    {
        private readonly DataGridView grid;
        private CaptureRun _run;
        private GroupGridFilter _filter;
        /// <summary>
        /// True while Reload or SetGroupSelectionByItem clears and refills rows or selection, so
        /// grid_SelectionChanged ignores those changes and raises no SelectedGroupChanged for them.
        /// </summary>
        private bool _selecting;

        public event CaptureItemEventHandler SelectedGroupChanged;
        public event EventHandler GroupFilterChanged;

        public GroupSummaryControl()
        {
            grid = new DataGridView { Name = "grid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grid.Columns.Add("Transaction", "#");
            grid.Columns.Add("Credits", "Credits");
            grid.Columns.Add("Debits", "Debits");
            grid.Columns.Add("Balance", "Balance");
            grid.SelectionChanged += grid_SelectionChanged;
            Controls.Add(grid);
        }

        public CaptureRun Run
        {
            get { return _run; }
            set { _run = value; Reload(); }
        }

        public GroupGridFilter Filter
        {
            get { return _filter; }
            set
            {
                _filter = value;
                Reload();
                // Raised after the rows were rebuilt, so handlers already see the filtered grid.
                if (GroupFilterChanged != null) GroupFilterChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>The rows shown: a row's Tag is the index of its group in the run.</summary>
        public DataGridViewRowCollection Rows { get { return grid.Rows; } }

        /// <summary>
        /// Rows are added first with only their Tag and filled in a second pass; with
        /// ShowUnbalanced and five groups of which only groups 1 and 3 are unbalanced, two rows
        /// tagged 1 and 3 result. With Run null, Clear leaves the grid empty.
        /// </summary>
        private void Reload()
        {
            _selecting = true;
            grid.Rows.Clear();
            if (_run != null)
                for (int i = 0; i < _run.Groups.Count; i++)
                    if (_filter == GroupGridFilter.ShowAll || !_run.Groups[i].IsBalanced())
                        grid.Rows[grid.Rows.Add()].Tag = i;
            for (int i = 0; i < grid.Rows.Count; i++)
                UpdateRow(grid.Rows[i]);
            _selecting = false;
        }

        private void UpdateRow(DataGridViewRow row)
        {
            var group = _run.Groups[(int)row.Tag];
            // The "#" column is one-based: the rows tagged 1 and 3 show as 2 and 4.
            row.SetValues((int)row.Tag + 1, group.TotalCredits.ToString(), group.TotalDebits.ToString(), group.GetBalance().ToString());
            row.DefaultCellStyle.ForeColor = group.IsBalanced() ? grid.DefaultCellStyle.ForeColor : System.Drawing.Color.Red;
        }

        /// <summary>Updates the balance shown for the group at index; a group not shown is added.</summary>
        public void UpdateBalance(int index)
        {
            if (_run == null || index < 0 || index >= _run.Groups.Count)
                return;
            // The row is found by its Tag, not its position, because a filtered grid has fewer
            // rows than the run has groups.
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (int)r.Tag == index);
            // A missing row, as for a group that just became unbalanced under ShowUnbalanced, or a
            // group that became balanced under that filter changes which rows exist, so the grid
            // is rebuilt; otherwise only that row's cells and colour change.
            if (row == null || (_filter == GroupGridFilter.ShowUnbalanced && _run.Groups[index].IsBalanced()))
                Reload();
            else
                UpdateRow(row);
        }

        public void UpdateBalance(CaptureItemBase item)
        {
            if (_run != null && item != null && item.ParentGroup != null)
                UpdateBalance(_run.Groups.IndexOf(item.ParentGroup));
        }

        public void SetGroupSelectionByItem(object sender, CaptureItemEventArgs e)
        {
            if (_run == null || e.Item == null || e.Item.ParentGroup == null)
                return;
            int index = _run.Groups.IndexOf(e.Item.ParentGroup);
            // When the group's row is filtered out, the current selection stays as it is.
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (int)r.Tag == index);
            if (row == null)
                return;
            _selecting = true;
            grid.ClearSelection();
            row.Selected = true;
            _selecting = false;
        }

        /// <summary>Moves the selection by step rows, staying within the list.</summary>
        public void SelectNext(int step)
        {
            if (grid.Rows.Count == 0)
                return;
            int current = grid.SelectedRows.Count > 0 ? grid.SelectedRows[0].Index : -1;
            // Clamped to the grid: with four rows and row 3 selected, step 1 gives Min(3, 4) = 3
            // and the selection stays; with nothing selected, current is -1 and step 1 picks row
            // 0. _selecting is not set here, so the move raises SelectedGroupChanged like a click.
            int next = Math.Max(0, Math.Min(grid.Rows.Count - 1, current + step));
            grid.ClearSelection();
            grid.Rows[next].Selected = true;
        }

        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            if (_selecting || grid.SelectedRows.Count == 0 || SelectedGroupChanged == null)
                return;
            var group = _run.Groups[(int)grid.SelectedRows[0].Tag];
            // A group without items raises nothing, since the event has to carry an item.
            if (group.Items.Count > 0)
                SelectedGroupChanged(this, new CaptureItemEventArgs(group.Items[0]));
        }
    }
}
