/*
 * Sends one item's XML, its front image as a string, the branch name and a RiskReviewConfiguration
 * for a risk review, with the credentials going to the base request.
 */
using System;
using System.Xml;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.CaptureServer.Contract
{
	[Serializable]
	[CEContractXmlType]
	public class PerformRiskReviewRequest : CaptureEngineRequest
	{
        public string FrontImage { get; set; }
        public XmlElement ItemXml { get; set; }
        public string BranchName { get; set; }
        public RiskReviewConfiguration RiskReviewConfig { get; set; }
        public PerformRiskReviewRequest()
        {
        }

        /// <summary>
        /// itemXml comes first and credentials last. Unlike the byte arrays used elsewhere for
        /// images, FrontImage is a string.
        /// </summary>
        public PerformRiskReviewRequest(XmlElement itemXml, string frontImage, string branchName, RiskReviewConfiguration riskReviewConfig, CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
            ItemXml = itemXml;
            FrontImage = frontImage;
            BranchName = branchName;
            RiskReviewConfig = riskReviewConfig;
        }
	}
}
