using System;
using System.ComponentModel;

using Syrinex.EvvaDex;

namespace Syrinex.Direct
{
	/// <summary>
	/// Summary description for TransactionLogic.
	/// </summary>
	public class TransactionLogic: IDisposable
	{
		/// <summary>
		/// Subscribes to the run's group updates; Dispose must be called to detach, otherwise the
		/// run keeps this object alive.
		/// </summary>
		public TransactionLogic(CaptureRun run)
		{
			_run = run;
			_run.GroupUpdated += new ListChangedEventHandler(_run_GroupUpdated);
		}

		#region Variables

		/// <summary>
		/// Static, so the delimiter and the parsing guard are shared by every instance and every
		/// run.
		/// </summary>
		private static bool _creditsFirst = true;
		private static AmountType _transactionDelimiter = AmountType.Credit;

		private CaptureRun _run;
		private static bool _parsingActive = false;
		private bool _isDisposed = false;

		#endregion

		#region Methods

		private void _run_GroupUpdated(object sender, ListChangedEventArgs e)
		{
			// Only an item change to a group that is not yet a valid transaction triggers a
			// reparse of the whole run.
			if ((e.ListChangedType == ListChangedType.ItemChanged) 
				&& (e.NewIndex >= 0) 
				&& (e.NewIndex < _run.Groups.Count) 
				&& (!this._run.Groups[e.NewIndex].IsValidTransaction))
			{
				// rescan entire run..
				ParseTransactions(_run);
			}
		}

		#endregion

		#region Properties

		public static AmountType TransactionDelimiter
		{
			get
			{
				return _transactionDelimiter;
			}
			set
			{
				_transactionDelimiter = value;
			}
		}

		#endregion

		#region Static Methods 

