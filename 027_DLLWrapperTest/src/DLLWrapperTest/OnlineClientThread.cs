/*
 * Runs one online processing session on a worker thread and reports progress through the owning
 * Form1. ThreadMainFunction drives the whole sequence: it opens per-thread log files, opens an
 * engine session (SampleOpen), streams every .tif file in the chosen folder (SampleRun and
 * EltalinCarSend), then closes the session and prints statistics (SampleClose). Sending and
 * receiving alternate, steered by the engine's watermark: files are sent while the watermark is
 * under the low limit, and results are pulled back while it is above the high limit. Settings come
 * from static Form1 fields: folder, reference, payee and MICR maps, chosen send/receive functions
 * and the bOnlineActiveSession stop flag. SetGuiComponents must be called before
 * ThreadMainFunction, because almost every step uses m_form.
 */
using SyvaLor;
using SyvaLor.Results;
using SyvaLor.Types;
using DalriDor.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Timers;


namespace DLLWrapperTest
{
    public class OnlineClientThread : System.Windows.Forms.Control
    {
        /// <summary>
        /// The id is appended to the result log file name in CreateLogs, so each thread id writes
        /// its own result log. Both item counters start at zero.
        /// </summary>
        public OnlineClientThread(int threadId)
        {
            m_id = threadId;
            m_item_recieved = 0;
            m_item_sent = 0;
        }

        /// <summary>
        /// Fires every 10 seconds once started in EltalinCarSend. It only raises a flag, so the send
        /// loop refreshes the dpm and watermark limits between sends rather than on the timer
        /// thread.
        /// </summary>
        void Timer1_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_getWaterMark = true;
        }

        /// <summary>
        /// Must run before ThreadMainFunction, which reads text boxes and check boxes from this
        /// form and writes status to it.
        /// </summary>
        public void SetGuiComponents(Form1 myform)
        {
            m_form = myform;
        }

        /// <summary>
        /// Intended as a thread entry point. The send/receive phase runs only when SampleOpen
        /// returns 0, meaning a new session was opened. After that the log is closed and m_init and
        /// the counters are reset, so the same instance can run again.
        /// </summary>
        public void ThreadMainFunction()
        {
            m_PrintUtil = new EltalinPrintUtils();
            m_Stat = new EltalinIQUAStat(m_form.textBox1.Text);

            CreateLogs();

            if (SampleOpen() == 0) //ONLINE_SAMPLE
            {
                SampleRun();
                SampleClose();
            }

            m_PrintUtil.CloseLogFile(LogFiles.FileMode.online);
            m_init = 0;
            m_item_recieved = 0;
            m_item_sent = 0;
            m_form.SetComponents();
        }

#region Sample functions
// ReSharper disable UnusedMember.Local
        void CreateLogs()
        {
            // The thread id is appended to the shared result file name so that each thread id
            // writes to its own file.
            var tresultFileNAme = EltalinPrintUtils.AppendThreadId(Form1.m_OnlineResultFileNAme, m_id);
            var s = m_PrintUtil.OpenLogFiles(tresultFileNAme, "");
            // OpenLogFiles returns a message string, and only a non-empty one is shown.
            if (s.Length > 0)
                m_form.SetTextBox(s);

            s = m_Stat.OpenLogFiles(m_form.textBox1.Text, "");
            if (s.Length > 0)
                m_form.SetTextBox(s);
        }

        /// <summary>
        /// Returns 1 if a session is already open (m_init set), 0 on success, or the engine error
        /// code when opening throws EltalinCarException.
        /// </summary>
        int SampleOpen()
        {
            if (m_init != 0)
            {
                m_form.SetTextBox("Don't need to reopen engine. Session is open.");
                return 1;
            }
            // Host and port are copied into static Form1 fields, so every thread sees the values
            // from the last open.
            Form1.m_server_name = m_form.textBoxHost.Text;
            Form1.m_port = m_form.textBoxPort.Text;
            try
            {
                m_OnlineEltalinInst = EltalinSession.OpenSession(
                    new EltalinSession.ConnectionData { Server = Form1.m_server_name, Port = Form1.m_port, User = "SampleApp", Pass = "SampleApp", Version = "2.1" }
                );
                // XML saving of results is switched on only when the check box is ticked, and
                // files go to Form1.m_xml_folder.
                if (m_form.checkBoxSaveXml.Checked)
                {
                    var myResultIntercept = new XmlResultSave { Path = Form1.m_xml_folder };
                    m_OnlineEltalinInst.SetXmlResultIntercept(myResultIntercept);
                }

                // Marks the session as open. GetInfo and SampleRun refuse to work while this is 0.
                m_init = 1;
                // Optional code - Set AIQAdoc Configuration
                var aiqadoc_cnfg = new s_aiqadoc_cnfg();
                EltalinAiqaConfigure(aiqadoc_cnfg);
                m_OnlineEltalinInst.SetAiqadocConfiguration(aiqadoc_cnfg, 1);
                GetInfo();
                m_form.SetTextBox("Open succeeded");
            }
            catch (SyvaLor.EltalinCarException e)
            {
                m_form.SetTextBox(e.Message);
                return e.GetErrorCode();
            }
            return 0;
        }

