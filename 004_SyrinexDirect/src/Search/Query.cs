/*
 * Filters capture components, items and runs by a list of Criteria that must all hold. Each search
 * walks its input in order, reads the named field from each element with GetFieldValue and keeps
 * the elements for which ApplyCriteria is true. An empty Criteria list matches every element.
 */
using System.Collections.Generic;
using Syrinex.Direct.Collections;

namespace Syrinex.Direct.Search
{
	public class Query
	{
		public List<Criteria> Criteria
		{
			get { return _criteria; }
			set { _criteria = value; }
		}

		private List<Criteria> _criteria = new List<Criteria>();

		public List<CaptureComponentBase> Search(List<CaptureComponentBase> dataSet)
		{
			List<CaptureComponentBase> result = new List<CaptureComponentBase>();

			foreach (CaptureComponentBase item in dataSet)
			{
				if (ApplyCriteria(item))
				{
					result.Add(item);
				}
			}

			return result;
		}

		//Return true if all criteria have been matched
		public bool ApplyCriteria(CaptureComponentBase item)
		{
			// Stops at the first failing criterion; an exception from CheckCriteria, such as an
			// unsupported data type, ends the whole search.
			foreach (Criteria criteria in Criteria)
			{
				string testValue = item.GetFieldValue(criteria.PropertyName);
				if (criteria.CheckCriteria(testValue) == false) return false;
			}

			return true;
		}

        public CaptureItemCollection SearchItems(CaptureItemCollection dataSet)
        {
            CaptureItemCollection result = new CaptureItemCollection();

            foreach (CaptureItemBase item in dataSet)
            {
                if (ApplyCriteria(item))
                {
                    result.Add(item);
                }
            }

            return result;
        }

		/// <summary>
		/// Flattens the matching items of every run into one collection, run by run in input order.
		/// </summary>
		public CaptureItemCollection SearchItems(CaptureRunCollection runs)
		{
			CaptureItemCollection result = new CaptureItemCollection();

			foreach (CaptureRun run in runs)
			{
				result.AddRange(SearchItems(run.Items));
			}

			return result;
		}

		/// <summary>
		/// Tests the runs' own field values, not the values of their items.
		/// </summary>
		public CaptureRunCollection SearchRuns(CaptureRunCollection runs)
		{
			CaptureRunCollection result = new CaptureRunCollection();

			foreach (CaptureRun run in runs)
			{
				if (ApplyCriteria(run))
				{
					result.Add(run);
				}
			}

			return result;
		}
	}
}