		/// <summary>
		/// Sees if the item is a new transaction
		/// </summary>
		/// <param name="newItem"></param>
		/// <param name="previousItem"></param>
		/// <returns>true if new, false if not</returns>
		public static bool IsNewTransaction(AmountType newItem, AmountType previousItem)
		{
			// Only the first delimiter of a consecutive run starts a transaction; for Credit,
			// Debit, Credit, Credit, Debit the new ones begin at positions 0 and 2.
			if ((newItem == TransactionDelimiter) && (previousItem != TransactionDelimiter))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Parses the run's transactions. 
		/// This parse takes place before the items go into a group so that the group builder can see the end of a group item,
		/// and generate a header group item.  The header group items, move the index of each item in that group by 1, so the
		/// trick here is to iterate backwards through the run, and ending back to the beginning.
		/// </summary>
		/// <param name="run"></param>
		public static void ParseTransactions(CaptureRun run)
		{
            Auditor.LogMessage("Enter TransactionLogic.ParseTransactions", "Debug");

			var start = DateTime.Now; // Stop watch..
			// The static flag makes the method non-reentrant: group changes raised while it is
			// moving items call back here and return at once.
			if (_parsingActive)
			{
                Auditor.LogMessage("Exit TransactionLogic.ParseTransactions, parsing already active.", "Debug");
				return;
			}

			try
			{
				_parsingActive = true;
				int index = 0;
				// Starting as the delimiter means a leading delimiter item does not open a new
				// group.
				var priorItem = TransactionDelimiter;
				Transaction thisGroup = null;
				CaptureGroup group = null;
				CaptureItemBase item = null;

				// Walks from the last group to the first so groups inserted after the current
				// index do not shift those still to visit.
				for (int groupIndex = run.Groups.Count-1; groupIndex >= 0; groupIndex--)
				{
					index = groupIndex;
					group = run.Groups[groupIndex];
                    if (!group.IsValidTransaction)
                    {
                        // A group whose first item is not a delimiter belongs to the previous
                        // transaction, so its leading items move back until a delimiter is met.
                        if( group.Items.Count > 0 && group.Items[0].AmountType != TransactionDelimiter && groupIndex != 0)
                        {
                            if (groupIndex != 0 && group.Items.Count > 0)
                            {
                                var prevGroup = run.Groups[groupIndex-1];
                                Auditor.LogMessage("TransactionLogic.ParseTransactions - Move current " + group.Id.ToString() + " group to previous group " + prevGroup.Id.ToString(),
                                    "Debug");

                                while(group.Items.Count > 0)
                                {
                                    item = group.Items[0];
                                    if (item.AmountType == TransactionDelimiter)
									{
										break;
									}
                                    
                                    group.Items.RemoveAt(0);
                                    prevGroup.Items.Add(item);
                                }
                            }                            
                        }

                            // Optimization, if the FIRST item isn't a delimiter, then move all the items BACK to the previous group.
                            // modified to be on the back of the list as we are moving from back to front of the run.
                        else if (group.Items.Count > 0 
                            && group.Items[group.Items.Count-1].AmountType == TransactionDelimiter
                            && groupIndex < run.Groups.Count-1)
                        {
                            // move to the next group, items before the delimiter to group added
                            var nextGroup = run.Groups[groupIndex+1];
                            Auditor.LogMessage("TransactionLogic.ParseTransactions - Move current group " + group.Id.ToString() + " to next group " + nextGroup.Id.ToString(),
                                "Debug");
                            
                            // The loop takes the last item each time while checking by index;
                            // since it counts down together with the shrinking list, both refer to
                            // the same item.
                            for (int i= group.Items.Count-1; i >= 0; --i)
                            {
                                if(group.Items[i].AmountType != TransactionDelimiter)
                                {
                                    break;
                                }
                                item = group.Items[group.Items.Count-1];
                                group.Items.RemoveAt(group.Items.Count-1);
                                nextGroup.Items.Insert(0, item);
                            }
                            // Marked valid so the later pass does not split it again.
                            nextGroup.IsValidTransaction = true;
                        }
                        else
                        {
                            // here we move items first to the group then parse for
                            // delimiter to establish the actual number of groups

                            Auditor.LogMessage("TransactionLogic.ParseTransactions - Move current group " + group.Id.ToString() + " to new group",
                                "Debug");

                            var i= 0;
                            thisGroup = null;
                            priorItem = TransactionDelimiter;
                            // i advances only while no new group is open; once one is, each item
                            // is taken from position i and appended to the newest group.
                            while(i < group.Items.Count)
                            {
                                item = group.Items[i];
                                if (IsNewTransaction(item.AmountType, priorItem))
                                {
                                        thisGroup = new Transaction();
                                        thisGroup.ConstraintName = group.ConstraintName;
                                        thisGroup.Level = group.Level;
                                        thisGroup.Origin = group.Origin;
                                        // The new group copies its settings from the group being
                                        // split.
                                        thisGroup.ParentRun = group.ParentRun;
										// insert before the current index..
                                        run.Groups.Insert(++index, thisGroup);
                                }
                                if (thisGroup != null)
                                {
                                    group.Items.RemoveAt(i);
                                    thisGroup.Items.Add(item);
                                }
                                else
                                {
                                    i++;
                                }
                            
                                // Carried across the items of this group, so a delimiter run
                                // within the group is not split.
                                priorItem = item.AmountType;
                            }
                        }

                        group.IsValidTransaction = true;
                        // Empty groups are dropped, but the last remaining group is kept even if
                        // empty.
                        if (group.Items.Count == 0 && run.Groups.Count > 1) // if nothing on this group then remove it..
                        {
                            run.Groups.RemoveAt(groupIndex);
                        }
                    }
                }
			}
			catch (Exception ex)
			{
				// Rethrowing this way resets the stack trace.
				throw ex;
			}
			finally
			{
				// Stop watch..
				var finish = DateTime.Now - start;

				Auditor.LogMessage("Exit TransactionLogic.ParseTransactions Total Time (ms): " + finish.TotalMilliseconds, "Debug");
				// Cleared in finally so a failed parse does not block every later one.
				_parsingActive = false;
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			if (!_isDisposed)
			{
				// A new delegate over the same target and method removes the earlier subscription.
				_run.GroupUpdated -= new ListChangedEventHandler(_run_GroupUpdated);
				_run = null;
				_isDisposed = true;
			}
		}

		#endregion
	}
}
