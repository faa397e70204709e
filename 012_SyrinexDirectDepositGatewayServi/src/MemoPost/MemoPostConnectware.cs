/*
 * Sends one memo deposit item at a time to a remote service as an XML POST and records the outcome
 * on the job object. Initialize clears and creates a temp folder, reads the host URL and debug
 * flag from app settings, and builds a request template string once. Post takes a lock shared by
 * all instances and stores the job and provider config in instance fields. It then fills a fresh
 * parse of the template and passes the text to PostXml, which sends it, parses the reply with
 * ParseResponse and writes Status, ErrorCode and ErrorMessage back onto the job. The TryGetValue
 * extension supplies fallback text for reply elements that are missing.
 */
namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Xml.Linq;
    using EvvaDex;

    internal class MemoPostConnectware : MemoPostProvider
    {
        /// <summary>
        /// Static, so Post calls on every instance run one at a time; the build, send and parse
        /// steps share instance fields such as _mpJobData and _webRequest, which must not change
        /// while a post is in progress.
        /// </summary>
        private static readonly object _syncWebRequest = new object();
        /// <summary>
        /// Set at the end of Initialize even when building the template failed, so Post calls
        /// Initialize lazily only while this is false.
        /// </summary>
        private bool _bInitialized;
        /// <summary>
        /// Read from the MemoPostDebugConnectware app setting; when true, each request, with its
        /// password masked, and each raw response are written to the status log.
        /// </summary>
        private bool _bDebugConnectware;
        /// <summary>
        /// Made new for each PostXml call by InitWebConnection and set back to null when that call
        /// ends.
        /// </summary>
        private HttpWebRequest _webRequest;
        private Syrinex.Direct.DepositGateway.Configuration.MemoPostConfigConnectware _connectwareConfig;
        /// <summary>
        /// Job of the post in progress; PostXml and ParseResponse read its ItemId, and PostXml
        /// writes the result onto it.
        /// </summary>
        private MemoPostJob _mpJobData;
        private string _strConnectwareHostUrl;
        /// <summary>
        /// Parsed again from the template for each request and then filled; GetRequestXmlForLog
        /// copies it for logging.
        /// </summary>
        private XDocument _xDocRequest;
        /// <summary>
        /// Indented XML text holding placeholder values; parsing it again for every request means
        /// no value from a previous item carries over.
        /// </summary>
        private string _strXmlRequestTemplate;
        /// <summary>
        /// Set by Initialize; in this class it is used only as a condition for debug logging.
        /// </summary>
        private string _strTempFolder;

        public MemoPostConnectware()
        {
            _strName = "Connectware";

            _bInitialized = false;
            _bDebugConnectware = false;

            _webRequest = null;
            _mpJobData = null;

            _connectwareConfig = null;
            _strXmlRequestTemplate = null;
            _xDocRequest = null;
        }

        ~MemoPostConnectware()
        {
        }

        /// <summary>
        /// Prepares a non-chunked HTTP 1.0 POST with text/xml content to the configured host URL.
        /// Returns 0 on success, or 1 when creating the request throws, for example because the URL
        /// is null or malformed. PostXml ignores this code, so a failed setup surfaces as an
        /// exception inside PostXml's own try block.
        /// </summary>
        private int InitWebConnection()
        {
            try
            {
                _webRequest = (HttpWebRequest)HttpWebRequest.Create(_strConnectwareHostUrl);
                _webRequest.ProtocolVersion = HttpVersion.Version10;
                _webRequest.Method = "POST";
                // With chunking off, the body length has to be known up front, which is why
                // PostXml sets ContentLength before opening the request stream.
                _webRequest.SendChunked = false;
                _webRequest.ContentType = "text/xml";
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent("Failed to initialize connectware Web connection", ex);
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Returns 0, or 2 only if building the template throws out to here; the template builder
        /// catches its own errors and returns whatever text it wrote. A missing host URL is only
        /// logged and does not change the result.
        /// </summary>
        public override int Initialize()
        {
            int ret = 0;

            // Resolves to a MemoPostService\Temp folder under the common application data folder.
            string strBasePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MemoPostService\\Temp");

            //
            // empty base folder
            //
            try
            {
                // GetFiles returns full paths, and Path.Combine returns its second argument when
                // that one is rooted, so the combined path is the file itself. On a first run the
                // folder does not exist yet, so GetFiles throws; the error is logged and the next
                // block creates the folder.
                foreach (string strFileName in System.IO.Directory.GetFiles(strBasePath, "*.xml"))
                {
                    MemoPostLogging.LogStatus(string.Format("Deleting temp file: {0}", System.IO.Path.Combine(strBasePath, strFileName)));
                    System.IO.File.Delete(System.IO.Path.Combine(strBasePath, strFileName));
                }
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogStatus(string.Format("Failed to delete temp folder xml files: {0}", strBasePath), ex);
            }

            try
            {
                if (!System.IO.Directory.Exists(strBasePath))
                {
                    System.IO.Directory.CreateDirectory(strBasePath);
                }
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogStatus(string.Format("Failed to create temp folder: {0}", strBasePath), ex);
            }

            _strTempFolder = strBasePath;

            //
            // read app configuration settings
            //
            try
            {
                // The AppSettings indexer gives null for a missing key, which the empty check
                // below reports; Initialize still continues.
                _strConnectwareHostUrl = System.Configuration.ConfigurationManager.AppSettings["MemoPostConnectwareHostUrl"];
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent(string.Format("Failed to read connectware host url setting from configuration file. You must specify a valid Connectware Host URL in App Config file for app setting 'MemoPostConnectwareHostUrl'. "), ex);
            }

            if (string.IsNullOrEmpty(_strConnectwareHostUrl))
            {
                MemoPostLogging.LogStatus(string.Format("Configuration Error: You must specify a valid Connectware Host URL in App Config file for app setting 'MemoPostConnectwareHostUrl'. "));
            }

            try
            {
                // TryParse accepts "true" or "false" in any letter case; a missing or other value
                // leaves debugging off.
                if (!bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["MemoPostDebugConnectware"], out _bDebugConnectware))
                {
                    _bDebugConnectware = false;       // default: debugging disabled
                }
            }
            catch (Exception ex)
            {
                string strJnk = ex.ToString();
                MemoPostLogging.LogEvent(string.Format("Failed to read connectware app debug setting from configuration file. Defaulting to : Disabled"));
            }

            //---------------------------------------------------------------
            // static xml connectware request template
            //---------------------------------------------------------------
            try
            {
                _strXmlRequestTemplate = CreateRequestXmlTemplateUsingLinq2Xml();
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent("Failed to create Connectware request xml template document dynamically using linq", ex);
                ret = 2;
            }
            // Set even when ret is 2, so a failed template is not rebuilt on later posts.
            _bInitialized = true;

            return ret;
        }

        /// <summary>
        /// No network work happens here; each post opens its own request in PostXml.
        /// </summary>
        protected override bool Connect()
        {
            _bConnected = true;
            return _bConnected;
        }

        protected override void Disconnect()
        {
            _bConnected = false;
        }

        /// <summary>
        /// Always returns 0; the outcome is read from the job's Status, ErrorCode and ErrorMessage.
        /// The arguments are cast with as, so they must be a MemoPostJob and a
        /// MemoPostConfigConnectware.
        /// </summary>
        public override int Post(ref object objDepositInfo, ref object objProvider)
        {
            lock (_syncWebRequest)
            {
                try
                {
                    // Runs inside the lock, so two first posts cannot initialize at the same
                    // moment.
                    if (_bInitialized == false)
                        Initialize();

                    _mpJobData = objDepositInfo as MemoPostJob;
                    _connectwareConfig = objProvider as Syrinex.Direct.DepositGateway.Configuration.MemoPostConfigConnectware;

                    MemoPostLogging.LogStatus(string.Format("Posting item {0} to {1}", _mpJobData.ItemId, _connectwareConfig.ProviderName));

                    string strConnectwareReqXml = "";

                    strConnectwareReqXml = CreateRequestXmlUsingLinq2Xml();

                    // The return value is not used here, because PostXml has already written the
                    // status onto the job.
                    PostXml(strConnectwareReqXml);
                }
                catch (Exception ex)
                {
                    MemoPostLogging.LogEvent("Error posting : " + ex.Message, ex);
                    _mpJobData.Status = MemoPostJob.MemoPostStatus.Failed;
                    _mpJobData.ErrorMessage = ex.Message;
                }
            }

            return 0;
        }

        /// <summary>
        /// Sends the request text, reads the whole reply and maps it onto the job, then returns the
        /// job's Status as an int. The text is encoded as ASCII, so any non-ASCII character is sent
        /// as '?'. Any exception marks the job Failed with the exception message.
        /// </summary>
        private int PostXml(string strXml)
        {
            InitWebConnection();

            try
            {
                HttpWebResponse response;
                string strData;

                //
                // request
                //
                byte[] data = Encoding.ASCII.GetBytes(strXml);
                IncrementBytesSent(data.Length);
                // Must be set before GetRequestStream, since the request is not chunked.
                _webRequest.ContentLength = data.Length;
                System.IO.Stream stream = _webRequest.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //
                // response
                //
                response = (HttpWebResponse)_webRequest.GetResponse();
                // GetResponse throws a WebException for HTTP error statuses and network failures,
                // so those cases reach the catch block rather than this branch.
                if (response != null)
                {
                    System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream());
                    if (sr != null)
                    {
                        strData = sr.ReadToEnd();
                        // Counts characters of the decoded reply, not bytes.
                        IncrementBytesReceived(strData.Length);

                        ConnectwareError connectwareError = ParseResponse(strData);

                        // Guards the Length read below against a null message.
                        if (connectwareError.MsgTxt == null)
                        {
                            connectwareError.MsgTxt = string.Empty;
                        }

                        // ErrCde 0 gives Success, and any other value gives Failed, including the
                        // -1 that ParseResponse sets when parsing fails. ErrorCode takes the
                        // reason code rather than ErrCde, so a reply with ErrCde 1 and ErrResnCde
                        // 42 records Failed with code "42".
                        _mpJobData.Status = (MemoPostJob.MemoPostStatus)((connectwareError.ErrCde == 0) ? MemoPostJob.MemoPostStatus.Success : MemoPostJob.MemoPostStatus.Failed);
                        _mpJobData.ErrorCode = connectwareError.ErrResnCde.ToString();
                        // Keeps at most 255 characters, so a 300-character message is stored as
                        // its first 255.
                        _mpJobData.ErrorMessage = connectwareError.MsgTxt.Length > 255 ? connectwareError.MsgTxt.Substring(0, 255) : connectwareError.MsgTxt;

                        sr.Close();
                    }
                    response.Close();
                }
            }
            catch (Exception ex)
            {
                IncrementErrors();
                _mpJobData.Status = MemoPostJob.MemoPostStatus.Failed;
                _mpJobData.ErrorMessage = ex.Message;

                // The WebException check runs second, so when both apply its Status text, for
                // example "ConnectFailure", replaces the socket error code.
                if (ex.InnerException is System.Net.Sockets.SocketException)
                {
                    _mpJobData.ErrorCode = ((System.Net.Sockets.SocketException)ex.InnerException).SocketErrorCode.ToString();
                }

                if (ex is System.Net.WebException)
                {
                    _mpJobData.ErrorCode = ((System.Net.WebException)ex).Status.ToString();
                }

                MemoPostLogging.LogEvent(string.Format("Error occurred while posting item to connectware. ItemId: {0}, ErrorCode: {1}", _mpJobData.ItemId, _mpJobData.ErrorCode), ex);

                _webRequest = null;
            }
            // The request object is dropped on both paths, so the next post builds a new one.
            _webRequest = null;

            return (int)_mpJobData.Status;
        }

        /// <summary>
        /// Builds the request skeleton with placeholder values that CreateRequestXmlUsingLinq2Xml
        /// overwrites for each item, and returns it as indented text with an XML declaration. On an
        /// exception it logs and returns whatever had been written, possibly an empty string.
        /// </summary>
        private string CreateRequestXmlTemplateUsingLinq2Xml()
        {
            StringBuilder strXml = new StringBuilder();

            try
            {
                XDocument xDoc = new XDocument(new XDeclaration("1.0", Encoding.UTF8.BodyName.ToUpper(), ""));

                // The filler looks these elements up in the namespace named by this xmlns value,
                // and looks up the DPOnlnDolrReqData children in the inner one. The names and
                // xmlns values here must therefore stay in step with ns0 and ns1 there.
                XElement xGrpHdr = new XElement("MtvnSvcReq",
                            new XAttribute("xmlns", "mtvnCWSvcReq"),
                            new XElement("MtvnSvcVer", "1.0"),
                            new XElement("MsgUUID", ""),
                            new XElement("PrcsParms",
                                new XElement("SrcID", "VendorId"),
                                new XElement("TestInd", "N")
                                ),
                            new XElement("Svc",
                                new XElement("SvcParms",
                                    new XElement("ApplID", "DP"),
                                    new XElement("SvcID", "DPOnlnDolr"),
                                    new XElement("SvcVer", "1.0"),
                                    new XElement("RoutingID", "BankNumber")
                                ),
                                new XElement("Security",
                                    new XElement("BasicAuth",
                                        new XElement("UsrID", "SYRINEX"),
                                        new XElement("Pwd", "PASSWORD")
                                        )
                                    ),
                                new XElement("MsgData",
                                    new XElement("DPOnlnDolrReqData", 
                                        new XAttribute("xmlns", "mtvnCWDPOnlnDolrReqData"),
                                        new XElement("E20007", "Account"),                              // demand deposit account
                                        new XElement("E20009", "M"),                                    // memo/ledger transaction (M|L)
                                        new XElement("E20010", "TranCode"),                             // transaction code
                                        new XElement("E20011", "Amount"),                               // amount - positive(+deposit)/negative(-debit) memo entry
                                        new XElement("E20012", "1"),                                    // quantity
                                        new XElement("E20013", ""),                                     // float value date
                                        new XElement("E310061", ""),                                    // override level
                                        new XElement("E20017", ""),                                     // deposit category
                                        new XElement("E20027", ""),                                     // gl account
                                        new XElement("E20028", "")                                      // gl cost center
                                    )
                                )
                            )
                        );

                xDoc.Add(xGrpHdr);

                using (System.IO.StringWriter sw = new System.IO.StringWriter(strXml))
                {
                    using (System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(sw) { Formatting = System.Xml.Formatting.Indented })
                    {
                        xDoc.WriteTo(xw);
                        xw.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent("Error occurred while creating connectware request xml format file. Exeception Message: " + ex.Message, ex);
            }

            return strXml.ToString();
        }

        /// <summary>
        /// Fills a fresh parse of the template with the current job and provider config, and
        /// returns it as indented XML without a declaration. Errors while filling are logged and
        /// rethrown, so Post marks the job Failed. If parsing the template fails, that is only
        /// logged and _xDocRequest keeps its previous value, which is null before the first
        /// successful parse.
        /// </summary>
        private string CreateRequestXmlUsingLinq2Xml()
        {
            StringBuilder strXml = new StringBuilder();

            try
            {
                XNamespace ns0 = (XNamespace)"mtvnCWSvcReq";

                //
                // key message section data 
                //
                XElement xElem = null;

                //
                // key connectware section
                //
                XNamespace ns1 = (XNamespace)"mtvnCWDPOnlnDolrReqData";
                XElement xElemApplSect = null;

                //
                // parse xml template buffer
                //
                try
                {
                    _xDocRequest = XDocument.Parse(_strXmlRequestTemplate);
                }
                catch (Exception ex)
                {
                    MemoPostLogging.LogEvent("Failed to create Connectware request xml from template buffer", ex);
                }

                //
                // request data section
                //
                XElement xBaseSect = _xDocRequest.Root;

                //
                // message uuid : item id
                //
                xBaseSect.SetElementValue(ns0 + "MsgUUID", _mpJobData.ItemId.ToString());

                //
                // vendor id, test indicator, routing number and credentials
                //
                xElem = xBaseSect.Element(ns0 + "PrcsParms").Element(ns0 + "SrcID");
                // Only the leaf element is checked for null; each Element call before it throws on
                // a missing parent, and the outer catch rethrows that.
                if (xElem != null)
                {
                    xElem.Value = _connectwareConfig.VendorId.ToString();
                }
                xElem = xBaseSect.Element(ns0 + "PrcsParms").Element(ns0 + "TestInd");
                if (xElem != null)
                {
                    xElem.Value = _connectwareConfig.TestMode ? "Y" : "N";
                }
                xElem = xBaseSect.Element(ns0 + "Svc").Element(ns0 + "SvcParms").Element(ns0 + "RoutingID");
                if (xElem != null)
                {
                    xElem.Value = _connectwareConfig.BankNumber.ToString();
                }
                xElem = xBaseSect.Element(ns0 + "Svc").Element(ns0 + "Security").Element(ns0 + "BasicAuth").Element(ns0 + "UsrID");
                if (xElem != null)
                {
                    xElem.Value = _connectwareConfig.UserId.ToString();
                }
                xElem = xBaseSect.Element(ns0 + "Svc").Element(ns0 + "Security").Element(ns0 + "BasicAuth").Element(ns0 + "Pwd");
                if (xElem != null)
                {
                    // The real password goes into the request; debug logging masks it through
                    // GetRequestXmlForLog.
                    xElem.Value = _connectwareConfig.Password.ToString();
                }

                //
                // application data section
                //
                xElemApplSect = xBaseSect.Element(ns0 + "Svc").Element(ns0 + "MsgData").Element(ns1 + "DPOnlnDolrReqData");

                //
                // tag 20007 : deposit account
                //
                xElem = xElemApplSect.Element(ns1 + "E20007");
                if (xElem != null)
                {
                    xElem.Value = _mpJobData.Account.ToString();
                }

                //
                // tag 20009 : log type
                //
                xElem = xElemApplSect.Element(ns1 + "E20009");
                if (xElem != null)
                {
                    // LogType is copied as is, replacing the template's default of "M"; the GL
                    // block below runs only when it is exactly "L".
                    xElem.Value = _connectwareConfig.LogType;
                }

                //
                // tag 20010 : Transaction code
                //
                xElem = xElemApplSect.Element(ns1 + "E20010");
                if (xElem != null)
                {
                    xElem.Value = _connectwareConfig.TransactionCode.ToString();
                }

                //
                // tag 20011 : memo amount
                //
                xElem = xElemApplSect.Element(ns1 + "E20011");
                if (xElem != null)
                {
                    // The amount is turned into text and passed through Currency.FromString, and
                    // the text of the resulting Value is what gets sent.
                    xElem.Value = Currency.FromString(_mpJobData.Amount.ToString(), false).Value.ToString();
                }

                //
                // tag 20013 : float date
                //
                xElem = xElemApplSect.Element(ns1 + "E20013");
                if (xElem != null)
                {
                    xElem.Value = _connectwareConfig.FloatValue.ToString();
                }

                //
                // tag 20017 : dep_ctg
                //
                xElem = xElemApplSect.Element(ns1 + "E20017");
                if (xElem != null)
                {
                    xElem.Value = _connectwareConfig.DepositCategory.ToString();
                }

                //
                // tag 310061 : Override Level
                //
                xElem = xElemApplSect.Element(ns1 + "E310061");
                // An OverrideLevel of 0 or below leaves the element empty; a level of 3 is sent as
                // "3".
                if (xElem != null && _connectwareConfig.OverrideLevel > 0)
                {
                    xElem.Value = _connectwareConfig.OverrideLevel.ToString();
                }
                //
                // tag 20027 : GL account number
                // tag 20028 : GL Cost Center
                //
                if (_connectwareConfig.LogType.Equals("L"))
                {
                    // GL account and cost center are filled only for LogType "L" and stay empty
                    // for any other type. A null LogType throws at the Equals call above, and the
                    // job fails.
                    xElem = xElemApplSect.Element(ns1 + "E20027");
                    if (xElem != null)
                    {
                        xElem.Value = _connectwareConfig.GLAccount;
                    }
                    xElem = xElemApplSect.Element(ns1 + "E20028");
                    if (xElem != null)
                    {
                        xElem.Value = _connectwareConfig.GLCostCenter;
                    }
                }
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent(string.Format("Error occurred while creating request xml for connectware for item {0}", _mpJobData.ItemId.ToString()), ex);
                // Rethrows so Post records the failure on the job.
                throw;
            }

            // The request goes out without an XML declaration.
            var xmlWriterSetting = new System.Xml.XmlWriterSettings() { OmitXmlDeclaration = true, Indent = true };
            using (var writer = System.Xml.XmlWriter.Create(strXml, xmlWriterSetting))
            {
                _xDocRequest.WriteTo(writer);
            }

            // Logging needs both the debug flag and a temp folder path.
            if (_bDebugConnectware && !string.IsNullOrEmpty(_strTempFolder))
            {
                MemoPostLogging.LogStatus("*** Post ***\r\n" + GetRequestXmlForLog());
            }
            
            return strXml.ToString();
        }

        /// <summary>
        /// Returns the current request as text, with every element whose local name is Pwd, in any
        /// namespace, set to asterisks. It edits a copy, so the request being sent is not changed.
        /// </summary>
        private string GetRequestXmlForLog()
        {
            XDocument xDocLog = new XDocument(_xDocRequest);

            foreach (XElement xPwd in xDocLog.Descendants().Where(xElem => xElem.Name.LocalName == "Pwd"))
            {
                xPwd.Value = "********";
            }

            return xDocLog.ToString();
        }

        /// <summary>
        /// Reads the first MsgUUID, ErrCde and ErrResnCde in the reply's two namespaces; missing or
        /// empty ones leave Guid.Empty or 0. All ApplMsg entries are joined into MsgTxt. Any
        /// failure, such as malformed XML or a non-numeric code, yields ErrCde -1 with the
        /// exception message as MsgTxt.
        /// </summary>
        private ConnectwareError ParseResponse(string strResponseXml)
        {
            ConnectwareError objConnectwareError = new ConnectwareError();

            try
            {
                int errCode = 0;
                int errReasonCode = 0;
                Guid requestMsgId = Guid.Empty;

                XNamespace ns0 = (XNamespace)"mtvnCWSvcRes";
                XNamespace ns1 = (XNamespace)"mtvnCWDPOnlnDolrResData";
                XDocument xdoc = XDocument.Parse(strResponseXml);

                string msgUUID = xdoc.Descendants(ns0 + "MsgUUID").Select(xElem => xElem.Value).FirstOrDefault();
                if (!string.IsNullOrEmpty(msgUUID))
                {
                    // A MsgUUID that is not a GUID throws here. The catch then returns an error
                    // object with a non-zero error code, so the job is marked Failed.
                    requestMsgId = new Guid(Convert.ToString(msgUUID));
                }

                string strErrCd = xdoc.Descendants(ns1 + "ErrCde").Select(xElem => xElem.Value).FirstOrDefault();
                if (!string.IsNullOrEmpty(strErrCd))
                {
                    // Convert.ToInt32 throws on text such as "A1", which sends the parse to the
                    // catch below.
                    errCode = Convert.ToInt32(strErrCd);
                }
                string strErrResnCd = xdoc.Descendants(ns1 + "ErrResnCde").Select(xElem => xElem.Value).FirstOrDefault();

                if (!string.IsNullOrEmpty(strErrResnCd))
                {
                    errReasonCode = Convert.ToInt32(strErrResnCd);
                }

                // The query runs lazily, when the foreach below enumerates it.
                var errMsg = from xElem in xdoc.Descendants(ns1 + "ApplMsg")
                             select new
                             {
                                 // Missing or empty parts fall back to "0", "0" and "No message
                                 // provided".
                                 MsgNbr = xElem.Element(ns1 + "ApplMsgNbr").TryGetValue("0"),
                                 AppId = xElem.Element(ns1 + "ApplMsgApplId").TryGetValue("0"),
                                 MsgTxt = xElem.Element(ns1 + "ApplMsgTxt").TryGetValue("No message provided")
                             };
                StringBuilder allMsg = new StringBuilder();
                foreach (var cur in errMsg)
                {
                    // Writes one line per message; an entry with text "Bad account", number 12 and
                    // no application id becomes "Bad account. Message Number:12, App. ID:0"
                    // followed by a newline.
                    allMsg.AppendFormat("{0}. Message Number:{1}, App. ID:{2}\n", cur.MsgTxt, cur.MsgNbr, cur.AppId);
                }

                // These fields are set only after the whole reply was read, so after a failure
                // they keep their defaults apart from the two that the catch sets.
                objConnectwareError.RequestMsgId = requestMsgId;
                objConnectwareError.ErrCde = errCode;
                objConnectwareError.ErrResnCde = errReasonCode;
                objConnectwareError.MsgTxt = allMsg.ToString();
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent(string.Format("Error occurred while parsing response xml from connectware for item {0}", _mpJobData.ItemId.ToString()), ex);
                objConnectwareError.ErrCde = -1;
                objConnectwareError.MsgTxt = ex.Message;
            }

            if (_bDebugConnectware && !string.IsNullOrEmpty(_strTempFolder))
            {
                // The raw reply is logged even if parsing failed.
                MemoPostLogging.LogStatus("*** Response ***\r\n" + strResponseXml);
            }

            return objConnectwareError;
        }
    }

    public static class ExtensionMethods
    {
        /// <summary>
        /// Returns the element's Value when the element exists and that text is non-empty,
        /// otherwise the fallback. Value joins the text of all descendant nodes.
        /// </summary>
        public static string TryGetValue(this XElement xe, string ifNullOrEmpty)
        {
            if (xe != null && (!string.IsNullOrEmpty(xe.Value)))
            {
                return (xe.Value);
            }
            return (ifNullOrEmpty);
        }
    }
}
