/*
 * Summarizes a capture run as totals, per-type item counts, a sequence range and a list of
 * lightweight item records, and keeps a reference to the source run for GetCaptureRun. The
 * constructor that takes a run fills everything through the protected CopyFrom. The parameterless
 * one leaves defaults for setters to fill, as XML serialization does. Instances can be ordered by
 * creation time with CreatedComparison. The public CopyFrom copies scalar fields and the run
 * reference from another summary.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Syrinex.EvvaDex;

namespace Syrinex.Direct
{
	[XmlType(Namespace = Namespaces.Direct)]
	public class CaptureRunInfo : Object, ICaptureRunInfo
	{
		#region Constructors

		public CaptureRunInfo()
		{
		}

		public CaptureRunInfo(CaptureRun run)
		{
			// A null run leaves every field at its default: empty Id, DateTime.MinValue dates,
			// zero counts and no run reference.
			if (run != null)
			{
				CopyFrom(run);
			}
		}

		#endregion

		#region Public properties

		private Guid _id = Guid.Empty;
		public Guid Id
		{
			get { return _id; }
			set { _id = value; }
		}

		private Currency _totalCredits;
		public Currency TotalCredits
		{
			get { return _totalCredits; }
			set { _totalCredits = value; }
		}

		private Currency _totalDebits;
		public Currency TotalDebits
		{
			get { return _totalDebits; }
			set { _totalDebits = value; }
		}

		private DateTime _processingDate = DateTime.MinValue;
		public DateTime ProcessingDate
		{
			get { return _processingDate; }
			set { _processingDate = value; }
		}

		private DateTime _runCreated = DateTime.MinValue;
		public DateTime RunCreated
		{
			get { return _runCreated; }
			set { _runCreated = value; }
		}

		private double _firstSequence;
		public double FirstSequence
		{
			get { return _firstSequence; }
			set { _firstSequence = value; }
		}

		private double _lastSequence;
		public double LastSequence
		{
			get { return _lastSequence; }
			set { _lastSequence = value; }
		}

		private int _itemCount;
		public int ItemCount
		{
			get { return _itemCount; }
			set { _itemCount = value; }
		}

		private int _debitItemCount;
		public int DebitItemCount
		{
			get { return _debitItemCount; }
			set { _debitItemCount = value; }
		}

		private int _creditItemCount;
		public int CreditItemCount
		{
			get { return _creditItemCount; }
			set { _creditItemCount = value; }
		}

		private string _workTypeName;
		public string WorkTypeName
		{
			get { return _workTypeName; }
			set { _workTypeName = value; }
		}

		private bool _IsLocked;
		public bool IsLocked
		{
			get { return _IsLocked; }
			set { _IsLocked = value; }
		}

		/// <summary>
		/// Created with the instance and never replaced, so Items is never null; it holds both
		/// current and removed items.
		/// </summary>
		private List<LightWeightCaptureItem> _ItemIds = new List<LightWeightCaptureItem>();
		public List<LightWeightCaptureItem> Items
		{
			get { return _ItemIds; }
		}

		#endregion

		protected CaptureRun Run
		{
			get { return _run; }
			set { _run = value; }
		}

		public ProcessingStage Stage
		{
			get { return _stage; }
			set { _stage = value; }
		}

		/// <summary>
		/// Orders ascending by RunCreated, for use with List.Sort; a null entry throws when its
		/// RunCreated is read.
		/// </summary>
		public static Comparison<CaptureRunInfo> CreatedComparison = delegate(CaptureRunInfo x, CaptureRunInfo y)
		{
			return x.RunCreated.CompareTo(y.RunCreated);
		};

		private CaptureRun _run;
		private ProcessingStage _stage;

		/// <summary>
		/// Copies the information from a non-archived run to this information instance
		/// </summary>
		/// <param name="run"></param>
		protected void CopyFrom(CaptureRun run)
		{
			this.Id = run.Id;
			this.ItemCount = run.Items.Count;
			this.ProcessingDate = run.ProcessingDate;
			this.RunCreated = run.Created;
			this.WorkTypeName = run.WorkTypeName;
			this.IsLocked = run.IsLocked;

			// For an empty run, sequences, totals and debit and credit counts stay at their
			// defaults, and removed items are not listed.
			if (run.Items.Count > 0)
			{
				// First and last sequence come from list positions, not a minimum or maximum, so
				// they follow the item order in the run.
				this.FirstSequence = run.Items[0].CaptureSequence;
				this.TotalCredits = run.GetTotalCredits();
				this.TotalDebits = run.GetTotalDebits();
				this.LastSequence = run.Items[run.Items.Count - 1].CaptureSequence;

				// Items of type None or Both count as neither, so for items typed Debit, Credit
				// and Both, ItemCount is 3 but each per-type count is 1.
				foreach (CaptureItemBase item in run.Items)
				{
					switch (item.AmountType)
					{
						case AmountType.Debit:
							this.DebitItemCount++;
							break;
						case AmountType.Credit:
							this.CreditItemCount++;
							break;
						case AmountType.None:
							break;
						case AmountType.Both:
							break;
					}
					this.Items.Add(LightWeightCaptureItem.FromItem(item));
				}

				// Removed items are added after the current ones, so Items.Count can exceed
				// ItemCount.
				foreach (CaptureItemBase removedItem in run.RemovedItems)
				{
					this.Items.Add(LightWeightCaptureItem.FromItem(removedItem));
				}
			}

			Run = run;
		}

		/// <summary>
		/// Copies the information from one run info to another.
		/// </summary>
		/// <param name="info"></param>
		public void CopyFrom(CaptureRunInfo info)
		{
			// Items, IsLocked and Stage are not copied, and the run reference is shared rather
			// than duplicated.
			Run = info.Run;
			RunCreated = info.RunCreated;
			FirstSequence = info.FirstSequence;
			LastSequence = info.LastSequence;
			Id = info.Id;
			ItemCount = info.ItemCount;
			ProcessingDate = info.ProcessingDate;
			TotalCredits = info.TotalCredits;
			TotalDebits = info.TotalDebits;
			DebitItemCount = info.DebitItemCount;
			CreditItemCount = info.CreditItemCount;
			WorkTypeName = info.WorkTypeName;
		}

		/// <summary>
		/// Gets the underlying capture run represented by this information instance.
		/// </summary>
		/// <remarks>
		/// The run may be instantiated from a backing store like a database where this is performed in a lazy
		/// manner.  Any instances derived from this base type need to implement their own methods to instantiate
		/// these instances.
		/// </remarks>
		/// <returns></returns>
		public virtual CaptureRun GetCaptureRun()
		{
			// Null when built by the parameterless constructor or from a null run.
			return Run;
		}
	}
}