        /// <summary>
        /// Needs an open session, and chosen send and receive functions that match, otherwise it
        /// only reports an error. m_begin and m_end bracket the whole send/receive run for
        /// processing_rate.
        /// </summary>
        void SampleRun()
        {
            if (m_init == 0)
            {
                m_form.SetTextBox("Operation failed: First you have to call Open!");
                return;
            }
            if (Form1.m_selected_send_function_index == -1 || Form1.m_selected_recv_function_index == -1 || !Form1.m_match_send_recv)
            {
                m_form.SetTextBox("Operation failed: First you have to choose Send\\Recv functions!");
                return;
            }
            m_begin = DateTime.Now;
            m_form.SetTextBox(string.Format("Processing... {0}", m_begin));
            EltalinCarSend();
            m_end = DateTime.Now;
        }

        /// <summary>
        /// Computes throughput from received items over the run time. For example, 150 items in
        /// 75.5 s gives dps = 1.99 and dpm = 119.21. The time string is cut to its first 12
        /// characters, so "00:01:15.5000000" shows as "00:01:15.500".
        /// </summary>
        private string processing_rate()
        {
            var tRes = m_end - m_begin;
            string msg;
            // A run shorter than 0.1 s counts as nothing processed, which also avoids dividing by
            // a near-zero time.
            if (Math.Abs((tRes).TotalSeconds - 0) < 0.1)
                msg = string.Format("Not processed.");
            else
            {
                var f_rate = tRes.TotalSeconds > 0 ? m_item_recieved / tRes.TotalSeconds : 0;
                var f1_rate = f_rate * 60;
                msg = string.Format("dpm = {0:0.00}.   dps = {1:0.00}.   processing time: {2}", f1_rate, f_rate, tRes.ToString().Substring(0, 12));
            }
            return msg;
        }

        void SampleClose()
        {
            // CloseSession takes the instance by ref and returns a status code. Non-zero means
            // failure and is turned into text with EltalinError.
            var s = EltalinSession.CloseSession(ref m_OnlineEltalinInst);
            var tRates = processing_rate();
            if (s != 0)
            {
                var c_err = EltalinError.GetErrorMessage(s);
                m_form.SetTextBox(String.Format("Close Failed.{0}{1}{0}error desc = '{2}'.", Environment.NewLine, tRates, c_err));
            }
            else
            {
                m_form.SetTextBox(String.Format("Close succeeded.{0}{1}{0}sent: {2} items.{0}recv {3} items.", Environment.NewLine, tRates, m_item_sent, m_item_recieved));
            }

            // Statistics are printed while the log files are still open, before both logs are
            // closed.
            m_Stat.PrintIQUAStat(LogFiles.FileMode.online);
            m_PrintUtil.CloseLogFile(LogFiles.FileMode.online);
            m_Stat.CloseLogFile(LogFiles.FileMode.online);
        }

