/*
 * Declares access to the full capture run behind a run summary.
 */
using Syrinex.EvvaDex;

namespace Syrinex.Direct
{
	public partial interface ICaptureRunInfo
	{
		CaptureRun GetCaptureRun();
	}
}
