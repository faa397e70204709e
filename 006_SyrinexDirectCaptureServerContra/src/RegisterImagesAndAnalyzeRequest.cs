/*
 * Carries an item's XML, its image wrappers and its branch name. AsRegisterImagesRequest takes the
 * images, branch and credentials to build a RegisterImagesRequest, so the image part can go
 * through the plain register-images request.
 */
using System;
using System.Xml;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Common;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class RegisterImagesAndAnalyzeRequest : CaptureEngineRequest
    {
        public Syrinex.Direct.Common.TransmitImageWrapper[] ImageWrappers { get; set; }
        public XmlElement ItemXml { get; set; }
        public string BranchName { get; set; }
        public RegisterImagesAndAnalyzeRequest() 
        {
        }
        public RegisterImagesAndAnalyzeRequest(XmlElement item, TransmitImageWrapper[] imageWrappers, string branchName,  CaptureEngineUserCredentials credentials)
            : base(credentials)
        {    
            ItemXml = item;
            ImageWrappers = imageWrappers;
            BranchName = branchName;
        }

        /// <summary>
        /// Builds a new RegisterImagesRequest on every call, mapping ImageWrappers to Images.
        /// ItemXml is not carried over, so the built request has no item data.
        /// </summary>
        public RegisterImagesRequest AsRegisterImagesRequest() 
        { 
            return new RegisterImagesRequest
            {
                Credentials = Credentials,
                Images = ImageWrappers,
                BranchName = BranchName
            };
        }
    }
}