        /// <summary>
        /// Core loop. It stops when all files are sent, when a receive fails, or when
        /// Form1.bOnlineActiveSession turns false, and it finishes by draining every outstanding
        /// result.
        /// </summary>
        void EltalinCarSend()
        {
            // If the folder is not valid, it resets the form components and returns without
            // sending anything.
            if (!m_form.CheckIsValidDir())
            {
                m_form.SetComponents();
                return;
            }

            // A 10 s timer that only raises m_getWaterMark. It is started after the session setup
            // below succeeds.
            var timer1 = new System.Timers.Timer { Interval = 10000 };
            timer1.Elapsed += new ElapsedEventHandler(Timer1_Elapsed);

            var di = new DirectoryInfo(Form1.m_folderName);
            var files = di.GetFiles("*.tif");
            var n_file = 0;
            var watermark = 0;

            try
            {
                // The PPay send function runs the engine in batch mode, and every other send
                // function uses asynchronous online mode.
                var res = m_OnlineEltalinInst.SetRunMode(Form1.m_selected_send_function_index != (int)OnlineFunctionChoice.ELTALIN_PPAY ? RunMode.ELTALIN_ONLINE_ASYNCH_MODE : RunMode.ELTALIN_BATCH_MODE);
                if (res != 0)
                {
                    m_form.SetTextBox("SetRunMode Failed. Desc=" + EltalinError.GetErrorMessage(res));
                    return;
                }

                // Global session parameters are applied only when the form supplies configuration
                // XML, and a failure stops the run.
                var strConfig = m_form.ConfigurationXml;
                if (strConfig != null)
                {
                    res = m_OnlineEltalinInst.SetSessionGlobalParams(strConfig);
                    if (res != 0)
                    {
                        m_form.SetTextBox("orbocar_set_session_global_params Failed. Desc=" + EltalinError.GetErrorMessage(res));
                        return;
                    }
                }

                timer1.Start();
                int res_now, res_low, res_hi;
                // Reads the current dpm and the low/high watermark limits that steer the loops
                // below.
                var status = m_OnlineEltalinInst.GetDpm(out res_now, out res_low, out res_hi);
                m_form.SetTextBox(string.Format("[{0}] ==> dpm = {1},    (lw,hw)=({2},{3})", DateTime.Now, res_now, res_hi, res_low));

                while (Form1.bOnlineActiveSession)
                {
                    // Keeps sending while the session is active, the watermark can be read, the
                    // watermark is below the low limit and files remain.
                    while (Form1.bOnlineActiveSession && m_OnlineEltalinInst.GetWatermark(out watermark) == 0 && watermark < res_low && n_file < files.Length)
                    {
                        // The name is lowercased, and that form is used as the key for the
                        // reference map here and the MICR map in CallSendFunctionByIndex.
                        var fileName = files[n_file].Name.ToLower();
                        var buf = Form1.GetFileData(files[n_file].FullName);
                        var reference = "";
                        if (Form1.m_refs.Count > 0 && Form1.m_refs.ContainsKey(fileName))
                            reference = Form1.m_refs[fileName];
                        // Advancing before the send means a file whose send fails is skipped
                        // rather than retried. The break only leaves the inner loop, and sending
                        // resumes with the next file after a receive pass.
                        n_file++;           //update always (before send)
                        res = CallSendFunctionByIndex(fileName, buf, buf.Length, reference);
                        if (res != 0)
                            break;

                        m_item_sent++;
                        // Once the timer has fired, dpm and the limits are read again between
                        // sends. A failed read ends this sending pass.
                        if (m_getWaterMark)
                        {
                            if (m_OnlineEltalinInst.GetDpm(out res_now, out res_low, out res_hi) != (int)EltalinErrorCodes.Error_Type.NONE)
                                break;
                            m_form.SetTextBox(string.Format("[{0}] (B) ==> dpm = {1},    (lw,hw)=({2},{3})", DateTime.Now, res_now, res_hi, res_low));
                            m_getWaterMark = false;
                        }
                    }
                    // Once all files are sent the outer loop ends. Otherwise results are received
                    // until the watermark drops to the high limit, and a non-zero receive result
                    // also ends the loop.
                    if (n_file >= files.Length || OroboCarRecv(res_hi) != 0) break;
                }
                // A limit of 0 drains every result still queued in the engine.
                OroboCarRecv(0);
            }
            catch (SyvaLor.EltalinCarException e)
            {
                m_form.SetTextBox(e.Message);
            }
        }
        /// <summary>
        /// Looks up a payee reference by image name (empty if none) and sends the image through the
        /// PPay call. The caller passes a pricing profile name as the last argument.
        /// </summary>
        private int PPaySend(string imgName, byte[] imgBuf, int imgLen, string scanner)
        {
            var reference = "";
            if (Form1.m_pnvs.Count > 0 && Form1.m_pnvs.ContainsKey(imgName))
                reference = Form1.m_pnvs[imgName];
            var s_send_param = SyvaLor.OrbocarHelper.SetPPayParams(imgName, imgBuf, imgLen, reference, scanner);
            return m_OnlineEltalinInst.PpaySend(s_send_param);
        }

