/*
 * Carries a grid's new sort key and its direction (ascending or descending) to handlers of a
 * sort-order change.
 */
namespace Syrinex.Direct.Utility
{
    using System;

    public class GridSortOrderChangedEventArgs : EventArgs
    {
        #region Properties
        public string SortKey { get; set; }
        public bool SortAscending { get; set; }
        #endregion Properties

        #region Constructors
        public GridSortOrderChangedEventArgs(string key, bool ascending)
        {
            SortKey = key;
            SortAscending = ascending;
        }
        #endregion Constructors
    }
}
