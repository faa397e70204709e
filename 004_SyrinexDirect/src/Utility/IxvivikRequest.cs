/*
 * A concrete request whose response is an IxvivikResponse; it can be built empty, from field
 * values, or by copying another request's input fields.
 */
using System.Diagnostics;

namespace Syrinex.Direct.Utility
{
    [DebuggerDisplay("DocName={DocName} Micr={Micr} Refr={Refr} Image={Image} ImageLength={ImageLength} Response={Response} SetTimeOut={SetTimeOut} ReadyEvent={ReadyEvent}")]
    public class IxvivikRequest : EltalinRequestBase
    {
        private IxvivikResponse _response = new IxvivikResponse();

    	public IxvivikRequest()
        {
        }

        /// <summary>
        /// Copies DocName, Image, ImageLength, Micr, ScanName, Refr, Reconnect, Amount,
        /// InputChannel and ProfileName; ItemId, the timeout, event and timer stay at this object's
        /// own defaults.
        /// </summary>
        public IxvivikRequest(EltalinRequestBase baseRequest)
        {
            CopyFrom(baseRequest);
        }


        public IxvivikRequest(string docname, byte[] img, uint imglen, string micr, string scanName, string refr)
        {
            DocName = docname;
            Image = img;
            ImageLength = imglen;

            Micr = micr;
            ScanName = scanName;
            Refr = refr;
        }


        public IxvivikResponse Response
        {
            get { return _response; }
        }

        /// <summary>
        /// Called from Reset, so a recycled request starts with an empty response instead of the
        /// previous results or error.
        /// </summary>
        public override void InitializeResponse()
        {
            _response = new IxvivikResponse();
        }

		/// <summary>
		/// Throws InvalidCastException if the object is not an IxvivikResponse.
		/// </summary>
		public override void SetResponse(object response)
		{
			_response = (IxvivikResponse) response;
		}

        private void CopyFrom(EltalinRequestBase baseRequest)
        {
            DocName = baseRequest.DocName;
            // The image array reference is shared with the source request, not duplicated.
            Image = baseRequest.Image;
            ImageLength = baseRequest.ImageLength;

            Micr = baseRequest.Micr;
            ScanName = baseRequest.ScanName;
            Refr = baseRequest.Refr;
            Reconnect = baseRequest.Reconnect;
            Amount = baseRequest.Amount;
            InputChannel = baseRequest.InputChannel;
            ProfileName = baseRequest.ProfileName;
        }
    }

}