        /// <summary>
        /// Receives results while the session is active and the watermark stays above wmLow, using
        /// the receive function chosen in Form1. Each successful result is logged, shown and
        /// counted. The first failing call returns its error code, while EltalinCarException is
        /// only shown and gives 0.
        /// </summary>
        int OroboCarRecv(int wmLow)
        {
            var watermark = 0;
            s_advres[] qResults = null;
            string[] qAddResults = null;
            var res_size = 0;
            var bufpayer = default(s_p_payer);
            var ppay_result = default(s_ppay_result);
            try
            {
                // Read once before the loop, so toggling the check box mid-run has no effect on
                // this pass.
                bool bRepairAfterMicrReject = m_form.checkBoxMicrRepair.Checked;

                while (Form1.bOnlineActiveSession && m_OnlineEltalinInst.GetWatermark(out watermark) == 0 && watermark > wmLow)
                {
                    var multiFuncType = Form1.GetRecvFuncByEnum(Form1.m_selected_recv_function_index);
                    var res = (int)EltalinErrorCodes.Error_Type.NONE;
                    var bufproc = new s_aiqares_doc();
                    switch (multiFuncType)
                    {
                        case MultiResultFunctions.AiqaAdv:
                            res = m_OnlineEltalinInst.AiqaAdvMultiRecv(out qResults, out qAddResults, out res_size, 0, bufproc, 0);
                            if (res == (int)EltalinErrorCodes.Error_Type.NONE)
                            {
                                // checks&repair for Micr Reject
                                if (bRepairAfterMicrReject) { MicrRejectRepair(qResults); }
                                // SingleOrDefault expects at most one result with wintype 9. That
                                // result is converted into payer data.
                                var bufresPayer = qResults.SingleOrDefault(r => r.wintype == 9);
                                if (bufresPayer != null)
                                {
                                    m_OnlineEltalinInst.AdvToPayer(bufresPayer, out bufpayer);
                                }
                                // The first entry of qResults supplies the document name shown on
                                // the form.
                                m_form.SetResultsText("Got result for image " + qResults[0].docname);
                                m_PrintUtil.PrintResults(LogFiles.FileMode.online, qResults, qAddResults, res_size, bufproc);
                                m_Stat.ProcessIQUAResult(bufproc);
                            }
                            else
                            {
                                m_form.SetTextBox("orbocar_aiqa_adv_multi_recv failed. Desc=" + EltalinError.GetErrorMessage(res));
                                return res;
                            }
                            break;
                        case MultiResultFunctions.AdvMultiRecv:
                            res = m_OnlineEltalinInst.AdvMultiRecv(out qResults, out qAddResults, out res_size, 0, 0);
                            if (res == (int)EltalinErrorCodes.Error_Type.NONE)
                            {
                                m_form.SetResultsText("Got result for image " + qResults[0].docname);
                                m_PrintUtil.PrintResults(LogFiles.FileMode.online, qResults, qAddResults, res_size, null);
                            }
                            else
                            {
                                m_form.SetTextBox("orbocar_adv_multi_recv failed. Desc=" + EltalinError.GetErrorMessage(res));
                                return res;
                            }
                            break;
                        case MultiResultFunctions.AiqaRecv:
                            res = m_OnlineEltalinInst.AiqaMultiRecv(bufproc, 0);
                            if (res == (int)EltalinErrorCodes.Error_Type.NONE)
                            {
                                m_PrintUtil.PrintIQUAResults(LogFiles.FileMode.online, bufproc);
                                m_Stat.ProcessIQUAResult(bufproc);
                                m_form.SetResultsText("Got result for image " + bufproc.docname);
                            }
                            else
                            {
                                m_form.SetTextBox("orbocar_aiqa_adv_multi_recv failed. Desc=" + EltalinError.GetErrorMessage(res));
                                return res;
                            }
                            break;
                        case MultiResultFunctions.PPayRecv:
                            res = m_OnlineEltalinInst.PpayRecv(out ppay_result, 0);
                            if (res == (int)EltalinErrorCodes.Error_Type.NONE)
                            {
                                m_PrintUtil.PrintPayeeResults(LogFiles.FileMode.online, ppay_result);
                                m_form.SetResultsText("Got result for image " + ppay_result.docname);
                            }
                            else
                            {
                                m_form.SetTextBox("orbocar_ppay_recv failed. Desc=" + EltalinError.GetErrorMessage(res));
                                return res;
                            }
                            break;
                    }
                    // Counts one received item per loop pass. processing_rate and the close
                    // message use this count.
                    m_item_recieved++;
                }
            }
            catch (SyvaLor.EltalinCarException e)
            {
                m_form.SetTextBox(e.Message);
            }
            return 0;
        }

