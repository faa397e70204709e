/*
 * Sends a change-password request to the Connectware host over HTTP and turns the XML reply into a
 * ConnectwareError. PostChangePasswordRequest gets the request body from GenerateChangePasswordXml
 * and a POST request from InitWebConnection, whose URL comes from the MemoPostConnectwareHostUrl
 * app setting. It writes the body, reads the whole reply, and passes the reply to ParseResponse
 * along with the namespace of the change-password response data. ParseResponse pulls out the
 * message id, error code, reason code and application messages. No state is shared between calls,
 * and each request gets a fresh connection and a new message GUID.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Configuration;
using System.Xml;
using System.Xml.Linq;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    internal class ConnectwareController
    {
        /// <summary>
        /// This posts changePasswordRequest
        /// </summary>
        public static ConnectwareError PostChangePasswordRequest(string userId, string currentPassword, string newPassword, string bankNumber, string vendorId)
        {
            // Stays null only when the response or reader check below fails; otherwise
            // ParseResponse always supplies an object.
            ConnectwareError error = null;
            HttpWebRequest httpReq = InitWebConnection();
            string strReqXml = GenerateChangePasswordXml(userId, currentPassword, newPassword, bankNumber, vendorId);

            // ContentLength has to be set from the encoded byte count before the request stream is
            // opened, because InitWebConnection turns off chunked sending.
            byte[] requestBytes = Encoding.ASCII.GetBytes(strReqXml);
            httpReq.ContentLength = requestBytes.Length;

            // Closing the stream ends the request body; GetResponse then sends it and waits.
            Stream requestStream = httpReq.GetRequestStream();
            requestStream.Write(requestBytes, 0, requestBytes.Length);
            requestStream.Close();

            // HttpWebRequest throws WebException on error status codes, and nothing here catches
            // it, so it reaches the caller.
            HttpWebResponse httpResp = (HttpWebResponse)httpReq.GetResponse();
            if (httpResp != null)
            {
                StreamReader strmReader = new StreamReader(httpResp.GetResponseStream());
                if (strmReader != null)
                {
                    String respText = strmReader.ReadToEnd();
                    // The enum member's name is used as the XML namespace of the response data
                    // elements.
                    error = ParseResponse(respText, ConnectwareResponseNamespace.mtvnCWSZChgPwdResData);

                    strmReader.Close();
                }
                httpResp.Close();
            }
            return error;
        }

        /// <summary>
        /// This generates the valid Connectware Change Password Request Xml
        /// </summary>
        private static string GenerateChangePasswordXml(string userID, string currentPassword, string newPassword, string bankNumber, string vendorId)
        {
            StringBuilder sb = new StringBuilder();
            // A new GUID per request goes into MsgUUID.
            Guid reqMSgId = Guid.NewGuid();

            // Encoding.UTF8.BodyName is "utf-8", so the declaration reads "UTF-8".
            XDocument xdoc = new XDocument(new XDeclaration("1.0", Encoding.UTF8.BodyName.ToUpper(), ""));

            // The vendor id goes in SrcID, the bank number in RoutingID and the current
            // credentials in BasicAuth, while the new password goes in E300205 inside the request
            // data block.
            XElement rootElem = new XElement("MtvnSvcReq",
                                    new XAttribute("xmlns", "mtvnCWSvcReq"),
                                    new XElement("MtvnSvcVer", "1.0"),
                                    new XElement("MsgUUID", reqMSgId.ToString()),
                                    new XElement("PrcsParms",
                                        new XElement("SrcID", vendorId),
                                        new XElement("TestInd", "Y")
                                        ),
                                    new XElement("Svc",
                                        new XElement("SvcParms",
                                            new XElement("ApplID", "SZ"),
                                            new XElement("SvcID", "SZChgPwd"),
                                            new XElement("SvcVer", "1.0"),
                                            new XElement("RoutingID", bankNumber)
                                        ),
                                        new XElement("Security",
                                            new XElement("BasicAuth",
                                                new XElement("UsrID", userID),
                                                new XElement("Pwd", currentPassword)
                                            )
                                        ),
                                        new XElement("MsgData",
                                            new XElement("SZChgPwdReqData",
                                                new XAttribute("xmlns", "mtvnCWSZChgPwdReqData"),
                                                    new XElement("E300205", newPassword),
                                                    new XElement("E300206", ""),
                                                    new XElement("E300207", ""),
                                                    new XElement("E300208", "0")
                                            )
                                        )
                                    )
                                );

            xdoc.Add(rootElem);

            // Flush must come before sb is read, or buffered output may be missing from the
            // returned string.
            XmlTextWriter xmlWritter = new XmlTextWriter(new StringWriter(sb));
            xmlWritter.Formatting = Formatting.Indented;
            xdoc.WriteTo(xmlWritter);
            xmlWritter.Flush();

            return sb.ToString();
        }

        /// <summary>
        /// This initializes the httpWeb connection
        /// </summary>
        private static HttpWebRequest InitWebConnection()
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["MemoPostConnectwareHostUrl"]);

            // This is a non-chunked HTTP 1.0 POST, which is why the caller sets ContentLength up
            // front.
            httpWebRequest.ProtocolVersion = HttpVersion.Version10;
            httpWebRequest.Method = "POST";
            httpWebRequest.SendChunked = false;
            httpWebRequest.ContentType = "text/xml";

            return httpWebRequest;
        }

        /// <summary>
        /// This parses the response xml
        /// </summary>
        private static ConnectwareError ParseResponse(string strResponseXml, ConnectwareResponseNamespace ns2)
        {
            // Always returned non-null; fields that are missing from the reply stay 0, Guid.Empty
            // or an empty string.
            ConnectwareError error = new ConnectwareError();
            int errCode = 0, errResnCode = 0;
            Guid responseMsgId = Guid.Empty;

            // The envelope namespace is fixed, while error and message elements are looked up in
            // the caller's data namespace.
            XNamespace ns1 = "mtvnCWSvcRes";
            XNamespace xn2 = ns2.ToString();

            // Malformed reply text throws XmlException, which reaches the caller.
            XDocument xdoc = XDocument.Parse(strResponseXml);

            // Only the first MsgUUID anywhere in the document is used; text that is not a GUID
            // throws FormatException.
            string msgUUID = xdoc.Descendants(ns1 + "MsgUUID").Select(xElem => xElem.Value).FirstOrDefault();
            if (!String.IsNullOrEmpty(msgUUID))
            {
                responseMsgId = new Guid(Convert.ToString(msgUUID));
            }

            // Non-numeric code text throws FormatException from Convert.ToInt32.
            string errCodeStr = xdoc.Descendants(xn2 + "ErrCde").Select(xElem => xElem.Value).FirstOrDefault();
            if (!String.IsNullOrEmpty(errCodeStr))
            {
                errCode = Convert.ToInt32(errCodeStr);
            }

            string errResnCodeStr = xdoc.Descendants(xn2 + "ErrResnCde").Select(xElem => xElem.Value).FirstOrDefault();
            if (!String.IsNullOrEmpty(errResnCodeStr))
            {
                errResnCode = Convert.ToInt32(errResnCodeStr);
            }

            // This query is lazy and only runs when the foreach below enumerates it.
            var ApplMsgElems = xdoc.Descendants(xn2 + "ApplMsg").Select(xElem => new
                                                                            {
                                                                                MsgNbr = xElem.Element(xn2 + "ApplMsgNbr").TryGetValue("0"),
                                                                                AppId = xElem.Element(xn2 + "ApplMsgApplId").TryGetValue("0"),
                                                                                MsgTxt = xElem.Element(xn2 + "ApplMsgTxt").TryGetValue("No message provided")
                                                                            });


            // Messages are joined with no separator: numbers 12 and 7 with texts "A" and "B" give
            // "Error 12. Message:AError 7. Message:B".
            StringBuilder strBldr = new StringBuilder();
            foreach (var applMsg in ApplMsgElems)
            {
                strBldr.AppendFormat("Error {0}. Message:{1}", applMsg.MsgNbr, applMsg.MsgTxt);
            }

            // RequestMsgId holds the MsgUUID read from the reply, not the GUID sent in the
            // request.
            error.RequestMsgId = responseMsgId;
            error.ErrCde = errCode;
            error.ErrResnCde = errResnCode;
            error.MsgTxt = strBldr.ToString();

            return error;
        }
    }

    /// <summary>
    /// Carries the parsed outcome of a Connectware call; ErrCde and ErrResnCde are 0 when the reply
    /// has no such element.
    /// </summary>
    public class ConnectwareError
    {
        public Guid RequestMsgId { get; set; }
        public int ErrCde { get; set; }
        public int ErrResnCde { get; set; }
        public string AppId { get; set; }
        public int MsgNbr { get; set; }
        public string MsgTxt { get; set; }
    }
}
