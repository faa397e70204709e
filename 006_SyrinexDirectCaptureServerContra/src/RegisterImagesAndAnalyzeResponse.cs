/*
 * Uses the non-generic response base, so it returns no value of its own.
 */
namespace Syrinex.Direct.CaptureServer.Contract
{
	[System.Serializable]
    [CEContractXmlType]
	public class RegisterImagesAndAnalyzeResponse : CaptureEngineResponse
	{
        public RegisterImagesAndAnalyzeResponse()
        {
        }
	}
}