        /// <summary>
        /// Does nothing without MICR data. It keeps results of wintype 0, 4 and 14, and only when
        /// one of them is type 4 and the MICR map holds the first kept result's docname does it
        /// call AdvMicr with the stored MICR string.
        /// </summary>
        void MicrRejectRepair(IEnumerable<s_advres> bufres)
        {
            if (Form1.m_micrs.Count == 0) return;

            var wintypes = new ushort[] { 0, 4, 14 };
            var bufbuf = bufres.Where(b => wintypes.Any(e => e == b.wintype)).ToArray();
            MicrRecord micrRec;
            if (bufbuf.Any(r => r.wintype == 4) && Form1.m_micrs.TryGetValue(bufbuf[0].docname, out micrRec))
            {
                int new_size = 0;
                var mp = default(s_micrmap);
                m_OnlineEltalinInst.AdvMicr(bufbuf, out new_size, micrRec.Micr, 1, ref mp);
            }
        }

        /// <summary>
        /// Uses IQA filter mask 1, threshold 50, one-side-critical mode, multiple shades, fastest
        /// performance and the listed critical fields. A failure is only reported, and doctype is
        /// then set from Form1.m_iConfigDoctype.
        /// </summary>
        void EltalinAiqaConfigure(s_aiqadoc_cnfg aiqadoc)
        {
            var filter = new s_aiqa_filter
            {
                filter_mask = 1,
                iqa_threshold = 50
            };

            var res = m_OnlineEltalinInst.SetAiqadocByParameters(aiqadoc, filter,
                IqaMode.ONE_SIDE_CRITICAL,
                IqaDetectionMode.MULTIPLE_SHADES,
                IqaPerformanceMode.FASTEST,
                IqaField.NOT_CRITICAL_FOR_BACK | IqaField.NUMERICAL_CHECK_AMOUNT,
                IqaField.NONE,
                112);

            if (res != (int)EltalinErrorCodes.Error_Type.NONE)
                m_form.SetTextBox("orbocar_ppay_recv failed. Desc=" + EltalinError.GetErrorMessage(res));
            aiqadoc.doctype = Form1.m_iConfigDoctype;
        }

        /// <summary>
        /// Builds a fresh IQA configuration for every image and sends it along with the MICR value
        /// and reference.
        /// </summary>
        int Aiqa_Send(string fileName, byte[] buf, int bufLength, string micrVal, string reference)
        {
            var aiqadoc_cnfg = new s_aiqadoc_cnfg();
            EltalinAiqaConfigure(aiqadoc_cnfg);

            return m_OnlineEltalinInst.AiqaSendWithMicr(fileName, buf, bufLength, micrVal, "Default", reference, 0, "", "", AppType.ELTALIN_APP_BANK, null, 0, "0", "0", aiqadoc_cnfg);
        }

