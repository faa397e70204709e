/*
 * Holds the raw bytes passed to SendItemImmediateProcBuffDupTest.
 */
namespace Syrinex.VectorDuplicateDetection.Interop
{
	public class DuplicateDetectionProcBuffer
	{
        public byte[] Buffer { get; set; }
    }
}
