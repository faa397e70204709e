/*
 * Deposit stages; the default value is Client, since None is the fourth member.
 */
namespace Syrinex.Direct
{
	public enum DepositStageType
	{
		Client,
		CaptureEngine,
		Aggregator,
		None,
		Submitted
	}
}
