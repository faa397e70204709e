/*
 * Maps six AnalysisStatus values to their localized text from Resources. Any other value falls
 * back to Enum.ToString, which gives the member name, or the number for an undefined value.
 */
using Syrinex.Direct.Properties;

namespace Syrinex.Direct.Utility
{

	public static class AnalysisStatusExtensions
	{
		public static string ToResourceString(this AnalysisStatus status)
		{
			switch (status)
			{
				case AnalysisStatus.NotApplicable:
					return Resources.AnalysisStatus_NotApplicable;
				case AnalysisStatus.Failed:
					return Resources.AnalysisStatus_Failed;
				case AnalysisStatus.Passed:
					return Resources.AnalysisStatus_Passed;
				case AnalysisStatus.Pending:
					return Resources.AnalysisStatus_Pending;
				case AnalysisStatus.Override:
					return Resources.AnalysisStatus_Override;
				case AnalysisStatus.Disabled:
					return Resources.AnalysisStatus_Disabled;
			}
			return status.ToString();
		}
	}
}
