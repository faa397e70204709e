/*
 * Groups a result id with a list of risk analysis test names and statuses, all serializable to
 * XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
	[Serializable]
	[XmlType(Namespace = DirectNamespace.Direct)]
	public class RiskReviewDetails : System.ICloneable
	{
		public string ResultId { get; set; }

		public List<RiskReviewResults> ReviewResults { get; set; }

		public RiskReviewDetails()
		{
		}

		public object Clone()
		{
			// The clone shares the same ReviewResults list, so adding to or removing from it
			// changes the original too.
			var clone = new RiskReviewDetails()
			{
				ResultId = this.ResultId,
				ReviewResults = this.ReviewResults
			};
			return clone;
		}
	}

	/// <summary>
	/// RiskReviewResults
	/// </summary>
	[Serializable]
	[XmlType(Namespace = DirectNamespace.Direct)]
	public class RiskReviewResults
	{
		public RiskAnalysisType AnalysisTestName { get; set; }

		public RiskAnalysisStatus AnalysisTestStatus { get; set; }
	}
}
