using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Serialization;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Utility;
using System.Net.Security;
using System.IO;
using System.Text;
using System.Security.Authentication;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    /// <summary>
    /// Memo post provider for the Horizon core system.
    /// </summary>
    public class MemoPostHorizon : MemoPostProvider
    {
        /// <summary>
        /// SslStream takes its protocols per call, so the handshakes below allow TLS 1.2 only.
        /// </summary>
        private const SslProtocols _Tls12 = SslProtocols.Tls12;

        /// <summary>
        /// ServicePointManager is process-wide: assigning it changes the default for every HTTP
        /// request in the AppDomain. SslStream does not read it.
        /// </summary>
        private const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;
        /// <summary>
        /// Flag to indicate if the Horizon connection has been initialized
        /// </summary>
        bool _bInitialized;

        /// <summary>
        /// Horizon Memopost configuration data
        /// </summary>
        MemoPostConfigHorizon _horizonConfig;
        /// <summary>
        /// Job data to use when doing a memopost
        /// </summary>
        MemoPostJob _mpJobData;

        /// <summary>
        /// Constructor
        /// </summary>
        public MemoPostHorizon()
        {
            _strName = "Horizon";

            _bInitialized = false;
            _mpJobData = null;
            _horizonConfig = null;
        }
        /// <summary>
        /// Destructor
        /// </summary>
        ~MemoPostHorizon()
        {

        }

        /// <summary>
        /// Accepts the server certificate only when there are no policy errors; any error makes
        /// AuthenticateAsClient throw, and the callers' catch blocks handle it.
        /// </summary>
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private static object _syncWebRequest = new object();

        /// <summary>
        /// Reads into the buffer until a CR has arrived, the stream ends or the buffer is full.
        /// </summary>
        private static int ReadReply(Stream stream, byte[] buffer)
        {
            int total = 0;
            while (total < buffer.Length)
            {
                int n = stream.Read(buffer, total, buffer.Length - total);
                if (n <= 0)
                {
                    break;
                }
                total += n;
                if (Array.IndexOf(buffer, (byte)13, 0, total) >= 0)
                {
                    break;
                }
            }
            return total;
        }

        /// <summary>
        /// Method to initialize the connection to Horizon 
        /// </summary>
        /// <returns>1 on error, 0 on success</returns>
        public override int Initialize()
        {
            // Signs on once to check the credentials, using the job and config from the last Post;
            // before any Post both are null and the call returns 1. Any exception returns 1. A
            // reply without a numeric JobNbr clears _bConnected and returns 1.
            _bInitialized = false;

            try
            {
                SignonRq rq = new SignonRq();
                // Guid.ToString gives the 36-character hyphenated form, so this keeps the first
                // block of 8 hex digits; 3f2504e0-4f89-11d3-9a0c-0305e82c3301 gives "3f2504e0".
                rq.SEQUENCE = _mpJobData.ItemId.ToString().Substring(0,8);
                rq.UserID = _horizonConfig.UserName;
                rq.PassWord = _horizonConfig.Password;
                //AF1000808 Can pass empty tag for this field
                rq.Release = _horizonConfig.Release;
                //ignore remaining tags comming in else tags missing by default
                 
                byte[] rqbuffer = new byte[2048];

                // XmlSerializer omits the members left null (Vendor, Filler01, Filler02), so the
                // signon carries only the tags set above. The root element takes the class name.
                XmlSerializer serializer = new XmlSerializer(typeof(SignonRq));
                byte[] writeBuffer = null;
                // ASCII with no indentation keeps the message on one line, so the CR LF appended
                // below is its only line break.
                var xmlSettings = new XmlWriterSettings { Indent = false, NewLineHandling = NewLineHandling.None, Encoding = System.Text.Encoding.ASCII };
                ServicePointManager.SecurityProtocol = (Tls12);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (XmlWriter xw = XmlWriter.Create(ms, xmlSettings))
                    {
                        serializer.Serialize(xw, rq);

                        // CR LF ends the message on the wire; replies are cut at their first CR
                        // the same way.
                        ms.WriteByte((byte)13);
                        ms.WriteByte((byte)10);

                        writeBuffer = ms.ToArray();
                    }
                }

                //we write to the server our signon
                using (TcpClient tClient = new TcpClient(_horizonConfig.ServerName, _horizonConfig.Port))
                {
                    //do we need to use SSL Stream
                    if (_horizonConfig.SSLEnabled)
                    {
                        using (SslStream ssl = new SslStream(tClient.GetStream(), false, new RemoteCertificateValidationCallback(ValidateServerCertificate), null))
                        {
                            // No client certificates; the last argument turns on revocation
                            // checking.
                            ssl.AuthenticateAsClient(_horizonConfig.ServerName, null, _Tls12, true);

                            ssl.Write(writeBuffer);
                            // Reads until the CR that ends the reply arrives; bytes past what
                            // arrived stay zero.
                            ReadReply(ssl, rqbuffer);
                        }


                    }
                    else
                    {
                        //for non SSL
                        using (NetworkStream ns = tClient.GetStream())
                        {
                            ns.Write(writeBuffer, 0, writeBuffer.Length);
                            ReadReply(ns, rqbuffer);
                        }
                    }
                }

                // The decode covers the whole 2048-byte buffer, trailing zeros included, and
                // cutting at the first CR drops them. A reply with no CR makes IndexOf return -1
                // and Substring throw, which ends in the catch.
                string strRs = Encoding.ASCII.GetString(rqbuffer);

                //strip off the cr if any
                strRs = strRs.Substring(0, strRs.IndexOf("\r"));

                SignonRs rs = XmlFactory.FromXmlString<SignonRs>(strRs);

                int iJobNo = -1;
                // Only a numeric JobNbr counts as a successful signon.
                _bConnected = Int32.TryParse(rs.ResponseData.JobNbr, out iJobNo);

                // Logs the raw buffer rather than the cut string.
                MemoPostLogging.LogStatus(string.Format("Horizon Authentication Result: {0}", Encoding.ASCII.GetString(rqbuffer)));
                if (!_bConnected)
                {
                    return 1;
                }
                _bInitialized = true;
            }
            catch (Exception e)
            {
                _bInitialized = false;
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Method to connect to Horizon MemoPost
        /// </summary>
        /// <returns></returns>
        protected override bool Connect()
        {
            // No socket is opened here; Post and Initialize each open their own connection, so
            // this only sets the flag.
            _bConnected = true;
            return _bConnected;
        }

        /// <summary>
        /// Method to disconnect from Horizon MemoPost
        /// </summary>
        protected override void Disconnect()
        {
            // Only clears the flag; the using blocks in Post and Initialize close the connections.
            _bConnected = false;
        }

        /// <summary>
        /// Method to post to the Horizon Memopost system
        /// </summary>
        /// <param name="objDepositInfo">Job data to post</param>
        /// <param name="objProvider">MemoPost provider data</param>
        /// <returns>0 when done, -1 when the signon fails</returns>
        public override int Post(ref object objDepositInfo, ref object objProvider)
        {
            // Kept in fields because CreateRequest and Initialize read them. Returns -1 only when
            // the signon reply has no numeric JobNbr. Every failure marks the job Failed, and all
            // but that one still return 0, so callers must check Status rather than the return value.
            _mpJobData = objDepositInfo as MemoPostJob;
            _horizonConfig = objProvider as MemoPostConfigHorizon;
            // Allocated outside the try so the catch can log whatever part of the reply arrived.
            byte[] result = new byte[2048];

            try
            {
                SignonRq rq = new SignonRq();
                rq.SEQUENCE = _mpJobData.ItemId.ToString().Substring(0,8);
                rq.UserID = _horizonConfig.UserName;
                rq.PassWord = _horizonConfig.Password;
                //AF1000808 Can pass empty tag for this field
                rq.Release = _horizonConfig.Release;
                //ignore remaining tags comming in else tags missing by default
                byte[] rqbuffer = new byte[2048];

                XmlSerializer serializer = new XmlSerializer(typeof(SignonRq));
                byte[] writeBuffer = null;
                var xmlSettings = new XmlWriterSettings { Indent = false, NewLineHandling = NewLineHandling.None, Encoding = System.Text.Encoding.ASCII };

                using (MemoryStream ms = new MemoryStream())
                {
                    using (XmlWriter xw = XmlWriter.Create(ms, xmlSettings))
                    {
                        serializer.Serialize(xw, rq);

                        ms.WriteByte((byte)13);
                        ms.WriteByte((byte)10);

                        writeBuffer = ms.ToArray();
                    }
                }

                XmlSerializer memoXm = new XmlSerializer(typeof(TrnsAddMemoRq));

                byte[] memoPostWriteBuffer = null;

                // Each call to CreateRequest draws a new random trace number.
                TrnsAddMemoRq memoPostrq = CreateRequest();
                using (MemoryStream ms = new MemoryStream())
                {
                    using (XmlWriter xw = XmlWriter.Create(ms, xmlSettings))
                    {
                        memoXm.Serialize(xw, memoPostrq);

                        ms.WriteByte((byte)13);
                        ms.WriteByte((byte)10);

                        memoPostWriteBuffer = ms.ToArray();
                    }
                }

                string strXml = XmlFactory.ToXmlString<TrnsAddMemoRq>(CreateRequest());
                //we write to the server our signon
                ServicePointManager.SecurityProtocol = (Tls12);
                // Signon and memo travel over one connection, in that order: a TLS session when
                // SSLEnabled is set, as in Initialize, else the plain stream.
                using (TcpClient tClient = new TcpClient(_horizonConfig.ServerName, _horizonConfig.Port))
                {
                    using (Stream stream = _horizonConfig.SSLEnabled ? new SslStream(tClient.GetStream(), false, new RemoteCertificateValidationCallback(ValidateServerCertificate), null) : (Stream)tClient.GetStream())
                    {
                        if (_horizonConfig.SSLEnabled)
                            ((SslStream)stream).AuthenticateAsClient(_horizonConfig.ServerName, null, _Tls12, true);

                        //first we sign in 
                        stream.Write(writeBuffer, 0, writeBuffer.Length);
                        ReadReply(stream, rqbuffer);

                        string strResult = Encoding.ASCII.GetString(rqbuffer);

                        strResult = strResult.Substring(0, strResult.IndexOf("\r"));

                        SignonRs rs = XmlFactory.FromXmlString<SignonRs>(strResult);

                        int iJobNo = -1;
                        _bConnected = Int32.TryParse(rs.ResponseData.JobNbr, out iJobNo);

                        // Returning here disposes the stream and socket before any memo is sent.
                        if (!_bConnected)
                        {
                            _mpJobData.Status = MemoPostJob.MemoPostStatus.Failed;
                            return -1;
                        }

                        //then memopost to Horizon
                        stream.Write(memoPostWriteBuffer, 0, memoPostWriteBuffer.Length);
                        // Reads until the CR that ends the reply arrives or the buffer is full.
                        ReadReply(stream, result);
                    }
                }

                string strRs = Encoding.ASCII.GetString(result);

                //strip off the cr if any
                strRs = strRs.Substring(0, strRs.IndexOf("\r"));

                TrnsAddMemoRs rs2 = XmlFactory.FromXmlString<TrnsAddMemoRs>(strRs);

                MemoPostLogging.LogStatus(string.Format("Horizon Memopost Response Message: {0} For ItemId: {1}",
                    rs2.Message, _mpJobData.ItemId.ToString()));

                if (rs2.Error != null)
                {
                    _mpJobData.Status = MemoPostJob.MemoPostStatus.Failed;
                    _mpJobData.ErrorMessage = rs2.Error.ErrorMessage;
                }
            }
            catch(Exception exc)
            {
                MemoPostLogging.LogEvent("Error posting : " + exc.Message, exc);
                MemoPostLogging.LogEvent("Error Results : " + Encoding.ASCII.GetString(result), exc);
                // The failure is recorded only on the job; the caller still gets 0.
                _mpJobData.Status = MemoPostJob.MemoPostStatus.Failed;
                _mpJobData.ErrorMessage = exc.Message;
            }

            return 0;
        }

        /// <summary>
        /// Generates a TrnsAddMemoRq for sending to Horizon
        /// </summary>
        /// <returns></returns>
        private TrnsAddMemoRq CreateRequest()
        {
            // "SV" when the configured code appears in the lowercased TranCode, otherwise "DD".
            // Only TranCode is lowercased, so a configured code containing capitals never matches.
            string applCode = "DD";

            if (_mpJobData.TranCode.ToLower().Contains(_horizonConfig.TransactionCode.ToString()))
            {
                applCode = "SV";
            }

            // The upper bound of Next is exclusive, so the value is always 8 digits, 10000000 to
            // 99999998. The same number fills Sequence and TraceNumber.
            int ran = new Random().Next(10000000, 99999999);            

            // AvailableAmount is Amount times the configured percentage over 100; 250.00 at 40
            // gives 100. Its ToString, like TransAmt's, uses the thread culture for the decimal
            // separator. Members set to string.Empty are still written as empty tags, unlike null
            // ones.
            TrnsAddMemoRq rq = new TrnsAddMemoRq()
            {
                AccountNumber = _mpJobData.Account,
                ApplicationCode = applCode,
                AvailableAmount = (_mpJobData.Amount * (decimal)_horizonConfig.AvailableAmount / 100).ToString(),
                AvailableCalFlag = string.Empty,
                BatchId = string.Empty,
                CheckNumber = "0",
                CurrentAmount = "0",
                DbCrFlag = "C",
                DelModFlag = string.Empty,
                DescriptionOne = string.Empty,
                DescriptionTwo = string.Empty,
                FutureTwo = string.Empty,
                FutureThree = string.Empty,
                IgnoreDynamic = string.Empty,
                InCodeFlag = string.Empty,
                InCrrFlag = string.Empty,
                NextDayFlag = string.Empty,
                Sequence = ran.ToString(),
                ServiceFlag = string.Empty,
                Subscribe = string.Empty,
                TraceNumber = ran.ToString(),
                TranPtDt = "0",
                TransAmt = _mpJobData.Amount.ToString(),
                TransCode = "0000",
                UpdateBalFlag = string.Empty,
                UpdateTFFlag = string.Empty,
                UpdateTHFlag = string.Empty,
                VendorId = string.Empty
            };

            return rq;
        }
    }

    public class SignonRs
    {
        public ResponseData ResponseData { get; set; }
    }

    public class ResponseData
    {
        public string Sequence { get; set; }
        public string ReturnDesc { get; set; }
        public string ReleaseLvl { get; set; }
        public string IRBLvl { get; set; }
        public string JobName { get; set; }
        public string JobNbr { get; set; }
        public string MDWVer { get; set; }
    }

    /// <summary>
    /// Element names come from the attributes below; null members are left out of the XML.
    /// </summary>
    public class SignonRq
    {
        [XmlElement(ElementName = "VENDORID")]
        public string Vendor { get; set; }
        [XmlElement(ElementName = "SEQUENCE")]
        public string SEQUENCE { get; set; }
        [XmlElement(ElementName = "USERID")]
        public string UserID { get; set; }
        [XmlElement(ElementName = "PASSWORD")]
        public string PassWord { get; set; }
        [XmlElement(ElementName = "RELEASE")]
        public string Release { get; set; }
        [XmlElement(ElementName = "FILLER01")]
        public string Filler01 { get; set; }
        [XmlElement(ElementName = "FILLER02")]
        public string Filler02 { get; set; }
    }

    /// <summary>
    /// CreateRequest sets every member, so each tag is always present, empty where the value is
    /// string.Empty.
    /// </summary>
    public class TrnsAddMemoRq
    {
        [XmlElement(ElementName = "VENDORID")]
        public string VendorId { get; set; }
        [XmlElement(ElementName = "SEQUENCE")]
        public string Sequence { get; set; }
        [XmlElement(ElementName = "TRANPTDT")]
        public string TranPtDt { get; set; }
        [XmlElement(ElementName = "APPLCD")]
        public string ApplicationCode { get; set; }
        [XmlElement(ElementName = "ACTNBR")]
        public string AccountNumber { get; set; }
        [XmlElement(ElementName = "TRANCD")]
        public string TransCode { get; set; }
        [XmlElement(ElementName = "TRANAMT")]
        public string TransAmt { get; set; }
        [XmlElement(ElementName = "DBCRFLAG")]
        public string DbCrFlag { get; set; }
        [XmlElement(ElementName = "CHECKNBR")]
        public string CheckNumber { get; set; }
        [XmlElement(ElementName = "DESC1")]
        public string DescriptionOne { get; set; }
        [XmlElement(ElementName = "DESC2")]
        public string DescriptionTwo { get; set; }
        [XmlElement(ElementName = "FUTURE02")]
        public string FutureTwo { get; set; }
        [XmlElement(ElementName = "UPDBALFLG")]
        public string UpdateBalFlag { get; set; }
        [XmlElement(ElementName = "UPDTTHFLG")]
        public string UpdateTHFlag { get; set; }
        [XmlElement(ElementName = "UPDCTFFLG")]
        public string UpdateTFFlag { get; set; }
        [XmlElement(ElementName = "DELMODFLG")]
        public string DelModFlag { get; set; }
        [XmlElement(ElementName = "NXDYFLG")]
        public string NextDayFlag { get; set; }
        [XmlElement(ElementName = "FUTURE03")]
        public string FutureThree { get; set; }
        [XmlElement(ElementName = "IGDYNFLG")]
        public string IgnoreDynamic { get; set; }
        [XmlElement(ElementName = "AVLCALCFLG")]
        public string AvailableCalFlag { get; set; }
        [XmlElement(ElementName = "INCRRFLG")]
        public string InCrrFlag { get; set; }
        [XmlElement(ElementName = "INCODFLG")]
        public string InCodeFlag { get; set; }
        [XmlElement(ElementName = "SUBSRC")]
        public string Subscribe { get; set; }
        [XmlElement(ElementName = "BATCHID")]
        public string BatchId { get; set; }
        [XmlElement(ElementName = "TRACENBR")]
        public string TraceNumber { get; set; }
        [XmlElement(ElementName = "AVAILAMT")]
        public string AvailableAmount { get; set; }
        [XmlElement(ElementName = "CURRAMT")]
        public string CurrentAmount { get; set; }
        [XmlElement(ElementName = "SVCFLAG")]
        public string ServiceFlag { get; set; }
    }

    public class TrnsAddMemoRs
    {
        [XmlElement(ElementName = "SEQUENCE")]
        public string Sequence { get; set; }
        [XmlElement(ElementName = "MESSAGE")]
        public Message Message { get; set; }
        [XmlElement(ElementName = "ERROR")]
        public Error Error { get; set; }
    }

    public class Message
    {
        [XmlElement(ElementName = "MESSAGEID")]
        public string MessageId { get; set; }
        [XmlElement(ElementName = "MESSAGETYPE")]
        public string MessageType { get; set; }
        [XmlElement(ElementName = "MESSAGETEXT")]
        public string MessageText { get; set; }
    }

    public class Error
    {
        [XmlElement(ElementName = "MESSAGEID")]
        public string MessageId { get; set; }
        [XmlElement(ElementName = "MESSAGETYPE")]
        public string MessageType { get; set; }
        [XmlElement(ElementName = "FIELDNAME")]
        public string FieldName { get; set; }
        [XmlElement(ElementName = "ERRORMSG")]
        public string ErrorMessage { get; set; }
    }
}
