/*
 * Wraps one native engine session in managed calls. Open gets the session handle that most engine
 * calls pass to Orbocapi, and Close releases it. Send-style methods push images or settings to the
 * engine. Receive-style methods pull an XML result through GetXmlResults or a direct
 * OrbocarXmlMultiRecv call, load it with LoadXmlDocument, check the rc attribute inside it and
 * hand the document to OrbocarXmlParser. Every native return code goes through ValidateRc, which
 * throws EltalinCarException. Most public methods catch that in ThrowOutOrbocarException, which
 * logs it and then returns the code or rethrows, depending on EltalinProperties.ExceptionsEnabled.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using SyvaLor.Results;
using System.Diagnostics;
using SyvaLor.Utils;

namespace SyvaLor
{
    /// <summary>
    /// Return codes follow one rule across the class: 0 means success, and a nonzero value is
    /// either returned to the caller or thrown as EltalinCarException, depending on how the method
    /// handles errors and on ExceptionsEnabled.
    /// </summary>
    internal class Orbocar
        : IOrbocar
    {
        /// <summary>
        /// Native session handle. Open fills it through the out argument of OrbocarOpen, and every
        /// session-level engine call below passes it. It holds IntPtr.Zero before Open runs.
        /// </summary>
        IntPtr _cfd;

        /// <summary>
        /// Fetches one XML result for the given result function. The engine gets a 20480-byte
        /// result buffer and a 64-byte document-name buffer, which are read back as ANSI strings
        /// only when it returns 0; otherwise pDoc stays null.
        /// </summary>
        internal string GetXmlResults(int mode, out string pDoc,
            Types.MultiResultFunctions resultFunction)
        {
            string pResults = null;
            pDoc = null;

            var functionName =
                OrbocarConvertHelper.GetFunctionNameByCode(resultFunction);

            var pResultsUnmanaged = Marshal.AllocCoTaskMem(20480);
            var pDocUnmanaged = Marshal.AllocCoTaskMem(64);
            // The function name chosen from resultFunction goes to the engine as an unmanaged ANSI
            // string and is freed together with the two buffers below.
            var pFuncUnmanaged = Marshal.StringToCoTaskMemAnsi(functionName);

            var rc = Orbocapi.OrbocarXmlMultiRecv(_cfd, mode, pResultsUnmanaged, 20480, pDocUnmanaged, 64, pFuncUnmanaged);
            if (rc == 0)
            {
                pResults = Marshal.PtrToStringAnsi(pResultsUnmanaged);
                string tempDoc = Marshal.PtrToStringAnsi(pDocUnmanaged);
                pDoc = tempDoc;
            }

            // All three blocks are freed before the rc check, so a nonzero rc still releases them
            // before ValidateRc throws.
            Marshal.FreeCoTaskMem(pResultsUnmanaged);
            Marshal.FreeCoTaskMem(pDocUnmanaged);
            Marshal.FreeCoTaskMem(pFuncUnmanaged);


            ValidateRc(rc, "OrbocarXmlMultiRecv");

            return pResults;

        }

        #region Orbocar API

        /// <summary>
        /// Round-trips the IQA configuration through the shared _aiqaCfg. The caller's object is
        /// copied in, the engine fills the native form, and the result is copied back into the
        /// caller's object, which is the method's output.
        /// </summary>
        public int GetAiqadocConfiguration(s_aiqadoc_cnfg aiqadoc)
        {
            try
            {
                OrbocarConvertHelper.Convert_s_aiqadoc_cnfg(aiqadoc, _aiqaCfg);

                // The engine fills _aiqaCfg in place; a nonzero rc throws here, so the copy back
                // into aiqadoc happens only on success.
                ValidateRc(Orbocapi.orbocar_get_aiqa_configuration(_cfd, _aiqaCfg),
                    "orbocar_get_aiqa_configuration");

                OrbocarConvertHelper.Convert_s_aiqadoc_cnfg(_aiqaCfg, aiqadoc);
                
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
            
        }

        /// <summary>
        /// Receives the result for one document and merges it into the matching entry of pFullres,
        /// choosing the parser from multiResultFunctions.
        /// </summary>
        public int GetXmlResultByFunction(int mode, Types.MultiResultFunctions multiResultFunctions,
            EngineResult[] pFullres)
        {

            // The pointers start as IntPtr.Zero so the finally block can free all three even when
            // an earlier step throws; FreeCoTaskMem does nothing for IntPtr.Zero.
            IntPtr pResults = IntPtr.Zero;
            IntPtr pImageDoc = IntPtr.Zero;
            IntPtr pFunction = IntPtr.Zero;
            StringReader strReader = null;

            try
            {
                var functionname = OrbocarConvertHelper.GetFunctionNameByCode(multiResultFunctions);

                pResults = Marshal.AllocCoTaskMem(20480);
                pImageDoc = Marshal.AllocCoTaskMem(64);
                pFunction = Marshal.StringToCoTaskMemAnsi(functionname);

                var rc = Orbocapi.OrbocarXmlMultiRecv(_cfd, mode, pResults, 20480, pImageDoc, 64, pFunction);

                ValidateRc(rc, "OrbocarXmlMultiRecv");

                var strResults = Marshal.PtrToStringAnsi(pResults);
                var docName = Marshal.PtrToStringAnsi(pImageDoc);

                // Both strings must hold text. An empty or whitespace result or document name is
                // raised with code 110, which the catch then returns or rethrows.
                if (string.IsNullOrWhiteSpace(strResults) || string.IsNullOrWhiteSpace(docName))
                    ThrowOrbocarException("Wrong engine result of document name",
                        110);

               strReader = new StringReader(strResults);

               // The entry updated is the one whose DocName equals the name the engine reported,
               // so callers must fill DocName in pFullres beforehand.
               var resultIndex = Array.FindIndex(pFullres, res => res.DocName == docName);

                // AiqaAdv fills regular fields and AdvRecv fills the serial field; every other
                // function value goes to the payee parser.
                switch (multiResultFunctions)
                {
                    case Types.MultiResultFunctions.AiqaAdv:
                        OrbocarXmlParser.GetXmlRegularFields(pFullres[resultIndex],strResults);
                        break;
                    case Types.MultiResultFunctions.AdvRecv:
                        OrbocarXmlParser.GetXmlSerialField(pFullres[resultIndex], strResults);
                        break;
                   default:
                        OrbocarXmlParser.GetXmlPayeeField(pFullres[resultIndex], strResults);
                        break;
                }
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
            finally
            {
                Marshal.FreeCoTaskMem(pResults);
                Marshal.FreeCoTaskMem(pImageDoc);
                Marshal.FreeCoTaskMem(pFunction);
                if (strReader != null)
                    strReader.Close();
            }

        }
        /// <summary>
        /// Builds a recodoc from the image bytes, sends it on the session and frees it in finally
        /// whether or not the send succeeded. If GetRecodoc throws, FreeRecodoc is still called
        /// with recodoc still null.
        /// </summary>
        public int IcrSend(string imgName, byte[] imgBuf, int imgLen, int mode)
        {
            s_recodoc recodoc = null;

            try
            {
                recodoc = OrbocarHelper.GetRecodoc(imgName, imgBuf, imgLen);

                ValidateRc(Orbocapi.orbocar_icr_send(_cfd, recodoc),
                    "orbocar_icr_send");

                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex, MethodBase.GetCurrentMethod().Name);
            }
            finally
            {
                OrbocarHelper.FreeRecodoc(recodoc);
            }
        }


        /// <summary>
        /// Converts each s_advres to its API form, marshals the list into one unmanaged block and
        /// asks the engine for a MICR code over advres.Length entries.
        /// </summary>
        public int AdvMicr(s_advres[] advres, out int micrcode, string magnetic, uint micrmode, ref s_micrmap micrmap)
        {
            var res =
                    advres.Select(resCs => new s_advres_api(resCs)).ToList();

            // The block is created before the try, so a failure while converting or marshaling
            // leaves by exception instead of an error code. Once created, it is freed with
            // FreeHGlobal in finally.
            var ptr = EltalinUtils.MarshalArray(res);

            try
            {
                ValidateRc(Orbocapi.orbocar_adv_micr(ptr, advres.Length, out micrcode, 
                                                     magnetic, micrmode, ref micrmap),
                    "orbocar_adv_micr");

                return 0;
            }
            catch (Exception ex)
            {
                // Out parameters must be assigned on every path, so micrcode is set to 0 before
                // the error code is returned.
                micrcode = default(int);
                return ThrowOutOrbocarException(ex, MethodBase.GetCurrentMethod().Name);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Pulls a multi-field result, checks the rc carried in the XML, and lets PopulateAdv build
        /// the field and name arrays from the document.
        /// </summary>
        public int AdvMultiRecv(out s_advres[] buf, out string[] nameBuf, out int numFields, int pack, int mode)
        {
            numFields = 0;
            buf = null;
            nameBuf = null;
            try
            {
                string docName;

                var strResults = GetXmlResults(mode, out docName, Types.MultiResultFunctions.AdvMultiRecv);

                XmlDocument doc = LoadXmlDocument(strResults, docName);

                // A return of 0 from GetXmlResults is not enough: the Image element's own rc
                // attribute is checked here, and a nonzero value throws into the catch.
                GetRcValue(doc);

                if (doc.GetElementsByTagName("Configuration")[0].Attributes["IQA_fields_number"] != null)
                {
                    numFields = int.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["IQA_fields_number"].Value);
                }
                else if (doc.GetElementsByTagName("Configuration")[0].Attributes["reco_fields_number"] != null)
                {
                    numFields = int.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["reco_fields_number"].Value);
                }
                else
                {
                    numFields = 0;
                }


                OrbocarXmlParser.PopulateAdv(out numFields, doc, out buf, out nameBuf);
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// This takes only the first parsed entry. The rc is checked when the docname attribute is
        /// missing.
        /// </summary>
        public int AdvRecv(out s_advres buf, int pack, int mode)
        {
			// buf is assigned before the try so the out rule is met on every path, including the
			// catch.
			buf = null;
            try
            {
				string docName;
                var strResults = GetXmlResults(mode, out docName, Types.MultiResultFunctions.AdvRecv);
                XmlDocument doc = LoadXmlDocument(strResults, docName);

                if ( doc.GetElementsByTagName("Image")[0].Attributes["docname"] != null)
                {
                    string[] nameBuf;
                    s_advres[] tempBuf;
                    int numFields;
                    OrbocarXmlParser.PopulateSingleAdv(out numFields, doc,out tempBuf,out nameBuf);
                    buf = tempBuf[0];
                }
                else
                {
                    // Without a docname the reply carries only a status. If its rc is 0 the method
                    // returns 0 with buf still null, so callers must check buf for null.
                    GetRcValue(doc);
                }

                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Unlike most methods here there is no catch, so a nonzero rc always raises
        /// EltalinCarException whatever ExceptionsEnabled says. The returned rc is then always 0.
        /// </summary>
        public int AdvSendWithMicr(string docName, byte[] img, int len, string micr, string scanName, string reference,
            Types.DocSign sign, string sorter, string bank, Types.AppType appType, int[] treshBuf, int treshBufSize,
            string batchId, string transId)
        {
            var rc = Orbocapi.orbocar_adv_send_with_micr(_cfd, docName, img, len, micr, scanName, reference, sign, sorter,
                bank, appType, treshBuf, treshBufSize, batchId, transId);

            ValidateRc(rc, "orbocar_adv_send_with_micr");
            return rc;
        }

        /// <summary>
        /// There is no catch here: a nonzero rc throws EltalinCarException to the caller whatever
        /// ExceptionsEnabled says, so the value returned is always 0.
        /// </summary>
        public int AdvToPayer(s_advres advres, out s_p_payer precord)
        {
            precord = new s_p_payer();
            // The managed record is copied into its API struct and passed by ref. precord is
            // created first so the out rule holds, and the engine writes into it.
            var advres_api = new s_advres_api(advres);
            int rc =  Orbocapi.orbocar_adv_to_payer(ref advres_api, precord);

            ValidateRc(rc, "orbocar_adv_to_payer");
            return rc;
        }

        /// <summary>
        /// Same flow as AdvMultiRecv but with the AiqaAdv function. The IQA section of the XML is
        /// parsed into aiqaresDoc before the fields are populated into buf and nameBuf.
        /// </summary>
        public int AiqaAdvMultiRecv(out s_advres[] buf, out string[] nameBuf, out int numFields, int pack, s_aiqares_doc aiqaresDoc, int mode)
        {
            numFields = 0;
            buf = null;
            nameBuf = null;
            try
            {
                string docName;

                var strResults = GetXmlResults(mode, out docName, Types.MultiResultFunctions.AiqaAdv);

                XmlDocument doc = LoadXmlDocument(strResults, docName);

                GetRcValue(doc);

                OrbocarXmlParser.ParseIquaResults(aiqaresDoc,doc);
                OrbocarXmlParser.PopulateAdv(out numFields, doc, out buf, out nameBuf);
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the Image rc through GetRc and, when it is nonzero, throws through ValidateRc
        /// under the name GetRc.
        /// </summary>
        private static void GetRcValue(XmlDocument doc)
        {
            ValidateRc(GetRc(doc),"GetRc");
        }

        /// <summary>
        /// Parses the engine's XML text and offers it to any intercept subscriber. An empty or
        /// whitespace string throws with code 251 before any parsing.
        /// </summary>
        private XmlDocument LoadXmlDocument(string results, string docname)
        {
            if (string.IsNullOrWhiteSpace(results))
                ThrowOrbocarException("GetXmlResults failed", 251);
            XmlDocument doc = new XmlDocument();
            // With no resolver set, DTDs and external entities referenced by the XML are not
            // fetched.
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(results);

                // Subscribers see the document only after a successful parse. An exception thrown
                // by a subscriber lands in the same catch as a parse error.
                if (InterceptXml!=null)
                {
                    InterceptXml.Invoke(this, new XmlInterceptHandlerArgs(docname, doc));
                }
            }
            catch(Exception ex)
            {
                // Parse and subscriber errors are logged with code 251 and not rethrown, so the
                // caller still receives doc and goes on with whatever it holds.
                var type = MethodBase.GetCurrentMethod().DeclaringType.ToString();
                string msg = string.Format("{0}:LoadXmlDocument, {1}", type, ex);
                EltalinProperties.Logger.LogError(msg, 251);
            }
            return doc;
        }

        /// <summary>
        /// Receives an IQA-only result and, after the XML rc check, parses it into aiqaresDoc; no
        /// field arrays are produced.
        /// </summary>
        public int AiqaMultiRecv(s_aiqares_doc aiqaresDoc, int mode)
        {
            try
            {
                string docName;

                var strResults = GetXmlResults(mode, out docName,
                    Types.MultiResultFunctions.AiqaRecv);

                XmlDocument doc = LoadXmlDocument(strResults, docName);

                GetRcValue(doc);

                OrbocarXmlParser.ParseIquaResults(aiqaresDoc, doc);
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Sends an image for IQA using the shared _aiqaCfg. When aiqadoc is null, the
        /// configuration left by Open or by an earlier IQA Get or Set call is sent unchanged.
        /// </summary>
        public int AiqaSendWithMicr(string docName, byte[] pImg, int imglen, string micr,
            string scanName, string reference, int sign, string sorter,
            string bank, Types.AppType appType, int[] treshBuf, int treshBufSize,
            string batchId, string transId, s_aiqadoc_cnfg aiqadoc)
        {
            try
            {
                if (aiqadoc != null)
                {
                    OrbocarConvertHelper.Convert_s_aiqadoc_cnfg(aiqadoc, _aiqaCfg);
                }

                var rc = Orbocapi.orbocar_aiqa_send_with_micr(_cfd, docName, pImg, imglen, micr, scanName, reference, sign
                             , sorter, bank, appType, treshBuf, treshBufSize, batchId, transId, _aiqaCfg);

                ValidateRc(rc, "orbocar_aiqa_send_with_micr");
                
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        internal int Close()
        {
            try
            {
                ValidateRc(Orbocapi.OrbocarClose(_cfd), "OrbocarClose");
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Example: rc 5 from OrbocarOpen becomes EltalinCarException with code 5 and a message
        /// starting "Orbocapi.OrbocarOpen failed ==&gt;", followed by the text looked up for 5.
        /// </summary>
        private static void ValidateRc(int rc, string funcName)
        {
            if (rc != 0)
                ThrowOrbocarException(string.Format("Orbocapi.{0} failed", funcName), rc);
        }

        public int Configure(s_recodoc recodoc)
        {
            try
            {
                ValidateRc(Orbocapi.orbocar_configure(_cfd, recodoc), "orbocar_configure");

                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// The engine writes into apexCfg; the method itself returns only the status.
        /// </summary>
        public int GetApexConfiguration(s_ApexCfg apexCfg)
        {
            try
            {
                ValidateRc(Orbocapi.orbocar_get_apex_configuration(_cfd, apexCfg),
                    "orbocar_get_apex_configuration");

                        return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        public int GetDpm(out int dpm, out int highWm, out int lowWm)
        {
            // Out parameters need values on every path, including the catch. These defaults are
            // what the caller sees if the native call raises before writing them.
            dpm = 60;
            highWm = 24;
            lowWm = 16;

            try
            {
                ValidateRc(Orbocapi.OrbocarGetDpm(_cfd, out dpm, out highWm, out lowWm),
                    "OrbocarGetDpm");
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                    MethodBase.GetCurrentMethod().Name);
            }

        }

        public int GetInfo(s_engine_info pEngInfo, s_license_info pLicenseInfo)
        {
            try
            {
                ValidateRc(Orbocapi.OrbocarGetInfo(_cfd, pEngInfo, pLicenseInfo),
                    "OrbocarGetInfo");

                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                    MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// This pattern is shared with IcrAmount and VerifyAmount: the StringBuilder capacity and
        /// the size passed to the engine are both the larger of the request and 1024. For example,
        /// 512 becomes 1024 and 4096 stays 4096.
        /// </summary>
        public int GetPaperByMicr(string micr, ref string paperBuf, int paperBufsize)
        {
            try
            {
                var paperBufStringBuilder = new System.Text.StringBuilder(Math.Max(paperBufsize, 1024));

                ValidateRc(Orbocapi.orbocar_get_paper_by_micr(_cfd, micr, paperBufStringBuilder,
                                                           Math.Max(paperBufsize,1024)),
                    "orbocar_get_paper_by_micr");

                // paperBuf is replaced only after success; on failure the caller's string keeps
                // its old value.
                paperBuf = paperBufStringBuilder.ToString();

                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        public int GetWatermark(out int waterMark)
        {
            // Set first so the out rule holds when the catch returns an error code.
            waterMark = 0;
            try
            {
                ValidateRc(Orbocapi.OrbocaGetWatermark(_cfd, out waterMark), "OrbocaGetWatermark");

                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Does not use the session handle. The amount text comes back in a StringBuilder sized as
        /// in GetPaperByMicr.
        /// </summary>
        public int IcrAmount(string sRegexp, ref string amountBuf, int amountBufize, int units, out int numAmounts)
        {
            try
            {
                var amountBufStringBuilder = new System.Text.StringBuilder(Math.Max(amountBufize, 1024));

                ValidateRc(Orbocapi.orbocar_icr_amount(sRegexp, amountBufStringBuilder,
                                                           Math.Max(amountBufize, 1024), units, out numAmounts),
                                    "orbocar_icr_amount");
                
                amountBuf = amountBufStringBuilder.ToString();

                return 0;
            }
            catch (Exception ex)
            {
                // numAmounts is out, so it must be given a value before the error code is
                // returned.
                numAmounts = default(int);
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Same build, send and free sequence as IcrSend, but the recodoc also carries the windows
        /// in wins, their count numWin and recodocFlags.
        /// </summary>
        public int IcrSendWithWindows(string imgName, byte[] imgBuf, int imgLen, int mode, ushort numWin, s_recowin[] wins,
            ushort recodocFlags)
        {
            s_recodoc recodoc = null;
            try
            {
                recodoc = OrbocarHelper.GetRecodoc_with_Wins(imgName, imgBuf ,imgLen , numWin, wins, recodocFlags);

                ValidateRc(Orbocapi.orbocar_icr_send(_cfd, recodoc),
                    "orbocar_icr_send");

                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
            finally
            {
                OrbocarHelper.FreeRecodoc(recodoc);
            }
            
        }

        /// <summary>
        /// Order matters: the session must be open before the adapter resolver can attach to _cfd,
        /// and _aiqaCfg must exist before GetAiqadocConfiguration converts into it.
        /// </summary>
        internal int Open(string server, string port, string user, string pass, string version)
        {
            try
            {
                // _cfd is written directly by the out argument, so it already holds the engine's
                // value when ValidateRc checks rc.
                var rc = Orbocapi.OrbocarOpen(out _cfd, server, port, user, pass, version);

                ValidateRc(rc, "OrbocarOpen");
                
                TestResolver();

                _aiqaCfg = new inner_s_aiqadoc_cnfg();

                var aiqaCfgTemp = new s_aiqadoc_cnfg();

                // GetAiqadocConfiguration catches its own errors, so with ExceptionsEnabled off a
                // failure here is only logged and Open still returns 0.
                GetAiqadocConfiguration(aiqaCfgTemp);

                OrbocarConvertHelper.Convert_s_aiqadoc_cnfg(aiqaCfgTemp, _aiqaCfg); 

                
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Loads the plug adapter library if it exists and lets its resolver attach to the open session
        /// </summary>
        private void TestResolver()
        {
            try
            {
                // The adapter is looked for next to this assembly's file. A missing file raises
                // FileNotFoundException, which the catch ignores without logging.
                var pathName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (pathName != null)
                {
                    var path = Path.Combine(pathName, "EltalinPlugAdapter.dll");
                    Assembly adapterLib = Assembly.LoadFile(path);
                    var type = adapterLib.GetType("EltalinPlugAdapter.resolver");
                    // The instance is used through dynamic, so installed and invoke are bound only
                    // at run time. A missing member or a type that cannot be created fails into
                    // the catch and is logged as a warning.
                    dynamic resolver = Activator.CreateInstance(type);
                    if (resolver.installed)
                    {
                        resolver.invoke(_cfd);
                    }
                }
            }
            catch (Exception ex)
            {
                // This is an exact type match. Any other failure is written as a warning event
                // with id 0, and Open carries on either way.
                if (typeof (FileNotFoundException) != ex.GetType())
                {
                    EltalinProperties.Logger.LogEvent(EventLogEntryType.Warning, ex.Message, 0);
                }
            }
          
        }

        public int PpayRecv(out s_ppay_result ppayResult, int mode)
        {
            // Created first so the out rule holds and a failed call still hands back an empty
            // result object.
            ppayResult = new s_ppay_result();
            try
            {
                string docName;

                var strResults = GetXmlResults(mode, out docName,
                    Types.MultiResultFunctions.PPayRecv);

                XmlDocument doc = LoadXmlDocument(strResults, docName);

                GetRcValue(doc);

                OrbocarXmlParser.ParsePnvResults(ppayResult,doc);
                return 0;

            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        public int PpaySend(s_ppay_params ppayParams)
        {
            try
            {
                ValidateRc(Orbocapi.OrbocarPPaySend(_cfd, ppayParams), "OrbocarPPaySend");

                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }         
        }

        public int SetApexConfiguration(s_ApexCfg apexCfg)
        {
            try
            {
                ValidateRc(Orbocapi.orbocar_set_apex_configuration(_cfd, apexCfg),
                    "orbocar_set_apex_configuration");

                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// The XML text goes to the engine as given; nothing here parses or checks it.
        /// </summary>
        public int SetSessionGlobalParams(string xml)
        {
            try
            {
                ValidateRc(Orbocapi.orbocar_set_session_global_params(_cfd, xml),
                    "orbocar_set_session_global_params");
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        public int UpdateRefDb(string sFilename)
        {
            try
            {
                // This call takes only the file name and does not pass the session handle.
                ValidateRc(Orbocapi.orbocar_updateref_DB(sFilename),
                    "orbocar_updateref_DB");
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        public int VerifyAmount(string sRegexp, string refBuffer, ref string matchBuf, int matchBufize, int units,
            ref int numMatches)
        {
            try
            {
                var matchBufStringBuilder = new System.Text.StringBuilder(Math.Max(matchBufize, 1024));

                ValidateRc(Orbocapi.orbocar_verify_amount(sRegexp, refBuffer, matchBufStringBuilder,
                    Math.Max(matchBufize, 1024), units, out numMatches),
                    "orbocar_verify_amount");
                
                // matchBuf is replaced only after success; the StringBuilder is sized as in
                // GetPaperByMicr.
                matchBuf = matchBufStringBuilder.ToString();

                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        public int OrbocarPayeeMatchSend(string docname, byte[] img, ulong imglen,
            string scanName, string dictionary, ulong dictionarySize, int dictionaryType,
            long flags)
        {
            try
            {
                ValidateRc(Orbocapi.orbocarPayeeMatchSend(_cfd, docname, img, imglen, scanName, null,
                                                        dictionarySize, 0, 0),
                                    "orbocarPayeeMatchSend");
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Carriage returns are stripped so CRLF text becomes LF-only. dictionarySize is capped
        /// at the stripped length. A null pDictionary throws and is
        /// reported as 251. Type and flags are sent as 0.
        /// </summary>
        public int OrbocarSetDictionary(string pDictionary, ulong dictionarySize, int dictionaryType,
            Int64 flags)
        {
            try
            {
                // Example: "a\r\nb" (4 chars) becomes "a\nb" (3 chars). With dictionarySize 10 the
                // engine is told 3, and with 2 it is told 2.
                string dictionary = new string((from c in pDictionary
                                                where c != '\r'
                                                select c).ToArray<Char>());

                ValidateRc(Orbocapi.OrbocarSetDictionary(_cfd,dictionary,
                                                        Math.Min(dictionarySize, (ulong)dictionary.Length),0,0),
                    "OrbocarSetDictionary");
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Copies aiqadoc into _aiqaCfg, lets the engine update it from the given thresholds, modes
        /// and field masks, then copies the result back into aiqadoc.
        /// </summary>
        public int SetAiqadocByParameters(s_aiqadoc_cnfg aiqadoc, s_aiqa_filter thresholds, Types.IqaMode iqaMode,
            Types.IqaDetectionMode detectMode, Types.IqaPerformanceMode performanceMode, Types.IqaField iquaFieldsMask,
            Types.IqaField iquaRecoDisabledMask, uint flags)
        {
            try
            {
                OrbocarConvertHelper.Convert_s_aiqadoc_cnfg(aiqadoc, _aiqaCfg);

                int rc = Orbocapi.orbocar_set_aiqadoc_by_parameters(_cfd, _aiqaCfg, thresholds, iqaMode, detectMode,
                    performanceMode, iquaFieldsMask, iquaRecoDisabledMask, flags);

                ValidateRc(rc, "orbocar_set_aiqadoc_by_parameters");

                OrbocarConvertHelper.Convert_s_aiqadoc_cnfg(_aiqaCfg ,aiqadoc);  

                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        public int SetAiqadocConfiguration(s_aiqadoc_cnfg aiqadoc, int mode)
        {
            try
            {
                // Nothing is copied back here, so _aiqaCfg keeps the caller's settings; these are
                // what later AiqaSendWithMicr calls send when given a null aiqadoc.
                OrbocarConvertHelper.Convert_s_aiqadoc_cnfg(aiqadoc, _aiqaCfg);

                ValidateRc(Orbocapi.orbocar_set_aiqa_configuration(_cfd, _aiqaCfg, mode),
                    "orbocar_set_aiqa_configuration");
                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        public int SetRunMode(Types.RunMode mode)
        {
            try
            {
                // Convert.ToInt32 on the enum yields its underlying numeric value, which is what
                // the engine receives.
                ValidateRc(Orbocapi.OrbocarSetRunMode(_cfd, Convert.ToInt32(mode)),
                    "OrbocarSetRunMode");

                return 0;
            }
            catch (Exception ex)
            {
                return ThrowOutOrbocarException(ex,
                                               MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// There is no catch here: a nonzero rc always throws to the caller, whatever
        /// ExceptionsEnabled says.
        /// </summary>
        protected int SetRecodoc(s_recodoc recodoc,  int mode)
       {
            ValidateRc(Orbocapi.OrbocarSetRecodoc(_cfd, recodoc, mode),
                "OrbocarSetRecodoc");

            return 0;
       }

        #endregion
        #region Private Helpers

        /// <summary>
        /// Only the first Image element is read. A missing rc attribute throws with 251; a value
        /// that is not an integer makes int.Parse throw, which the callers' catch reports as 251.
        /// </summary>
        private static int GetRc(XmlDocument doc)
        {
            if (doc.GetElementsByTagName("Image")[0].Attributes["rc"] == null)
                ThrowOrbocarException( "Cannot find image rc", 251);

                return int.Parse(doc.GetElementsByTagName("Image")[0].Attributes["rc"].Value);

        }
     
        /// <summary>
        /// Never returns normally. Callers inside a try reach ThrowOutOrbocarException with an
        /// EltalinCarException that keeps the given rc.
        /// </summary>
        private static void ThrowOrbocarException(string msg, int rc)
        {
            string errMessage = "";
            try
            {
                errMessage = EltalinError.GetErrorMessage(rc);
            }
            catch
            {
                errMessage = "XML receive error";
            }
            finally
            {
            // Throwing in finally means every call ends in EltalinCarException with the given rc;
            // if the message lookup fails, the text falls back to a fixed receive-error string.
            throw new EltalinCarException(string.Format("{0} ==> {1}", msg, errMessage), rc);
        }
    }

        /// <summary>
        /// Turns any caught exception into an error code. A EltalinCarException keeps its own
        /// code; anything else becomes 251. When EltalinProperties.ExceptionsEnabled is set the
        /// exception is thrown again and the return is never reached.
        /// </summary>
        private static int ThrowOutOrbocarException(Exception ex , string function)
        {
            // This is an exact type match, so a subclass of EltalinCarException takes the else
            // branch and is reported as 251.
            bool emptyEx = typeof(EltalinCarException) == ex.GetType();
            int errorCode;
            // Example: Configure getting rc 7 arrives here as EltalinCarException with code 7, is
            // logged with 7 and, with exceptions disabled, returns 7.
            if (emptyEx)
            {
                errorCode = ((EltalinCarException)ex).GetErrorCode();
                EltalinProperties.Logger.LogError(ex.ToString(), errorCode);
                if (EltalinProperties.ExceptionsEnabled)
                {
                    throw ex;
                }
            }
            else
            {
                // Example: a NullReferenceException from a missing XML element is logged as 251
                // together with the class and method name.
                errorCode = 251;
                var type = MethodBase.GetCurrentMethod().DeclaringType.ToString();
                string msg = string.Format("{0}:{1}, {2}",type, function, ex.ToString());
                EltalinProperties.Logger.LogError(msg, errorCode);
                if(EltalinProperties.ExceptionsEnabled)
                {
                    // Rethrows as a new EltalinCarException with code 251 whose message holds the
                    // logged text.
                    ThrowOrbocarException(msg, errorCode);
                }
            }

            // Reached only when ExceptionsEnabled is off.
            return errorCode;
        }
        #endregion

        /// <summary>
        /// Raised from LoadXmlDocument after each successful parse; handlers are added only through
        /// SetXmlResultIntercept.
        /// </summary>
        private event EventHandler<XmlInterceptHandlerArgs> InterceptXml;

        public void SetXmlResultIntercept(IXmlResultIntercept xmlSave)
        {
            // Each call adds another handler, so registering the same object twice makes it run
            // twice for every document.
            InterceptXml += xmlSave.XmlInterceptHandler;
        }

        /// <summary>
        /// Shared native-form IQA configuration. It is created in Open, converted into by the IQA
        /// Get, Set and Send methods, and passed to the engine by those calls.
        /// </summary>
        private inner_s_aiqadoc_cnfg _aiqaCfg;
    }
}
