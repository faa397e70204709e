/*
 * Asks for the image bytes of one item, chosen by ItemId and the ImageType in ImgType, with the
 * credentials going to the base request.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetImageBytesRequest : CaptureEngineRequest
    {
        public Guid ItemId { get; set; }
        public ImageType ImgType { get; set; }
        public GetImageBytesRequest() {}
        /// <summary>
        /// The type argument fills ImgType.
        /// </summary>
        public GetImageBytesRequest(Guid itemId, ImageType type, CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
            ItemId = itemId;
            ImgType = type;
        }
    }
}