        /// <summary>
        /// Sends one image with the chosen send function and returns the engine result.
        /// </summary>
        public int CallSendFunctionByIndex(string fileName, byte[] buf, int bufLength, string reference)
        {
            var res = (int)EltalinErrorCodes.Error_Type.NONE;
            var micr = "";    // may print on check
            var scanner = "";

            // MICR and scanner stay empty when the MICR map has no entry for this file.
            if (Form1.m_micrs.Count > 0 && Form1.m_micrs.ContainsKey(fileName))
            {
                micr = Form1.m_micrs[fileName].Micr;
                scanner = Form1.m_micrs[fileName].Scanner;
            }
            try
            {
                switch (Form1.m_selected_send_function_index)
                {
                    case (int)OnlineFunctionChoice.ELTALIN_ADV:
                        res = m_OnlineEltalinInst.AdvSendWithMicr(fileName, buf, bufLength, micr, scanner, reference, DocSign.None, "", "", AppType.ELTALIN_APP_BANK, null, 0, "0", "0");
                        break;
                    case (int)OnlineFunctionChoice.ELTALIN_AIQA_MULTI:
                        res = Aiqa_Send(fileName, buf, bufLength, micr, reference);
                        break;
                    case (int)OnlineFunctionChoice.ELTALIN_PPAY:
                        const string pricing_profile = "Default";
                        res = PPaySend(fileName, buf, bufLength, pricing_profile);
                        break;
                    default:
                        // An unknown function index throws here, and the catch below turns it into
                        // a non-zero result.
                        throw new SyvaLor.EltalinCarException(String.Format("Orbocar::CallFunctionByIndex, Undecalred send function, m_selected_function_index = {0}", Form1.m_selected_send_function_index), 1);
                }
            }
            catch (Exception e)
            {
                m_form.SetTextBox(e.Message);
                // Any exception is forced to a non-zero result (100 if no error code was set yet),
                // so the send loop in EltalinCarSend stops this pass.
                if (res == (int)EltalinErrorCodes.Error_Type.NONE)
                    res = 100;
            }
            return res;
        }

        /// <summary>
        /// Needs an open session. It fills engine and license info and shows them in the info box.
        /// </summary>
        void GetInfo()
        {
            if (m_init == 0)
            {
                m_form.SetTextBox("Operation failed: First you have to call Open!");
                return;
            }
            var engInfo = new s_engine_info();
            var licInfo = new s_license_info();
            m_OnlineEltalinInst.GetInfo(engInfo, licInfo);
            m_form.SetTextBoxInfo(" Pyv=" + licInfo.pyv_k_items + "(K) Ryv=" + licInfo.ryv_k_items + "(K) Apex_Mode=" + engInfo.apex_mode + " Engine_Type=" + engInfo.engine_type + " Version=" + engInfo.version + " Iqa_enabled=" + engInfo.iqa_enabled);
        }
// ReSharper restore UnusedMember.Local
#endregion
        Int32 m_id;
        /// <summary>
        /// 1 while a session is open, 0 otherwise.
        /// </summary>
        Int32 m_init;
        /// <summary>
        /// Results received in the current run. It is reset to 0 by ThreadMainFunction.
        /// </summary>
        Int32 m_item_recieved;
        Int32 m_item_sent;
        IOrbocar m_OnlineEltalinInst;
        Form1 m_form;
        EltalinPrintUtils m_PrintUtil;
        EltalinIQUAStat m_Stat;
        /// <summary>
        /// Set by Timer1_Elapsed and cleared by the send loop after it reads dpm again.
        /// </summary>
        bool m_getWaterMark;
        /// <summary>
        /// Start and end of the send/receive run, used by processing_rate.
        /// </summary>
        DateTime m_begin, m_end;
    }

    /// <summary>
    /// Utility class to extract content from micr record
    /// </summary>
    public class MicrRecord
    {
        /// <summary>
        /// MICR string
        /// </summary>
        public string Micr { get; set; }

        /// <summary>
        /// Scanner name
        /// </summary>
        public string Scanner { get; set; }

        /// <summary>
        /// Constructor takes raw string and either breaks it to components or 
        /// fills Micr attribute with it if breakdown is not succesfull
        /// </summary>
        /// <param name="record">record with Micr/Scanner values</param>
        public MicrRecord(string record)
        {
            // check if the record has Micr and Snm fields
            var micr_end = record.IndexOf(" Snm=", StringComparison.Ordinal);
            // A marker at index 0 or no marker at all means there is no MICR part before it, so
            // the whole trimmed record becomes the MICR and Scanner stays null.
            if (micr_end > 0)
            {
                Micr = record.Substring(0, micr_end);
                var sc_end = record.IndexOf(" Pnm=", StringComparison.Ordinal);
                // Skips the 5 characters of " Snm=" and reads up to " Pnm=" or to the end,
                // trimming trailing spaces. For example, "A1 B2 Snm=S1 Pnm=X" gives Micr "A1 B2"
                // and Scanner "S1".
                Scanner = record.Substring(micr_end + 5, (sc_end > 0 ? sc_end : record.Length) - (micr_end + 5)).TrimEnd(' ');
            }
            else
            {
                // Without a scanner marker the whole record minus trailing spaces is taken as the
                // MICR.
                Micr = record.TrimEnd(' ');
            }
        }
    }
}
