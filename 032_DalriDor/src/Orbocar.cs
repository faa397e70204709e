/*
 * Wraps a native recognition engine reached through Orbocapi calls and turns its XML results into
 * managed result objects. Open methods store the engine handle in m_cfd, which instance calls
 * without an fd argument and GetOfflineXMLResults use; other calls take the handle as a parameter.
 * Receive methods share one path: GetXMLResults or GetOfflineXMLResults fill unmanaged buffers
 * with XML and a document name, the XML is loaded into an XmlDocument, optionally saved, checked
 * through GetRc, and only when its rc is zero handed to the private parsers. Send and configure
 * calls forward to the native layer, and many turn a non-zero code into EltalinCarException. Code
 * 251 is returned both for empty XML and for a missing rc attribute.
 */
using System;
using System.Collections.Generic;
using DalriDor.Results;
using System.Runtime.InteropServices;
using DalriDor.Utils;
using System.Xml;
using DalriDor.Interop;
using DalriDor.Types;
using System.Linq;
using System.Diagnostics;
using System.Globalization;
using System.Text;


namespace DalriDor
{
    public class Orbocar
    {

        /// <summary>
        /// Static switch shared by every instance: when true, each receive method writes the loaded
        /// XML to m_xml_path followed by a document name and ".xml" before parsing it.
        /// </summary>
        public static bool m_save_xml = false;
        /// <summary>
        /// Directory prefix for saved XML, stored by SetSaveXml with a trailing backslash already
        /// appended, so receive methods concatenate it directly with the document name.
        /// </summary>
        public static string m_xml_path = "";

        /// <summary>
        /// Engine handle written through the out parameter of OfflineApexOpen or orbocar_open and
        /// returned by GetFd; it holds IntPtr.Zero until one of those runs, so instance calls that
        /// rely on it must come after an open.
        /// </summary>
        private IntPtr m_cfd;


        /// <summary>
        /// Receives one XML result: allocates a 20480-byte result buffer and a 64-byte name buffer,
        /// passes the function name chosen by GetFunctionNameByCode so the engine knows which
        /// result to produce, then copies both buffers into managed strings. The native return
        /// value is not read; callers judge the outcome from the returned text, treating an empty
        /// string as 251 and otherwise reading the rc attribute.
        /// </summary>
        public static string GetXMLResults(IntPtr fd, int mode, out string p_doc, MultiResultFunctions ResultFunction)
        {

           // All allocations are done with max size buffers
          IntPtr Results = IntPtr.Zero;
          IntPtr p_doc_ptr = IntPtr.Zero;
          IntPtr pMode = IntPtr.Zero;

          int nMaxDocSize = 64;
          int nMaxXmlBufferSize = 20480;

          string xmlResult;
          string outputDocName;

          string strFunctionName = GetFunctionNameByCode(ResultFunction);

          // The sizes allocated here are the same variables passed to the native call below, so
          // the engine is told the real capacity of each buffer; changing one without the other
          // breaks that pairing.
          Results = Marshal.AllocCoTaskMem(nMaxXmlBufferSize);
          p_doc_ptr = Marshal.AllocCoTaskMem(nMaxDocSize);
          pMode = Marshal.StringToCoTaskMemAnsi(strFunctionName); 

          Orbocapi.OrbocarXmlMultiRecv(fd, mode, Results, nMaxXmlBufferSize, p_doc_ptr, nMaxDocSize, pMode);

          // PtrToStringAnsi stops at the first null byte, so the engine must terminate both
          // strings inside their buffers; the text is copied into managed strings before the
          // unmanaged memory is released below.
          xmlResult = Marshal.PtrToStringAnsi(Results);
          outputDocName = Marshal.PtrToStringAnsi(p_doc_ptr);

          // All three blocks are released here, after both strings were copied; the function-name
          // block came from StringToCoTaskMemAnsi and is freed the same way.
          Marshal.FreeCoTaskMem(Results);
          Marshal.FreeCoTaskMem(p_doc_ptr);
          Marshal.FreeCoTaskMem(pMode);

          p_doc = outputDocName;
          return xmlResult;
         }

         /// <summary>
         /// Convert return code parameter to a textual string
         /// </summary>
         /// <param name="rc">return code</param>
         /// <param name="errMsg">textual explanation of return code</param>
         /// <param name="ErrmsgSize">size of error msg buffer</param>
        public static void orbocar_perror(Int32 rc, out string errMsg, Int32 ErrmsgSize)
        {
            // Setting Length pads the builder with null characters until it is ErrmsgSize long,
            // giving the native call a writable buffer of that many characters whose length is
            // then passed as its size; a negative ErrmsgSize makes the Length setter throw
            // ArgumentOutOfRangeException before the engine is called.
            StringBuilder errmsg = new StringBuilder();
            errmsg.Length = ErrmsgSize;
            Orbocapi.OrbocarPerror(rc, errmsg, (Int32)errmsg.Length);
            errMsg = errmsg.ToString();
        }

        /// <summary>
        /// Static map from detector name to a single-bit mask; because it is static but filled in
        /// the instance constructor, every new Orbocar replaces the map that all instances share.
        /// </summary>
        static Dictionary<string, Int32> fields;


        public Orbocar()
        {
            // The 22 masks run from 0x1 to 0x200000, each equal to 1 shifted left by its position
            // in this list, the same rule DetectorIdx2Type applies to indexes 0 to 21; for example
            // position 5 gives 0x20 for IQA_MAX_SIZE_DETECTOR.
            fields = new Dictionary<string, int>();
            fields.Add("IQA_MISS_FIELD_DETECTOR", 0x1);
            fields.Add("IQA_TOO_DARK_DETECTOR", 0x2);
            fields.Add("IQA_TOO_BRIGHT_DETECTOR", 0x4);
            fields.Add("IQA_PIGGY_BACK_DETECTOR", 0x8);
            fields.Add("IQA_MIN_SIZE_DETECTOR", 0x10);
            fields.Add("IQA_MAX_SIZE_DETECTOR", 0x20);
            fields.Add("IQA_SKEW_DETECTOR", 0x40);
            fields.Add("IQA_LONG_STREAKS_DETECTOR", 0x80);
            fields.Add("IQA_UPSIDE_DOWN_DETECTOR", 0x100);
            fields.Add("IQA_DOGS_EAR_DETECTOR", 0x200);
            fields.Add("IQA_GEN_UNREADABILITY_DETECTOR", 0x400);
            fields.Add("IQA_TORN_EDGES_DETECTOR", 0x800);
            fields.Add("IQA_FRAMING_ERROR_DETECTOR", 0x1000);
            fields.Add("IQA_EXCESSIVE_SPOT_DETECTOR", 0x2000);
            fields.Add("IQA_FRONT_REAR_DETECTOR", 0x4000);
            fields.Add("IQA_CARBON_STRIP_DETECTOR", 0x8000);
            fields.Add("IQA_MIN_COMPRESSED_SIZE_DETECTOR", 0x10000);
            fields.Add("IQA_MAX_COMPRESSED_SIZE_DETECTOR", 0x20000);
            fields.Add("IQA_BACKSIDE_TOO_DARK_DETECTOR", 0x40000);
            fields.Add("IQA_BACKSIDE_TOO_BRIGHT_DETECTOR", 0x80000);
            fields.Add("IQA_BACKSIDE_LONG_STREAKS_DETECTOR", 0x100000);
            fields.Add("IQA_BACKSIDE_EXCESSIVE_SPOT_DETECTOR", 0x200000);

        }

        /// <summary>
        /// Forwards the recognition document to the engine for the given handle and returns the
        /// native code unchanged; no exception is raised for a non-zero result.
        /// </summary>
        public int orbocar_configure(IntPtr fd, DalriDor.Results.s_recodoc recodoc)
        {
            int rc = 0;
            rc = Orbocapi.orbocar_configure(fd, recodoc);
            return rc;
        }


        /// <summary>
        /// Uses the stored handle, so an open must come first; Convert.ToInt32 turns the RunMode
        /// enum into its underlying integer value for the native call.
        /// </summary>
        public int SetRunMode(DalriDor.Types.RunMode mode)
        {
            return Orbocapi.OrbocarSetRunMode(m_cfd, Convert.ToInt32(mode));
        }

        /// <summary>
        /// Looks up paper data for a MICR string. The response buffer is raised to at least 1024
        /// characters, so a requested size of 200 becomes 1024 while 4096 stays 4096, and that
        /// adjusted size is what the engine is told. A non-zero rc throws, so the method only ever
        /// returns 0.
        /// </summary>
        public int orbocar_get_paper_by_micr(IntPtr p_cfd, string micr, out string paper_buf, int paper_bufsize)
        {
            int rc = 0;

            paper_buf = "";
            StringBuilder paper_buffer = new StringBuilder();

            // Make sure we allocate enough memory for the response
            int initial_buff_allocation = 1024;
            if(paper_bufsize < initial_buff_allocation)
            {
                paper_bufsize = initial_buff_allocation;
            }
            paper_buffer.Capacity = paper_bufsize;

            try
            {
                rc = Orbocapi.orbocar_get_paper_by_micr(p_cfd, micr, paper_buffer, paper_bufsize);
            }
            catch (Exception e)
            {
                // Any exception from the native call lands here while rc still holds its initial
                // 0, because the assignment never completed; the exception text is appended after
                // the formatted message.
                throw new EltalinCarException(string.Format("Orbocar::orbocar_get_paper_by_micr, return code = {0}"+e, rc));
            }
            if (rc != 0)
            {
                throw new EltalinCarException(string.Format("Orbocar::orbocar_get_paper_by_micr, return code = {0}", rc));
            }
            // The output string is only written after a zero rc; on every throwing path the
            // caller's paper_buf stays as the empty string set at the start.
            paper_buf = paper_buffer.ToString();
            return rc;
            
        }

        /// <summary>
        /// Recognizes amounts from a regular expression without an engine handle. The buffer gets
        /// the same 1024-character minimum as the paper lookup, num_amounts comes back from the
        /// native out parameter, and any non-zero rc throws, so a normal return always yields 0.
        /// </summary>
        public int orbocar_icr_amount(string s_regexp, out string amount_buf, int amount_bufize, int units, out int num_amounts)
        {
            int rc = 0;

            amount_buf = "";

            // Make sure we allocate enough memory for the response
            int initial_buff_allocation = 1024;
            if (amount_bufize < initial_buff_allocation)
            {
                amount_bufize = initial_buff_allocation;
            }
            StringBuilder amount_buffer = new StringBuilder(amount_bufize);
            num_amounts = 0;

            rc = Orbocapi.orbocar_icr_amount(s_regexp, amount_buffer, amount_bufize, units, out num_amounts);
            if (rc != 0)
            {
                throw new EltalinCarException(string.Format("Orbocar::orbocar_icr_amount, return code = {0}", rc));
            }
            amount_buf = amount_buffer.ToString();
            return rc;
        }

        /// <summary>
        /// Compares the regular expression against ref_Buffer and writes the matches to match_buf;
        /// the buffer minimum, out-count handling and throw-on-non-zero rule are the same as in
        /// orbocar_icr_amount, so a normal return is 0.
        /// </summary>
        public int orbocar_verify_amount(string s_regexp, string ref_Buffer, out string match_buf, int match_bufize, int units, out int num_matches)
        {
            int rc = 0;

            match_buf = "";

            // Make sure we allocate enough memory for the response
            int initial_buff_allocation = 1024;
            if (match_bufize < initial_buff_allocation)
            {
                match_bufize = initial_buff_allocation;
            }
            StringBuilder match_buffer = new StringBuilder(match_bufize);
            num_matches = 0;

            rc = Orbocapi.orbocar_verify_amount(s_regexp, ref_Buffer, match_buffer, match_bufize, units, out num_matches);
            if (rc != 0)
            {
                throw new EltalinCarException(string.Format("Orbocar::orbocar_verify_amount, return code = {0}", rc));
            }
            match_buf = match_buffer.ToString();
            return rc;
        }


        /// <summary>
        /// Sends a recognition document on the stored handle; a non-zero engine code throws, so
        /// callers see either 0 or an exception.
        /// </summary>
        protected int SetRecodoc(s_recodoc recodoc, Int32 mode)
        {
            int rc = Orbocapi.OrbocarSetRecodoc(m_cfd, recodoc, mode);

            if (rc != 0)
            {
                throw new EltalinCarException(string.Format("Orbocar::SetRecodoc, return code = {0}", rc));
            }

            return 0;
        }


        #region Function CALLS
        /// <summary>
        /// nStatusFlags is cleared before the call because it is passed by reference and the engine
        /// may only set bits in it; m_cfd receives the new handle, and a non-zero rc throws rather
        /// than returning.
        /// </summary>
        public int OfflineApexOpen(string server, string user, string pass, ref int nStatusFlags)
        {
            nStatusFlags = 0;
            int rc = Orbocapi.OrbocarOfflineApexOpen(out m_cfd, server, user, pass, ref nStatusFlags);

            if (rc != 0)
            {
                throw new EltalinCarException(string.Format("OrbocarOfflineApexOpen failed. return code = {0}", rc));
            }

            return 0;
        }

        /// <summary>
        /// Unlike OfflineApexOpen, the native code is returned to the caller without throwing; the
        /// handle still goes into m_cfd through the out parameter.
        /// </summary>
        public int orbocar_open(string server, string port, string user, string pass, string version)
        {
            return Orbocapi.OrbocarOpen(out m_cfd, server, port, user, pass, version);
        }

        /// <summary>
        /// Closes the offline handle given as the argument, not m_cfd, and returns the native code
        /// as is.
        /// </summary>
        public int orbocar_offline_apex_close(IntPtr fd)
        {
            int rc = Orbocapi.OrbocarOfflineApexClose(fd);
            return rc;
        }

        /// <summary>
        /// Receives all recognition fields for one document. After GetXMLResults, the XML is
        /// loaded, optionally saved under the engine-supplied document name, and its rc read; only
        /// when rc is 0 are buf and name_buf filled through PopulateAdv. On any other outcome buf
        /// and name_buf stay null and num_fields 0.
        /// </summary>
        public int orbocar_adv_multi_recv(IntPtr fd, out  s_advres[] buf, out string[] name_buf, Int32 bufsize, out Int32 num_fields, Int32 pack, Int32 mode)
        {

            string p_doc;
            string json = GetXMLResults(fd, mode, out p_doc, MultiResultFunctions.AdvMultiRecv);

            num_fields = 0;
            Int32 retCode = 0;
            buf = null;
            name_buf = null;
            if (json.Length != 0)
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver the loader does not fetch external DTDs or entities referenced
                // by the engine output.
                doc.XmlResolver = null;
                // LoadXml throws XmlException for malformed text, and nothing here catches it, so
                // such an exception reaches the caller.
                doc.LoadXml(json);
                if (m_save_xml)
                {
                    // The file name joins the prefix, the engine's document name and ".xml"; with
                    // SetSaveXml("out", true) and document "chk1" this writes out\chk1.xml.
                    doc.Save(m_xml_path + p_doc + ".xml");
                }

                retCode = GetRc(doc);

                if (retCode == 0)
                {
                    #region label
                    if (doc.GetElementsByTagName("Configuration")[0].Attributes["IQA_fields_number"] != null)
                    {
                        num_fields = Int32.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["IQA_fields_number"].Value);
                    }
                    else if (doc.GetElementsByTagName("Configuration")[0].Attributes["reco_fields_number"] != null)
                    {
                        num_fields = Int32.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["reco_fields_number"].Value);
                    }
                    else
                    {
                        num_fields = 0; //something is wrong
                    }
                    // PopulateAdv assigns num_fields itself from reco_fields_number, or 0 when
                    // that attribute is missing, and that is the value the caller receives.
                    PopulateAdv(out num_fields, doc, out buf, out name_buf);
                    #endregion label
                }

                return retCode;
            }
            // 251 stands for an empty result string here, the same code GetRc gives when the rc
            // attribute is absent.
            return 251;
        }


        /// <summary>
        /// Static, so it changes saving for every instance; the path is stored with a backslash
        /// appended even when ToSave is false, so "logs" becomes "logs\".
        /// </summary>
        public static void SetSaveXml(string path, bool ToSave)
        {
            m_save_xml = ToSave;
            m_xml_path = path + "\\";
        }

        /// <summary>
        /// Receives a single recognition result. The branch depends on the docname attribute of the
        /// first Image element: when present, PopulateSingleAdv parses the result and its code (0
        /// or 999) becomes the return value without reading rc; when absent, the rc attribute
        /// decides. buf is set only when parsing returned 0.
        /// </summary>
        public int orbocar_adv_recv(IntPtr fd, out s_advres buf, Int32 pack, Int32 mode)
        {
            string p_doc;
            string json = GetXMLResults(fd, mode, out p_doc, MultiResultFunctions.AdvRecv);

            s_advres[] p_buf = null;
            Int32 num_fields = 0;
            Int32 retCode = 0;
            buf = null;
            string[] p_name_buf = null;
            if (json.Length != 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(json);
                if (m_save_xml)
                {
                    doc.Save(m_xml_path + p_doc + ".xml");
                }

                // The engine rc is consulted when the docname attribute is missing.
                if (doc.GetElementsByTagName("Image")[0].Attributes["docname"] != null)
                {

                    Int32 ret = PopulateSingleAdv(out num_fields, doc, out p_buf, out p_name_buf);
                    if (ret == 0)
                    {
                        buf = p_buf[0];
                    }
                    else
                        retCode = ret;
                }
                else
                {
                    retCode = GetRc(doc);
                }
                return retCode;
            }

            return 251;
        }

        public int orbocar_adv_send_with_micr(IntPtr fd, string docName, byte[] img, int len, string micr, string scanName, string reference,
            int sign, string sorter, string bank, DalriDor.Types.AppType appType, int[] treshBuf, int treshBufSize, string batchId, string transId)
        {
            // Sends an image with its MICR line and routing data; a non-zero engine code throws,
            // so the method returns 0 whenever it returns at all.
            Int32 rc = Orbocapi.orbocar_adv_send_with_micr(fd, docName, img, len, micr, scanName, reference, sign, sorter, bank, appType, treshBuf, treshBufSize, batchId, transId);

            if (rc != 0)
            {
                throw new EltalinCarException(string.Format("Orbocar::AdvSendWithMicr, return code = {0}", rc));
            }

            return 0;
        }

        // Run the orbocar_adv_micr EltalinCAR API on the engine
        public int orbocar_adv_micr(s_advres[] advres,
                                   int num_advres,
                                   ref int micrcode,
                                   string magnetic,
                                   UInt32 micrmode,
                                   ref s_micrmap micrmap)
        {
            // Each managed result is converted to its API layout and the list is marshalled into
            // one unmanaged block; the element count given to the engine is the count of this
            // converted list.
            var orbocar_advres = advres.Select(res => new s_advres_api(res)).ToList();
            var arrayPointer = EltalinUtils.MarshalArray(orbocar_advres);

            try
            {
                // The engine writes into a fresh MicrmapTag, and the caller's micrmap is only
                // updated from it when rc is 0, so on a failure the caller keeps the values it
                // passed in.
                MicrmapTag result = new MicrmapTag();
                Int32 rc = Orbocapi.orbocar_adv_micr(arrayPointer,
                                                     orbocar_advres.Count,
                                                     ref micrcode,
                                                     magnetic,
                                                     micrmode,
                                                     ref result);
                
                // Fill back the output parameter
                if (rc == 0)
                    micrmap.CopyFrom(result);

                return rc;
            }
            catch
            {
                // Any exception, from the conversion-free native call or from CopyFrom, clears
                // micrcode and reports 251; the finally block still releases the marshalled array.
                micrcode = 0;
                return 251;
            }
            finally
            {
                // Runs on every exit path, so the unmanaged array is freed after the native call
                // whether it returned normally or threw.
                Marshal.FreeHGlobal(arrayPointer);
            }
        }

        /// <summary>
        /// Parses payer details from the reserved text of an advanced result. The section between
        /// "Payer=" and "Win=" is cut out and split into fields ending in '|', each
        /// "Name=value[score]" or "Name=number". Example: "Nm1=X[90]|Lines=2|" sets name1 "X" with
        /// score 90, then num_text_lines 2, then stops. Any parse failure returns -1; otherwise 0.
        /// </summary>
        public int orbocar_adv_to_payer(s_advres advres, out s_p_payer precord)
        {
            precord = new s_p_payer();
            string tmp;

            Int32 indx1;
            Int32 indx2;
            Int32 indx3;
            string field_name;

            Int32 rc;

            try
            {
                tmp = advres.reserved;
                indx1 = 0;
                indx2 = 0;
                // increment 6 chars to move a mark after '='
                indx1 = tmp.IndexOf("Payer=") + 6;
                indx2 = tmp.IndexOf("Win=");
                // Only when "Win=" appears after the start of the string is the payer section cut
                // out and the docname copied; otherwise the whole reserved text is parsed and
                // docname is null.
                if (indx2 > 0)
                {
                    tmp = advres.reserved.Substring(indx1, indx2 - indx1);
                    precord.docname = advres.docname;
                }
                else
                {
                    precord.docname = null;
                }
                do
                {
                    indx1 = 0;
                    indx2 = 0;
                    // The position of the next '|' decides the branch: above 0 a field is parsed,
                    // exactly 0 means an empty field, and -1 means no terminator remains.
                    indx2 = tmp.IndexOf("|");
                    if (indx2 > 0)
                    {
                        indx3 = tmp.IndexOf("=");
                        field_name = tmp.Substring(0, indx3);

                        switch(field_name){
                           case "Nm1":
                              // For "Nm1=X[90]" the name is the text between '=' and '[' (start 4,
                              // length 5-3-1=1, giving "X"), and the score is the text between the
                              // first '[' and the first ']' in the remaining string, parsed as 90.
                              precord.name1 = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.name1_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[")+1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Nm2":
                              precord.name2 = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.name2_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "St":
                              precord.street = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.street_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Apt":
                              precord.apt = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.apt_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Ssn1":
                              precord.ssn1 = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.ssn1_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Ssn2":
                              precord.ssn2 = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.ssn2_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Drv2":
                              precord.drv_license2 = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.drv_license2_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Drv1":
                              precord.drv_license1 = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.drv_license1_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Ph":
                              precord.phone = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.phone_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Fx":
                              precord.fax = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.fax_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Box":
                              precord.po_box = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.po_box_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Twn":
                              precord.town = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.town_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "State":
                              precord.state = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.state_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Zip":
                              precord.zip = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.zip_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Email":
                              precord.email = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.email_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Dob1":
                              precord.dob1 = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.dob1_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Dob2":
                              precord.dob2 = tmp.Substring(indx3 + 1, tmp.IndexOf("[") - indx3 - 1);
                              precord.dob2_score = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                              break;
                           case "Lines":
                              // Numeric-only fields have no bracketed score; the value runs from
                              // after '=' up to the next '|', so for "Lines=2|" it is substring(6,
                              // 7-5-1=1), giving "2".
                              precord.num_text_lines = Convert.ToInt32(tmp.Substring(indx3 + 1, tmp.IndexOf("|") - indx3 - 1));
                              break;
                           case "Score":
                              precord.overall_score = Convert.ToInt32(tmp.Substring(indx3 + 1, tmp.IndexOf("|") - indx3 - 1));
                              break;
                           case "Dt":
                              precord.doctype = Convert.ToInt32(tmp.Substring(indx3 + 1, tmp.IndexOf("|") - indx3 - 1));
                              break;
                           case "Flags":
                              precord.flags = Convert.ToUInt32(tmp.Substring(indx3 + 1, tmp.IndexOf("|") - indx3 - 1));
                              break;
                           case "Unparsed":
                              // An Unparsed field stores the entire remaining text, including
                              // later fields, in name1.
                              precord.name1 = tmp;
                              break;
                           default:                             
                              break;
                        }
                        // Drops the handled field together with its '|', so the next pass starts
                        // at the following field name.
                        tmp = tmp.Remove(0, tmp.IndexOf("|") + 1);
                    }
                    else
                    {
                        // A '|' at position 0 with text left is an empty field and is removed as
                        // one character; when no '|' remains (-1) the loop ends and any trailing
                        // text without a terminator is ignored.
                        if ((indx2 == 0) && (tmp.Length != 0))
                        {
                            tmp = tmp.Remove(indx1, indx2 - indx1 + 1);
                        }
                        else
                        {
                            break;
                        }
                    }

                }
                while (tmp.Length != 0);
                rc = 0;
            }
            catch (System.Exception)
            {
                // A missing '[', ']' or '=' or a non-numeric value throws inside the loop and ends
                // here; fields already written to precord keep their values.
                rc = -1;
            }

            return rc;

        }

        /// <summary>
        /// Converts an advanced result into payee data through the native call. Exceptions are
        /// wrapped in EltalinCarException whose text carries rc, which is still 0 because the call
        /// threw before assigning; a non-zero code from a normal return is handed back unchanged.
        /// </summary>
        public Int32 orbocar_adv_to_payee(s_advres advres, s_ppay_result presult)
        {
            Int32 rc = 0;
            if (presult == null)
                presult = new s_ppay_result();
            try
            {
                rc = Orbocapi.orbocar_adv_to_Payee(advres, presult);
            }
             catch (System.Exception e)
            {
                throw new EltalinCarException(string.Format("Orbocar::Orbcar_adv_to_Payee, return code = {0}" + e.Message, rc));
            }
            return rc;

        }

        /// <summary>
        /// Fills the caller's aiqares_doc with image-quality results. The object must be supplied
        /// and already hold its field and detector arrays, since ParseIQUAResults writes into them
        /// in place, and parsing happens only when the rc attribute is 0.
        /// </summary>
        public int orbocar_aiqa_multi_recv(IntPtr fd, DalriDor.Results.s_aiqares_doc aiqares_doc, Int32 mode)
        {
            string p_doc;
            string json = GetXMLResults(fd, mode, out p_doc, MultiResultFunctions.AiqaRecv);
            if (json.Length != 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(json);
                if (m_save_xml)
                {
                    doc.Save(m_xml_path + p_doc + ".xml");
                }

                Int32 retcode = GetRc(doc);
                if (retcode == 0)
                {
                    ParseIQUAResults(aiqares_doc, doc);
                }
                return retcode;
            }
            else
                return 251;
        }


        /// <summary>
        /// One received XML carries both image-quality and recognition data here: with rc 0 the
        /// quality part goes into aiqares_doc and the recognition fields into buf and name_buf;
        /// otherwise buf and name_buf stay null and num_fields 0.
        /// </summary>
        public int orbocar_aiqa_adv_multi_recv(IntPtr fd, out s_advres[] buf, out string[] name_buf, Int32 bufsize, out Int32 num_fields, Int32 pack, DalriDor.Results.s_aiqares_doc aiqares_doc, Int32 mode)
        {
            num_fields = 0;
            buf = null;
            name_buf = null;

            string p_doc;
            string json = GetXMLResults(fd, mode, out p_doc, MultiResultFunctions.AiqaAdv);
            if (json.Length != 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(json);
                if (m_save_xml)
                {
                    doc.Save(m_xml_path + p_doc + ".xml");
                }

                Int32 retcode = GetRc(doc);
                if (retcode == 0)
                {
                    ParseIQUAResults(aiqares_doc, doc);
                    PopulateAdv(out num_fields, doc, out buf, out name_buf);
                }

                return retcode;
            }
            return 251;
        }

        /// <summary>
        /// Gets All module responses in a XML format
        /// </summary>
        /// <param name="fd"></param>
        /// <param name="buf"></param>
        /// <param name="name_buf"></param>
        /// <param name="bufsize"></param>
        /// <param name="num_fields"></param>
        /// <param name="pack"></param>
        /// <param name="aiqares_doc"></param>
        /// <param name="mode"></param>
        /// <param name="XMLDoc">p_doc returned from the engine</param>
        /// <returns></returns>
        public int orbocar_aiqa_adv_xml_multi_recv(IntPtr fd, out s_advres[] buf, out string[] name_buf, Int32 bufsize, out Int32 num_fields, Int32 pack, DalriDor.Results.s_aiqares_doc aiqares_doc, Int32 mode, out string XMLDoc)
        {
            // Same flow as orbocar_aiqa_adv_multi_recv, with the loaded XML also returned as text
            // in XMLDoc when rc is 0. Exceptions while loading, saving or parsing are traced and
            // end as 251, with XMLDoc left empty; an exception inside GetXMLResults is raised
            // before the try and reaches the caller.
            num_fields = 0;
            buf = null;
            name_buf = null;

            string p_doc;
            string json = GetXMLResults(fd, mode, out p_doc, MultiResultFunctions.AiqaAdv);
            XMLDoc = "";
            try
            {
                if (json.Length != 0)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(json);
                    if (m_save_xml)
                    {
                        doc.Save(m_xml_path + p_doc + ".xml");
                    }

                    Int32 retcode = GetRc(doc);
                    if (retcode == 0)
                    {
                        XMLDoc = doc.OuterXml;
                        ParseIQUAResults(aiqares_doc, doc);
                        PopulateAdv(out num_fields, doc, out buf, out name_buf);
                    }

                    return retcode;
                }
            }
            catch (System.Exception e)
            {
                Trace.TraceError(e.Message);
            }

            return 251;
        }

        /// <summary>
        /// Offline receive of payee data identified by batch id and document name. Unlike the
        /// online methods, the saved file is named after the docname argument, and parsing into
        /// ppay_result needs both a zero rc and zero status_flags from the engine.
        /// </summary>
        private Int32 orbocar_offline_apex_ppay_recv(IntPtr fd, string batch_id, Int32 batch_id_size, string docname, Int32 docname_size, e_OfflineApexRecvMode mode, DalriDor.Results.s_ppay_result ppay_result, out Int32 status_flags)
        {

            string p_doc;
            string retJson;
            retJson = "";

            // GetOfflineXMLResults reads through the stored handle m_cfd; status_flags is filled
            // by the engine during this call.
            retJson = GetOfflineXMLResults(out p_doc, batch_id, batch_id_size, docname, docname_size, mode, out status_flags, MultiResultFunctions.OfflineApexPPayRecv);

            if (retJson.Length != 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(retJson);
                if (m_save_xml)
                {
                    doc.Save(m_xml_path + docname + ".xml");
                }

                Int32 retcode = GetRc(doc);
                if ((retcode == 0) && (status_flags == 0))
                {
                    ParsePNVResults(ppay_result, doc);
                }
                return retcode;
            }
            else
                return 251;
        }


        /// <summary>
        /// Offline counterpart of orbocar_aiqa_multi_recv: image-quality results are parsed into
        /// the supplied aiqares_doc only when rc is 0 and the engine reported no status flags, and
        /// the XML file, when saved, is named after docname.
        /// </summary>
        public int orbocar_aiqa_offline_apex_multi_recv(IntPtr fd, string batch_id, Int32 batch_id_size, string docname, Int32 docname_size, e_OfflineApexRecvMode mode, s_aiqares_doc aiqares_doc, out int status_flags)
        {
            string p_doc;
            string json = "";

            json = GetOfflineXMLResults(out p_doc, batch_id, batch_id_size, docname, docname_size, mode, out status_flags, MultiResultFunctions.OfflineApexAiqaRecv);

            if (json.Length != 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(json);
                if (m_save_xml)
                {
                    doc.Save(m_xml_path + docname + ".xml");
                }

                Int32 retcode = GetRc(doc);

                if ((retcode == 0) && (status_flags == 0))
                {
                    ParseIQUAResults(aiqares_doc, doc);
                }
                return retcode;
            }
            else
                return 251;
        }

        /// <summary>
        /// Offline receive of both image-quality and recognition results for one batch document;
        /// buf and name_buf stay null and num_fields 0 unless rc and status_flags are both zero.
        /// </summary>
        public int orbocar_aiqa_adv_offline_apex_multi_recv(
        IntPtr fd,
        string batch_id,
        Int32 batch_id_size,
        string docname,
        Int32 docname_size,
        e_OfflineApexRecvMode mode,
        out s_advres[] buf,
        out string[] name_buf,
        Int32 bufsize,
        out Int32 num_fields,
        s_aiqares_doc aiqares_doc,
        out int status_flags)
        {
            string p_doc;
            string json = "";
            num_fields = 0;
            buf = null;
            name_buf = null;

            json = GetOfflineXMLResults(out p_doc, batch_id, batch_id_size, docname, docname_size, mode, out status_flags, MultiResultFunctions.OfflineApexAiqaAdvRecv);

            if (json.Length != 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(json);
                if (m_save_xml)
                {
                    doc.Save(m_xml_path + docname + ".xml");
                }

                Int32 retcode = GetRc(doc);

                if ((retcode == 0) && (status_flags == 0))
                {
                    ParseIQUAResults(aiqares_doc, doc);
                    PopulateAdv(out num_fields, doc, out buf, out name_buf);
                }

                return retcode;
            }

            return 251;
        }

        private int orbocar_get_keyer_names(IntPtr p_cfd, s_advres p_adv, s_aiqa_field_res p_aiqaresdoc, string[] p_name_buf, int max_keyers, out int num_keyers)
        {
            // Asks the engine for keyer names for one field; a non-zero code throws, so the method
            // returns 0 whenever it returns.
            int rc = Orbocapi.OrbocarGetKeyerNames(p_cfd, p_adv, p_aiqaresdoc, p_name_buf, max_keyers, out num_keyers);
            if (rc != 0)
            {
                throw new EltalinCarException(string.Format("Orbocar::orbocar_get_keyer_names, return code = {0}", rc));
            }
            return 0;
        }

        public int orbocar_ppay_send(IntPtr p_cfd, s_ppay_params ppay_params)
        {
            // Submits the payee parameters to the engine on the given handle; a non-zero code
            // throws EltalinCarException instead of being returned.
            Int32 rc = Orbocapi.OrbocarPPaySend(p_cfd, ppay_params);

            if (rc != 0)
            {
                throw new EltalinCarException(string.Format("Orbocar::PPaySend, return code = {0}", rc));
            }

            return 0;

        }

        /// <summary>
        /// Receives payee verification results. ppay_result is a new object before anything else
        /// runs, so the caller gets a non-null object whenever the method returns; it is filled
        /// only when rc is 0 and the XML contains a PNV_DATA element.
        /// </summary>
        public int orbocar_ppay_recv(IntPtr fd, out s_ppay_result ppay_result, Int32 mode)
        {
            string p_doc;
            string json = GetXMLResults(fd, mode, out p_doc, MultiResultFunctions.PPayRecv);
            Int32 retCode = 0;
            ppay_result = new s_ppay_result();
            if (json.Length != 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(json);
                if (m_save_xml)
                {
                    doc.Save(m_xml_path + p_doc + ".xml");
                }

                retCode = GetRc(doc);

                if (retCode == 0)
                {
                    ParsePNVResults(ppay_result, doc);
                }

                return retCode;
            }

            return 251;
        }

        /// <summary>
        /// Builds a recognition document from the image with GetRecodoc, sends it on the stored
        /// handle and throws for a non-zero code; the re-throw keeps the original exception
        /// unchanged.
        /// </summary>
        public int IcrSend(string imgName, byte[] imgBuf, Int32 imgLen, Int32 mode)
        {
            s_recodoc lrecodoc = null;
            try
            {
                lrecodoc = GetRecodoc(imgName, imgBuf, imgLen);
                Int32 retcode = Orbocapi.orbocar_icr_send(m_cfd, lrecodoc);
                if (retcode != 0)
                {
                    throw new EltalinCarException(string.Format("Orbocar::IcrSend, return code = {0}", retcode));
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // FreeRecodoc runs on every path, including when GetRecodoc itself threw and
                // lrecodoc is still null.
                FreeRecodoc(lrecodoc);
            }

            return 0;

        }

        /// <summary>
        /// Like IcrSend but the recognition document also carries the caller's windows and flags.
        /// Every exception, including the one raised for a non-zero rc, is replaced by a new
        /// EltalinCarException built from rc, so callers lose the inner exception's type and text.
        /// </summary>
        public int Orbocar_ICR_Send(string imgName, byte[] imgBuf, Int32 imgLen, Int32 mode, ushort num_win, s_recowin[] wins, ushort recodoc_flags)
        {
            Int32 rc = 0;

            s_recodoc lrecodoc = null;
            try
            {
                lrecodoc = GetRecodoc_with_Wins(imgName, imgBuf, imgLen, num_win, wins, recodoc_flags);
                rc = Orbocapi.orbocar_icr_send(m_cfd, lrecodoc);
                if (rc != 0)
                {
                    throw new EltalinCarException(string.Format("Orbocar::IcrSend, return code = {0}", rc));
                }
            }
            catch (Exception )
            {
                throw new EltalinCarException(string.Format("Orbocar::IcrSend, return code = {0}", rc));
            }
            finally
            {
                FreeRecodoc(lrecodoc);
            }
            return 0;
        }

        /// <summary>
        /// Forwards a payee match request and returns the native code unchanged; exceptions are
        /// wrapped with rc still 0 in the message because the call threw before assigning.
        /// </summary>
        public int orbocarPayeeMatchSend(IntPtr cfd, string docname, Byte[] img, ulong imglen, string scan_name, string dictionary, ulong dictionary_size, int dictionary_type, Int64 flags)
        {
            int rc = 0;

            dictionary = null;
            try
            {

                rc = Orbocapi.orbocarPayeeMatchSend(cfd, docname, img, imglen, scan_name, dictionary, dictionary_size, 0, 0);
            }
            catch (Exception )
            {
                throw new EltalinCarException(string.Format("Orbocar::OrbocarPayeeMatchSend Exception inside dalridor, Return Code =  {0}", rc));
            }
            return rc;
        }

        /// <summary>
        /// Sends a request to the engine to set the dictionary for PPay match
        /// </summary>
        /// <param name="p_cfd">FD from connect to engine</param>
        /// <param name="p_dictionary">Dictionary buffer</param>
        /// <param name="dictionary_size">size of the dictionary buffer param </param>
        /// <param name="dictionary_type"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        public int OrbocarSetDictionary(IntPtr p_cfd, string p_dictionary, ulong dictionary_size, int dictionary_type, Int64 flags)
        {
            // Strips every carriage return before sending, so Windows line ends "\r\n" reach the
            // engine as "\n"; dictionary_size is forwarded as given and is not recomputed after
            // the removals.
            int rc = 0;
            //removing '\r'
            int i = 0;
            // foreach walks the original string while p_dictionary is rebuilt, and i tracks the
            // position in the rebuilt string: for "a\r\nb", 'a' moves i to 1, '\r' is removed at 1
            // and i drops to 0 then returns to 1, so '\n' and 'b' still line up and the result is
            // "a\nb".
            foreach (char single_char in p_dictionary)
            {
                if (single_char == '\r')
                {
                    p_dictionary = p_dictionary.Remove(i, 1);
                    i--;
                }
                i++;
            }

            try
            {
                // Type and flags are passed to the engine as 0; a non-zero native code is
                // returned, while an exception becomes EltalinCarException.
                rc = Orbocapi.OrbocarSetDictionary(p_cfd, p_dictionary, dictionary_size, 0, 0);

            }
            catch (Exception )
            {
                throw new EltalinCarException(string.Format("Orbocar::OrbocarSetDictionary Exception inside dalridor, Return Code =  {0}", rc));
            }

            return rc;
        }

        /// <summary>
        /// close an instance of engine, call at end
        /// </summary>
        public int orbocar_close(IntPtr fd)
        {
            try
            {
                // Exceptions from the native close are swallowed and reported as 0, so 0 alone
                // does not show that the close succeeded.
                return Orbocapi.OrbocarClose(fd);
            }
            catch (Exception)
            {
                return 0;
            }
        }


        public int orbocar_get_info2(IntPtr p_cfd, s_engine_info p_eng_info, s_license_info p_license_info)
        {
            // Fills the supplied engine and license info objects through the native call and
            // returns its code unchanged.
            return Orbocapi.OrbocarGetInfo(p_cfd, p_eng_info, p_license_info);
        }

        /// <summary>
        /// Returns the handle stored by the open methods, IntPtr.Zero before any open.
        /// </summary>
        public IntPtr GetFd()
        {
            return m_cfd;
        }

        /// <summary>
        /// Receives one XML result on the stored handle and writes it into the EngineResult whose
        /// DocName equals the document name the engine returned. The function code picks the
        /// parser: AiqaAdv reads regular fields, AdvRecv the serial field, and any other code the
        /// payee field. It returns 0 after parsing, and the buffers are freed only after parsing.
        /// </summary>
        public int GetXMLResultByFunction(int mode, MultiResultFunctions multiResultFunctions, EngineResult[] p_fullres)
        {
            IntPtr xmlResultsPtr = IntPtr.Zero;
            IntPtr outputDocNamePtr = IntPtr.Zero;
            IntPtr functionNamePtr = IntPtr.Zero;

            int nMaxDocSize = 64;
            int nMaxXmlBufferSize = 20480;

            string xmlResult;
            string outputDocName;

            string strFunctionName = GetFunctionNameByCode(multiResultFunctions);

            xmlResultsPtr = Marshal.AllocCoTaskMem(nMaxXmlBufferSize);
            outputDocNamePtr = Marshal.AllocCoTaskMem(nMaxDocSize);
            functionNamePtr = Marshal.StringToCoTaskMemAnsi(strFunctionName);

            Orbocapi.OrbocarXmlMultiRecv(m_cfd, mode, xmlResultsPtr, nMaxXmlBufferSize, outputDocNamePtr, nMaxDocSize, functionNamePtr);

            xmlResult = Marshal.PtrToStringAnsi(xmlResultsPtr);
            outputDocName = Marshal.PtrToStringAnsi(outputDocNamePtr);

            // find the result entry of the returned document
            int resultIndex = 0;
            // The loop stops at the first entry with a matching DocName, so p_fullres must contain
            // an entry for the document the engine returns.
            for (; resultIndex < p_fullres.Length; resultIndex++)
            {
                if (p_fullres[resultIndex].DocName == outputDocName)
                {
                    break;
                }
            }

            if (multiResultFunctions == MultiResultFunctions.AiqaAdv)
            {
                GetXmlRegularFields(p_fullres[resultIndex], xmlResult);
            }
            else if (multiResultFunctions == MultiResultFunctions.AdvRecv)
            {
                GetXmlSerialField(p_fullres[resultIndex], xmlResult);
            }
            else
            {
                GetXmlPayeeField(p_fullres[resultIndex], xmlResult);
            }

            Marshal.FreeCoTaskMem(xmlResultsPtr);
            Marshal.FreeCoTaskMem(outputDocNamePtr);
            Marshal.FreeCoTaskMem(functionNamePtr);

            return 0;
        }

        /// <summary>
        /// get DPM with high and low water marks for document outputs
        /// </summary>
        /// <param name="fd">FD from connect to engine</param>
        /// <param name="dpm">DPM value in int</param>
        /// <param name="highWM">high water mark</param>
        /// <param name="lowWM">low water mark</param>
        /// <returns></returns>
        public int orbocar_get_dpm(IntPtr fd, out int dpm, ref int highWM, ref int lowWM)
        {
            // Returns documents per minute and the high and low water marks, both passed by
            // reference, straight from the engine.
            return Orbocapi.OrbocarGetDpm(fd, out dpm, ref highWM, ref lowWM);
        }

        public int orbocar_get_watermark(IntPtr fd, out int waterMark)
        {
            // Reads the current water mark into the out parameter and returns the native code
            // unchanged.
            return Orbocapi.OrbocaGetWatermark(fd, out waterMark);
        }

        #endregion

        /// <summary>
        /// Update DB with latest reference image info. The file must reside on machine running engine.  
        /// Each entry in the file must have the form
        /// 
        ///         filename, authentication indicator
        /// 
        /// where authentication indicator is a positive int if the reference text is to be authenticated, or a
        /// zerro to indicate that it is not.
        /// </summary>
        /// <param name="s_filename">file to parse to induce the update</param>
        public int orbocar_updateref_DB(string s_filename)
        {
            // A null file name skips the engine call and returns 0; otherwise the native code is
            // returned as is.
            int rc = 0;
            if (s_filename != null)
            {
                rc = Orbocapi.orbocar_updateref_DB(s_filename);
            }
            return rc;
        }

        /// <summary>
        /// Two sets of global parameters are used to govern the action of recognition: supported templates and
        /// rule bit settings. Both these settings can be affected by calls either to this function,
        /// orbocar_set_global_params(), or the command line orbocar_test.
        /// 
        /// This routine specifies how the engine should configure itself wrt. to templates. Templates can be
        /// a) preloaded from an external file. b) downloaded from the engine directly into memory or to file
        /// c) specified by a percentage indicator where the top n% of templates are retained
        /// 
        /// Use of this routine alters state for the entire instance of EltalinCAR. As such, it is inappropriate
        /// for multithreaded environments where each thread has its own FD since the process of reconfiguring
        /// the templates is not thread safe and has no protection from other threads executing at the same time.
        /// 
        /// This routine or orbocar_set_global_params() (or its test analog) should be called immediately
        /// after opening the engine.
        /// </summary>
        /// <param name="fd"></param>
        /// <param name="xml">
        /// xml formated string to configure global session params
        /// Including:
        /// {
        ///    "ORB_GLOBAL_PARAMS":{
        ///        "jVersion":"3.0.3.0",
        ///        "Load_Templates_Mode":"Load",
        ///        "Total_Processing_Wait":"120",
        ///        "Reco_Module":"Wait",
        ///        "ELAU_Module":"OFF",
        ///        "Logging_Level":"50",
        ///        "Number_of_Process_Threads":"4",
        ///        "Number_of_Global_Buffers":"100",
        ///        "Node_Reference_Mode":"Filename",
        ///        "Wait_End_of_Traffic":"3",
        ///        "Order_Output_Directory":"\\EltalinCAR_REST_Samples\\Orders\\Result",
        ///        "Sync_Between_Threads":"No",
        ///        "Request_Load_Balance":"No",
        ///        "Run_Mode_Image_Filter":"Accept",
        ///        "Images_Per_DAT_File":"50000",
        ///        "TIFF_Output_Directory":"C:\\Orboclear_REST_Samples\\Orders\\Result",
        ///        "REST_ELTALIN_Port":"7276",
        ///        "ELAU_Port":"7654",
        ///        "Flag_Value":"768",
        ///        "WAIT_Mode":"Run",
        ///        "Threads_Request_Broker":{
        ///           "Request_Broker":"0_RUN",
        ///           "1":"0_RUN",
        ///           "2":"0_RUN",
        ///           "3":"0_RUN",
        ///           "4":"0_RUN"
        ///        }
        ///     }
        ///  }
        /// </param>
        public int orbocar_set_session_global_params(IntPtr fd, string xml)
        {
            {
                // Only exceptions are turned into EltalinCarException. A non-zero engine code is
                // returned as it is.
                int rc = 0;
                // The message includes e.InnerException, which adds nothing to the text when it is
                // null, because string concatenation treats null as empty.
                try
                {
                    rc = Orbocapi.orbocar_set_session_global_params(fd, xml);
                    return rc;
                }
                catch (Exception e)
                {
                    throw new EltalinCarException(string.Format("Orbocar::orbocar_set_session_global_params, return code = {0} And Inner Message = " + e.InnerException, rc));
                }                
            }
        }

#region Helper

        /// <summary>
        /// Used for offline Apex mode to get additional resuts (fullpage micr etc)
        /// </summary>
        /// <param name="fd"></param>
        /// <param name="batch_id"></param>
        /// <param name="batch_id_size"></param>
        /// <param name="docname"></param>
        /// <param name="docname_size"></param>
        /// <param name="mode"></param>
        /// <param name="buf"></param>
        /// <param name="name_buf"></param>
        /// <param name="bufsize"></param>
        /// <param name="num_fields"></param>
        /// <param name="status_flags"></param>
        /// <returns></returns>
        int orbocar_adv_offline_apex_multi_recv(IntPtr fd, string batch_id, Int32 batch_id_size, string docname, Int32 docname_size, e_OfflineApexRecvMode mode, out  s_advres[] buf, out string[] name_buf, Int32 bufsize, out Int32 num_fields, out Int32 status_flags)
        {

            // Offline counterpart of orbocar_adv_multi_recv: fields are filled only when rc and
            // status_flags are both zero, num_fields ends as the reco_fields_number value set by
            // PopulateAdv, and the saved file is named after docname.
            string p_doc;
            string json;
            json = "";
            json = GetOfflineXMLResults(out p_doc, batch_id, batch_id_size, docname, docname_size, mode, out status_flags, MultiResultFunctions.OfflineApexAdvRecv);

            num_fields = 0;
            Int32 retCode = 0;
            buf = null;
            name_buf = null;

            if (json.Length != 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(json);
                if (m_save_xml)
                {
                    doc.Save(m_xml_path + docname + ".xml");
                }

                retCode = GetRc(doc);

                if ((retCode == 0) && (status_flags == 0))
                {
                    #region label
                    if (doc.GetElementsByTagName("Configuration")[0].Attributes["IQA_fields_number"] != null)
                    {
                        num_fields = Int32.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["IQA_fields_number"].Value);
                    }
                    else if (doc.GetElementsByTagName("Configuration")[0].Attributes["reco_fields_number"] != null)
                    {
                        num_fields = Int32.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["reco_fields_number"].Value);
                    }
                    else
                    {
                        num_fields = 0; //something is wrong
                     }
                    PopulateAdv(out num_fields, doc, out buf, out name_buf);
                    #endregion label
                }
                return retCode;
            }
            return 251;
        }


        /// <summary>
        /// This Method is supposed to be called after set aiqadoc and before call to orbocar_aiqa_send_image (with or without micr)
        /// Set the low level Image Quality Control configuration
        /// </summary>
        /// <param name="aiqadoc"></param>
        /// <param name="Mode"></param>
        /// <returns></returns>
        public int SetAiqadocConfiguration(s_aiqadoc_cnfg aiqadoc, DalriDor.Types.e_IQAMode Mode)
        {
            // The public configuration is copied into the internal layout for the native call and,
            // only on rc 0, copied back so engine-side changes reach the caller's aiqadoc. A
            // non-zero code returns at once without that copy; exceptions are caught and the
            // current rc is returned, which is 0 if the native call never completed.
            int rc = 0;
            try
            {
                inner_s_aiqadoc_cnfg converter = new inner_s_aiqadoc_cnfg();
                Convert_s_aiqadoc_cnfg(aiqadoc, converter);

                rc = Orbocapi.orbocar_set_aiqa_configuration(m_cfd, converter, (int)Mode);
                if (rc != 0)
                    return rc;

                Convert_s_aiqadoc_cnfg(converter, aiqadoc);
            }
            catch (System.Exception e)
            {
                var msg = e.Message;
            }

            return rc;
        }
        public int SetAiqadocByParameters(s_aiqadoc_cnfg aiqadoc,
            DalriDor.Results.s_aiqa_filter thresholds,
            DalriDor.Types.e_IQAMode IQAMode,
            DalriDor.Types.e_IQADetectionMode DetectMode,
            DalriDor.Types.e_IQAPerformanceMode PerformanceMode,
            DalriDor.Types.e_IQAField IQUAFieldsMask,
            DalriDor.Types.e_IQAField IQUARecoDisabledMask,
            UInt32 flags)
        {
            // Same copy-in, call, copy-back pattern as SetAiqadocConfiguration, with thresholds,
            // modes and field masks handed to the engine; a non-zero code returns before aiqadoc
            // is refreshed, and a caught exception returns the current rc.
            int rc = 0;
            try
            {
                inner_s_aiqadoc_cnfg converter = new inner_s_aiqadoc_cnfg();
                Convert_s_aiqadoc_cnfg(aiqadoc, converter);

                rc = Orbocapi.orbocar_set_aiqadoc_by_parameters(m_cfd, converter, thresholds, IQAMode, DetectMode, PerformanceMode, IQUAFieldsMask, IQUARecoDisabledMask, flags);
                if (rc != 0)
                {
                    return rc;
                }

                Convert_s_aiqadoc_cnfg(converter, aiqadoc);
            }
            catch (System.Exception e)
            {
                var msg = e.Message;
            }

            return rc;
        }

        public int GetAiqadocConfiguration(s_aiqadoc_cnfg aiqadoc)
        {
            try
            {
                // The exception for a non-zero rc is raised inside the try and caught by its own
                // catch, so the method returns 0 whatever the engine reports; aiqadoc is refreshed
                // only when rc is 0.
                int rc = 0;
                inner_s_aiqadoc_cnfg converter = new inner_s_aiqadoc_cnfg();
                Convert_s_aiqadoc_cnfg(aiqadoc, converter);

                rc = Orbocapi.orbocar_get_aiqa_configuration(m_cfd, converter);
                if (rc != 0)
                {
                    throw new EltalinCarException(string.Format("Orbocar::Get Aiqadoc Configuration failed, return code = {0}", rc));
                }

                Convert_s_aiqadoc_cnfg(converter, aiqadoc);
            }
            catch (System.Exception e)
            {
                string message = e.Message;
            }
            return 0;
        }


        public int orbocar_aiqa_send_with_micr(IntPtr fd, string docName, byte[] p_img,
            int imglen, string micr, string scanName, string reference,
            int sign, string sorter, string bank, DalriDor.Types.AppType appType,
            int[] treshBuf, int treshBufSize, string batchId, string transId, s_aiqadoc_cnfg aiqadoc)
        {

            // The quality configuration is converted to the internal layout for the send; changes
            // the engine makes to it are not copied back, and the native code is returned
            // unchanged.
            inner_s_aiqadoc_cnfg converter = new inner_s_aiqadoc_cnfg();
            Convert_s_aiqadoc_cnfg(aiqadoc, converter);

            return Orbocapi.orbocar_aiqa_send_with_micr(fd, docName, p_img, imglen, micr, scanName, reference, sign, sorter, bank, appType, treshBuf, treshBufSize, batchId, transId, converter);
        }

        /// <summary>
        /// Offline version of GetXMLResults with the same 20480- and 64-byte buffers. It reads
        /// through m_cfd rather than a passed handle, adds batch id, document name and mode, and
        /// receives status_flags from the engine. status_flags is set to 0 first so it has a value
        /// even if the native call never writes it.
        /// </summary>
        internal string GetOfflineXMLResults(out string p_doc, string batch_id, Int32 batch_id_size, string docname, Int32 docname_size, e_OfflineApexRecvMode mode, out int status_flags, MultiResultFunctions ResultFunction)
        {

            IntPtr xmlResultsPtr = IntPtr.Zero;
            IntPtr outputDocNamePtr = IntPtr.Zero;
            IntPtr functionNamePtr = IntPtr.Zero;

            int nMaxDocSize = 64;
            int nMaxXmlBufferSize = 20480;
            status_flags = 0;

            string xmlResult;
            string outputDocName;

            string strFunctionName = GetFunctionNameByCode(ResultFunction);

            xmlResultsPtr = Marshal.AllocCoTaskMem(nMaxXmlBufferSize);
            outputDocNamePtr = Marshal.AllocCoTaskMem(nMaxDocSize);
            functionNamePtr = Marshal.StringToCoTaskMemAnsi(strFunctionName);


            Orbocapi.OrbocarOfflineApexXmlMultiRecv(m_cfd, batch_id, batch_id_size, docname, docname_size, mode, out status_flags, xmlResultsPtr, nMaxXmlBufferSize, outputDocNamePtr, nMaxDocSize, functionNamePtr);

            // Both strings are copied before the three blocks are freed below; an unterminated
            // result would be read past the engine's text, so termination inside the buffer is
            // required.
            xmlResult = Marshal.PtrToStringAnsi(xmlResultsPtr);
            outputDocName = Marshal.PtrToStringAnsi(outputDocNamePtr);

            Marshal.FreeCoTaskMem(xmlResultsPtr);
            Marshal.FreeCoTaskMem(outputDocNamePtr);
            Marshal.FreeCoTaskMem(functionNamePtr);

            p_doc = outputDocName;
            return xmlResult;
        }

        private static int OfflineApexMicrMatchOpen(string server, string user, string pass, ref int nStatusFlags)
        {
            nStatusFlags = 0;
            return 0;
        }

        private static int OfflineApexMicrMatchClose()
        {
            return 0;
        }

        /// <summary>
        /// Maps a detector index to its detector type bit
        /// </summary>
        private static int DetectorIdx2Type(int detector_idx)
        {
            // Only indexes 0 to 21 map to a bit, giving the 22 masks of the fields table: 0 gives
            // 0x1 and 10 gives 0x400; any other index prints a console message and yields 0.
            if (detector_idx >= 0 && detector_idx <= 21)
            {
                return 1 << detector_idx;
            }

            Console.WriteLine("Bad Detector Index in 'DetectorIdx2Type':" + detector_idx);
            return 0;
        }

        private static int GetRc(XmlDocument doc)
        {
            int rc = 0;
            // Reads rc from the first Image element, so the XML must contain one; if none exists
            // the indexer returns null and the Attributes access throws NullReferenceException. A
            // missing rc attribute yields 251.
            if (doc.GetElementsByTagName("Image")[0].Attributes["rc"] != null)
            {
                rc = Int32.Parse(doc.GetElementsByTagName("Image")[0].Attributes["rc"].Value);
            }
            else
            {
                rc = 251;
            }
            return rc;
        }

        private static void GetCords(Rect result, string cord)
        {
            // Parses comma-separated "key=value" pairs such as "lft=5, Top=10, Rht=200, Bot=40"
            // into left 5, top 10, right 200, bottom 40; keys are matched case-sensitively as
            // spelled, and unknown keys are skipped.
            string[] pairs = cord.Split(',');
            for (int i = 0; i < pairs.Length; i++)
            {
                pairs[i] = pairs[i].Trim();
                string[] keyValue = pairs[i].Split('=');
                switch (keyValue[0])
                {
                    case "Bot":
                        result.bottom = Int32.Parse(keyValue[1]);
                        break;
                    case "lft":
                        result.left = Int32.Parse(keyValue[1]);
                        break;
                    case "Rht":
                        result.right = Int32.Parse(keyValue[1]);
                        break;
                    case "Top":
                        result.top = Int32.Parse(keyValue[1]);
                        break;
                }
            }
        }

        private static void GetAllCords(EngineResult result, string cord, FieldType p_type)
        {
            // Same pair format as GetCords, but values go to the field entry of the given type:
            // lft to X1, Top to Y1, Rht to X2 and Bot to Y2; that FieldType must already be
            // present in result.Fields.
            string[] pairs = cord.Split(',');
            for (int i = 0; i < pairs.Length; i++)
            {
                pairs[i] = pairs[i].Trim();
                string[] keyValue = pairs[i].Split('=');
                switch (keyValue[0])
                {
                    case "Bot":
                        result.Fields[p_type].Y2 = Int32.Parse(keyValue[1]);
                        break;
                    case "lft":
                        result.Fields[p_type].X1 = Int32.Parse(keyValue[1]);
                        break;
                    case "Rht":
                        result.Fields[p_type].X2 = Int32.Parse(keyValue[1]);
                        break;
                    case "Top":
                        result.Fields[p_type].Y1 = Int32.Parse(keyValue[1]);
                        break;
                }
            }
        }

        private static void GetKids(int[] arr, string kids)
        {
            // Values are stored by position and keys are ignored; the last comma-separated piece
            // is never read, so "k1=3,k2=7," fills arr[0]=3 and arr[1]=7, while "k1=3,k2=7" fills
            // only arr[0]. arr must have room for every stored value.
            string[] pairs = kids.Split(',');
            for (int i = 0; i < pairs.Length - 1; i++)
            {
                pairs[i] = pairs[i].Trim();
                string[] keyValue = pairs[i].Split('=');
                arr[i] = Int32.Parse(keyValue[1]);
            }
        }

        private static void GetMetrics(short[] vals, string metr)
        {
            // The first value is skipped and the rest are shifted down one slot: "3,10,20,30"
            // gives vals 10, 20, 30.
            string[] values = metr.Split(',');
            for (int i = 1; i < values.Length; i++)
            {
                vals[i - 1] = short.Parse(values[i]);
            }
        }

        private static int ReadMetricThresholdString(s_aiqa_filter filter_cnfg, string buffer, int start_index)
        {
            int threshold_idx = 0;
            string[] values = buffer.Split(',');
            // Copies values from start_index onward into the thresholds array, stopping at
            // whichever ends first; with start_index 11 the twelfth value lands in slot 0. It
            // always returns 0.
            for (int i = start_index; i < values.Length && threshold_idx < filter_cnfg.metric_thresholds.Length; i++)
            {
                filter_cnfg.metric_thresholds[threshold_idx++] = short.Parse(values[i]);
            }
            return 0;
        }

        private static void ParseDcnfg(string Dcnfg, s_aiqa_detector_cnfg aiqa_dcfg)
        {
            // An empty string leaves the detector configuration untouched.
            if (Dcnfg != "")
            {
                // Angle brackets become spaces rather than being removed; the parsing styles used
                // here accept leading and trailing white space, so " 5" and "7 " still parse.
                Dcnfg = Dcnfg.Replace('<', ' ').Replace('>', ' ');
                string[] values = Dcnfg.Split(',');

                // The values are read by position: 0 is the detector index in hex, 1 flags, 2
                // threshold count, 3 first threshold, 4 doctype filter mask, 5 filter mask, 6
                // filter flags, 7 quality threshold, 8 minimum amount, 9 and 10 parameters, and 11
                // onward the metric thresholds. Index "a" is 10 and maps to 0x400.
                int detector_idx = Int32.Parse(values[0], NumberStyles.HexNumber);
                aiqa_dcfg.detector_type = DetectorIdx2Type(detector_idx);
                // The processing mode is always set to IQA_MODE_SUSPECT here, whatever the
                // configuration string holds.
                aiqa_dcfg.proc_mode = e_IQAMode.IQA_MODE_SUSPECT;
                aiqa_dcfg.flags = UInt32.Parse(values[1]);
                aiqa_dcfg.filter.metric_threshold_num = Int32.Parse(values[2]);
                aiqa_dcfg.filter.metric_threshold1 = Int32.Parse(values[3]);
                aiqa_dcfg.filter.doctype_filter_mask = Int32.Parse(values[4]);
                aiqa_dcfg.filter.filter_mask = Int32.Parse(values[5]);
                aiqa_dcfg.filter.flags = UInt32.Parse(values[6]);
                aiqa_dcfg.filter.iqa_threshold = Int32.Parse(values[7]);
                aiqa_dcfg.filter.min_amount_threshold = Int32.Parse(values[8]);
                aiqa_dcfg.parameters[0] = short.Parse(values[9]);
                aiqa_dcfg.parameters[1] = short.Parse(values[10]);

                // Extra thresholds are read only when the count in position 2 is non-zero; they
                // start at position 11.
                if (aiqa_dcfg.filter.metric_threshold_num != 0)
                {
                    ReadMetricThresholdString(aiqa_dcfg.filter, Dcnfg, 11);
                }
            }
        }

        /// <summary>
        /// Copies image-quality results from the XML into aiqares_doc and its embedded
        /// configuration. Nothing is written unless the Image element has IQA_total_score. Any
        /// exception, such as a missing attribute or a bad number, is caught and sets bit 128 of
        /// aiqares_doc.flags, leaving values already written in place.
        /// </summary>
        private static void ParseIQUAResults(s_aiqares_doc aiqares_doc, XmlDocument doc)
        {
            try
            {
                XmlAttributeCollection image = doc.GetElementsByTagName("Image")[0].Attributes;
                if (image["IQA_total_score"] == null)
                {
                    return;
                }

                XmlAttributeCollection configuration = doc.GetElementsByTagName("Configuration")[0].Attributes;

                aiqares_doc.score = Int32.Parse(image["IQA_total_score"].Value);
                aiqares_doc.doctype = Int32.Parse(image["doctype"].Value);
                aiqares_doc.docname = image["name"].Value;
                aiqares_doc.aiqadoc.flags = Int32.Parse(configuration["IQA_cnfg_flags"].Value);
                aiqares_doc.aiqadoc.iqa_field_mask = (e_IQAField)Int32.Parse(configuration["IQA_field_mask"].Value);
                aiqares_doc.aiqadoc.iqa_mode = (e_IQAMode)Int32.Parse(configuration["IQA_mode"].Value);
                aiqares_doc.aiqadoc.iqa_reco_disabled_mask = (e_IQAField)Int32.Parse(configuration["IQA_reco_disabled_mode"].Value);
                aiqares_doc.flags = UInt32.Parse(configuration["IQA_result_flags"].Value);
                aiqares_doc.num_active_fields = Int32.Parse(configuration["IQA_fields_number"].Value);

                int field_idx = 0;
                int node_idx = 0;
                // field_idx counts filled result slots and node_idx counts Field nodes. A field
                // with no detectors raises the target count and skips its slot, so with a target
                // of 2 and nodes A (0 detectors), B (3) and C (1), slot 0 stays untouched, B fills
                // slot 1 and C fills slot 2 before the loop stops at 3.
                while (field_idx < aiqares_doc.num_active_fields)
                {
                    string wintype = doc.SelectNodes("//Field")[node_idx].Attributes["wintype"].Value;
                    // The field is selected again by its wintype, so when two Field nodes share a
                    // wintype both resolve to the first of them.
                    string fieldPath = "//Field[@wintype='" + wintype + "']";
                    // The quality attributes sit on the Field's first child node, which is
                    // expected to be the quality result element.
                    XmlAttributeCollection iqa = doc.SelectNodes(fieldPath)[0].FirstChild.Attributes;

                    int num_detectors = Int32.Parse(iqa["IQNAD"].Value);
                    if (num_detectors == 0)
                    {
                        aiqares_doc.num_active_fields++;
                        field_idx++;
                    }
                    else
                    {
                        aiqares_doc.fields_buf[field_idx].num_active_detectors = num_detectors;
                        aiqares_doc.fields_buf[field_idx].score = Int32.Parse(iqa["IQA_score"].Value);
                        // field_type is written as hex in the XML, unlike the decimal attributes
                        // around it.
                        aiqares_doc.fields_buf[field_idx].field_type = (e_IQAField)Int32.Parse(iqa["field_type"].Value, NumberStyles.HexNumber);
                        GetCords(aiqares_doc.fields_buf[field_idx].field_win, iqa["IQACoord"].Value);
                        GetKids(aiqares_doc.fields_buf[field_idx].keyers_id, iqa["IQKD"].Value);
                        aiqares_doc.fields_buf[field_idx].flags = UInt32.Parse(iqa["IQFFlags"].Value);

                        aiqares_doc.aiqadoc.fields_buf[field_idx].field_type = aiqares_doc.fields_buf[field_idx].field_type;
                        aiqares_doc.aiqadoc.fields_buf[field_idx].num_active_detectors = num_detectors;
                        aiqares_doc.aiqadoc.fields_buf[field_idx].perf_mode = (e_IQAPerformanceMode)Int32.Parse(iqa["perf_mode"].Value);

                        XmlNodeList detectors = doc.SelectNodes(fieldPath + "/IQA_Results/Detectors/Detector");
                        // The detector count from IQNAD bounds this loop, so the XML must list at
                        // least that many Detector nodes under the field and detectors_buf must
                        // have that many slots.
                        for (int det_idx = 0; det_idx < num_detectors; det_idx++)
                        {
                            XmlAttributeCollection detector = detectors[det_idx].Attributes;

                            aiqares_doc.fields_buf[field_idx].detectors_buf[det_idx].flags = UInt32.Parse(detector["DetF"].Value);
                            int metric_result_num = Int32.Parse(detector["MRN"].Value);
                            aiqares_doc.fields_buf[field_idx].detectors_buf[det_idx].metric_result_num = metric_result_num;
                            // Metric values are parsed only when the detector reports at least
                            // one, since GetMetrics would otherwise read an empty list.
                            if (metric_result_num > 0)
                            {
                                GetMetrics(aiqares_doc.fields_buf[field_idx].detectors_buf[det_idx].metric_values, detector["IQMD"].Value);
                            }
                            aiqares_doc.fields_buf[field_idx].detectors_buf[det_idx].metric_result = Int32.Parse(detector["MIR"].Value);
                            aiqares_doc.fields_buf[field_idx].detectors_buf[det_idx].score = Int32.Parse(detector["Score"].Value);
                            aiqares_doc.fields_buf[field_idx].detectors_buf[det_idx].status = UInt32.Parse(detector["Status"].Value);
                            aiqares_doc.fields_buf[field_idx].detectors_buf[det_idx].detector_type = Int32.Parse(detector["Type"].Value);

                            string dcnfg = detector["Dcnfg"].Value;
                            ParseDcnfg(dcnfg, aiqares_doc.aiqadoc.fields_buf[field_idx].detectors_buf[det_idx]);
                        }
                        field_idx++;
                    }
                    node_idx++;
                }
            }
            catch (System.Exception)
            {
                aiqares_doc.flags |= 128;
            }
        }

        private static void ParsePNVResults(s_ppay_result ppay_result, XmlDocument doc)
        {
            // Nothing is filled unless a PNV_DATA element exists; when it does, an Image element
            // must exist too, and every attribute read below must be present or parsing throws.
            if (doc.GetElementsByTagName("PNV_DATA")[0] != null)
            {
                XmlAttributeCollection image = doc.GetElementsByTagName("Image")[0].Attributes;
                XmlAttributeCollection pnv = doc.GetElementsByTagName("PNV_DATA")[0].Attributes;

                ppay_result.docname = image["name"].Value;
                ppay_result.doctype = UInt16.Parse(image["doctype"].Value);
                ppay_result.imgformat = UInt16.Parse(image["format"].Value);
                ppay_result.dpi = UInt16.Parse(image["dpi"].Value);
                ppay_result.payee = pnv["Payee_res"].Value;
                ppay_result.accept = Int32.Parse(pnv["accept"].Value);
                ppay_result.m_ref = pnv["Reference"].Value;
                ppay_result.match_threshold = Int32.Parse(pnv["match_threshold"].Value);
                ppay_result.fraud_threshold = Int32.Parse(pnv["fraud_threshold"].Value);
                ppay_result.match_confidence = Int32.Parse(pnv["match_confidence"].Value);
                ppay_result.fraud_confidence = Int32.Parse(pnv["fraud_confidence"].Value);
                ppay_result.lockscore = UInt16.Parse(pnv["lockscore"].Value);
                ppay_result.engnmask = UInt64.Parse(pnv["engnmask"].Value);
                ppay_result.flags = UInt64.Parse(pnv["flags"].Value);
                // float.Parse follows the current thread culture, so the decimal separator it
                // accepts depends on that culture.
                ppay_result.payee_score = float.Parse(pnv["payee_score"].Value);
                ppay_result.grade = UInt32.Parse(pnv["grade"].Value);
                GetCords(ppay_result.win, pnv["sCoordinates"].Value);
            }
        }

        private static void Filladvres(s_advres res, string cmap, string cbuf)
        {
            // The character map is skipped when it reads "Long" or is empty; otherwise each
            // comma-separated value goes into res.cmap in order, which must hold that many
            // entries.
            if (cmap != "Long" && cmap != "")
            {
                string[] cmapValues = cmap.Split(',');
                for (int i = 0; i < cmapValues.Length; i++)
                {
                    res.cmap[i] = short.Parse(cmapValues[i]);
                }
            }

            if (cbuf != "Long")
            {
                // Character details come as "<c,score,left,top,right,bottom,flags>" entries;
                // splitting on '<' leaves the text before the first entry in element 0, which is
                // skipped, and an empty string yields no entries.
                string[] entries = cbuf.Split('<');
                for (int i = 1; i < entries.Length; i++)
                {
                    // drop the closing '>'
                    string entry = entries[i].Substring(0, entries[i].Length - 1);
                    string[] values;
                    if (entry.StartsWith(","))
                    {
                        // the recognized character itself is a comma
                        values = new string[7];
                        values[0] = ",";
                        // For an entry ",,0.9,1,2,3,4,0" the first value is the comma itself, and
                        // the six values after ",," are copied into slots 1 to 6.
                        entry.Substring(2).Split(',').CopyTo(values, 1);
                    }
                    else
                    {
                        values = entry.Split(',');
                    }

                    // char.Parse needs exactly one character, so a multi-character value makes it
                    // throw; entry i fills cbuf slot i-1.
                    res.cbuf[i - 1].value = char.Parse(values[0]);
                    res.cbuf[i - 1].score = float.Parse(values[1]);
                    res.cbuf[i - 1].win.left = Int32.Parse(values[2]);
                    res.cbuf[i - 1].win.top = Int32.Parse(values[3]);
                    res.cbuf[i - 1].win.right = Int32.Parse(values[4]);
                    res.cbuf[i - 1].win.bottom = Int32.Parse(values[5]);
                    res.cbuf[i - 1].flags = UInt16.Parse(values[6]);
                }
            }
        }

        private static void ParseRecoPart(s_advres[] buf, string[] name_buf, XmlDocument doc, int i, string name)
        {
            // Reads field i's first Reco_Results child; a missing field or result returns without
            // changes, and each attribute is copied only when present, so absent ones keep their
            // defaults.
            XmlNode field = doc.SelectNodes("//Field")[i];
            if (field == null)
            {
                return;
            }

            XmlNode reco = field.SelectNodes("Reco_Results")[0];
            if (reco == null)
            {
                return;
            }

            XmlAttributeCollection attributes = reco.Attributes;
            if (attributes["fname"] != null)
                name_buf[i] = attributes["fname"].Value;
            if (attributes["Car_score"] != null)
                buf[i].score = float.Parse(attributes["Car_score"].Value);
            if (attributes["bpp"] != null)
                buf[i].bpp = UInt16.Parse(attributes["bpp"].Value);
            if (attributes["imgquality"] != null)
                buf[i].imgquality = UInt16.Parse(attributes["imgquality"].Value);
            // engnmask is hex digits without a 0x prefix; AllowHexSpecifier alone does not accept
            // surrounding white space.
            if (attributes["engnmask"] != null)
                buf[i].engnmask = UInt32.Parse(attributes["engnmask"].Value, NumberStyles.AllowHexSpecifier);
            if (attributes["flags"] != null)
                buf[i].flags = UInt32.Parse(attributes["flags"].Value);
            if (attributes["grade"] != null)
                buf[i].grade = UInt32.Parse(attributes["grade"].Value);
            if (attributes["imgalign"] != null)
                buf[i].imgalign = UInt16.Parse(attributes["imgalign"].Value);
            if (attributes["imgorient"] != null)
                buf[i].imgorient = UInt16.Parse(attributes["imgorient"].Value);
            if (attributes["lockscore"] != null)
                buf[i].lockscore = UInt16.Parse(attributes["lockscore"].Value);
            if (attributes["ptime"] != null)
                buf[i].ptime = Int32.Parse(attributes["ptime"].Value);
            if (attributes["ref"] != null)
                buf[i].m_ref = attributes["ref"].Value;
            if (attributes["rexp"] != null)
                buf[i].rexp = attributes["rexp"].Value;
            if (attributes["sCoordinates"] != null)
                GetCords(buf[i].win, attributes["sCoordinates"].Value);
            if (attributes["winorient"] != null)
                buf[i].winorient = UInt16.Parse(attributes["winorient"].Value);
            if (attributes["reserved"] != null)
                buf[i].reserved = attributes["reserved"].Value;

            string cmap = "";
            string cbuf = "";
            if (attributes["Cmap"] != null)
                cmap = attributes["Cmap"].Value;
            if (attributes["Cdt"] != null)
                cbuf = attributes["Cdt"].Value;
            Filladvres(buf[i], cmap, cbuf);
        }

        private static void ParseSingleRecoPart(s_advres[] buf, string[] name_buf, XmlDocument doc, int i, string name)
        {
            // Reads from the document element named Image rather than from a Field, and takes the
            // score from "score" instead of "Car_score"; otherwise the attribute handling matches
            // ParseRecoPart.
            XmlNode image = doc.SelectNodes("Image")[0];
            if (image == null)
            {
                return;
            }

            XmlAttributeCollection attributes = image.Attributes;
            if (attributes["fname"] != null)
                name_buf[i] = attributes["fname"].Value;
            if (attributes["score"] != null)
                buf[i].score = float.Parse(attributes["score"].Value);
            if (attributes["bpp"] != null)
                buf[i].bpp = UInt16.Parse(attributes["bpp"].Value);
            if (attributes["imgquality"] != null)
                buf[i].imgquality = UInt16.Parse(attributes["imgquality"].Value);
            if (attributes["engnmask"] != null)
                buf[i].engnmask = UInt32.Parse(attributes["engnmask"].Value, NumberStyles.AllowHexSpecifier);
            if (attributes["flags"] != null)
                buf[i].flags = UInt32.Parse(attributes["flags"].Value);
            if (attributes["grade"] != null)
                buf[i].grade = UInt32.Parse(attributes["grade"].Value);
            if (attributes["imgalign"] != null)
                buf[i].imgalign = UInt16.Parse(attributes["imgalign"].Value);
            if (attributes["imgorient"] != null)
                buf[i].imgorient = UInt16.Parse(attributes["imgorient"].Value);
            if (attributes["lockscore"] != null)
                buf[i].lockscore = UInt16.Parse(attributes["lockscore"].Value);
            if (attributes["ptime"] != null)
                buf[i].ptime = Int32.Parse(attributes["ptime"].Value);
            if (attributes["ref"] != null)
                buf[i].m_ref = attributes["ref"].Value;
            if (attributes["rexp"] != null)
                buf[i].rexp = attributes["rexp"].Value;
            if (attributes["sCoordinates"] != null)
                GetCords(buf[i].win, attributes["sCoordinates"].Value);
            if (attributes["winorient"] != null)
                buf[i].winorient = UInt16.Parse(attributes["winorient"].Value);
            if (attributes["reserved"] != null)
                buf[i].reserved = attributes["reserved"].Value;

            string cmap = "";
            string cbuf = "";
            if (attributes["Cmap"] != null)
                cmap = attributes["Cmap"].Value;
            if (attributes["Cdt"] != null)
                cbuf = attributes["Cdt"].Value;
            Filladvres(buf[i], cmap, cbuf);
        }

        /// <summary>
        /// Builds one result per recognition field from reco_fields_number, or none when it is
        /// missing. Each entry takes name, dpi, format and doctype from the first Image element and
        /// its numeric window type from the i-th Field's wt attribute before ParseRecoPart adds the
        /// recognition details. The document needs at least that many Field nodes.
        /// </summary>
        private static void PopulateAdv(out int num_fields, XmlDocument doc, out s_advres[] buf, out string[] name_buf)
        {
            num_fields = 0;
            if (doc.GetElementsByTagName("Configuration")[0].Attributes["reco_fields_number"] != null)
            {
                num_fields = Int32.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["reco_fields_number"].Value);
            }

            buf = new s_advres[num_fields];
            name_buf = new string[num_fields];
            for (int i = 0; i < num_fields; i++)
            {
                XmlAttributeCollection image = doc.GetElementsByTagName("Image")[0].Attributes;
                XmlAttributeCollection field = doc.SelectNodes("//Field")[i].Attributes;

                buf[i] = new s_advres();
                buf[i].docname = image["name"].Value;
                buf[i].dpi = UInt16.Parse(image["dpi"].Value);
                buf[i].imgformat = UInt16.Parse(image["format"].Value);
                buf[i].doctype = UInt16.Parse(image["doctype"].Value);
                string wintype = field["wintype"].Value;
                buf[i].wintype = UInt16.Parse(field["wt"].Value);
                ParseRecoPart(buf, name_buf, doc, i, wintype);
            }
        }

        private static int PopulateSingleAdv(out int num_fields, XmlDocument doc, out s_advres[] buf, out string[] name_buf)
        {
            // 999 is the failure code returned when any step throws; both arrays are allocated
            // before the try, so the caller receives them even on failure.
            int rc = 999;
            num_fields = 1;
            buf = new s_advres[num_fields];
            name_buf = new string[num_fields];
            try
            {
                for (int i = 0; i < num_fields; i++)
                {
                    XmlAttributeCollection image = doc.GetElementsByTagName("Image")[0].Attributes;

                    buf[i] = new s_advres();
                    buf[i].docname = image["docname"].Value;
                    buf[i].doctype = UInt16.Parse(image["doctype"].Value);
                    string wintypeName = image["wintype"].Value;

                    ushort wintype = 0;
                    // Names without a case, and the case "CAR" itself, leave wintype 0; both
                    // REAR_ENDORSEMENT and REAR_ENDORSE map to 21, and no name maps to 10 or 20.
                    switch (wintypeName)
                    {
                        case "CAR": wintype = 0; break;
                        case "LEGSUM": wintype = 1; break;
                        case "DATE": wintype = 2; break;
                        case "DIGITS_ONLY": wintype = 3; break;
                        case "MICR": wintype = 4; break;
                        case "AMOUNT_DECIMAL": wintype = 5; break;
                        case "ALNUM": wintype = 6; break;
                        case "MICR_REF": wintype = 7; break;
                        case "TARGET_TEXT": wintype = 8; break;
                        case "PAYER_DETAILS": wintype = 9; break;
                        case "PAYEE": wintype = 11; break;
                        case "SIGNATURE": wintype = 12; break;
                        case "SERIAL": wintype = 13; break;
                        case "ACCOUNT": wintype = 14; break;
                        case "AMOUNT_VERIFICATION": wintype = 15; break;
                        case "IQ_TEST": wintype = 16; break;
                        case "IQA": wintype = 17; break;
                        case "FULL": wintype = 18; break;
                        case "PAYEE_VERIFICATION": wintype = 19; break;
                        case "REAR_ENDORSEMENT": wintype = 21; break;
                        case "REAR_ENDORSE": wintype = 21; break;
                    }
                    buf[i].wintype = wintype;
                    ParseSingleRecoPart(buf, name_buf, doc, i, wintypeName);
                }
            }
            catch (System.Exception)
            {
                return rc;
            }

            rc = 0;
            return rc;
        }

        private static void GetXmlPayeeField(EngineResult result, string engineResult)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(engineResult);

            // The first PNV_DATA element must exist; match_confidence becomes the payee score, and
            // the coordinates go into the PAYEE entry through GetAllCords.
            XmlAttributeCollection pnv = doc.GetElementsByTagName("PNV_DATA")[0].Attributes;
            result.Fields[FieldType.PAYEE].Value = pnv["Payee_res"].Value;
            result.Fields[FieldType.PAYEE].Score = Int32.Parse(pnv["match_confidence"].Value);
            result.Fields[FieldType.PAYEE].Grade = UInt32.Parse(pnv["grade"].Value);
            result.Fields[FieldType.PAYEE].flag = UInt32.Parse(pnv["flags"].Value);

            string coordinates = pnv["sCoordinates"].Value;
            GetAllCords(result, coordinates, FieldType.PAYEE);
        }

        private static void GetXmlRegularFields(EngineResult p_fullres, string engineResult)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(engineResult);

            // Each Field is routed by its wintype; LEGSUM fills the LAR entry, FULL carries the
            // quality detectors, and any other wintype is ignored.
            foreach (XmlElement field in doc.GetElementsByTagName("Field"))
            {
                switch (field.Attributes["wintype"].Value)
                {
                    case "DATE":
                        ReadData(field, FieldType.DATE, p_fullres);
                        break;
                    case "MICR":
                        ReadData(field, FieldType.MICR, p_fullres);
                        break;
                    case "PAYER":
                        ReadPayerData(field, FieldType.PAYER, p_fullres);
                        break;
                    case "CAR":
                        ReadData(field, FieldType.CAR, p_fullres);
                        break;
                    case "LEGSUM":
                        ReadData(field, FieldType.LAR, p_fullres);
                        break;
                    case "FULL":
                        ReadIQAData(field, p_fullres);
                        break;
                }
            }
        }

        private static void GetXmlSerialField(EngineResult result, string engineResult)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(engineResult);

            // The serial number comes from the root Image attributes rexp, score and grade, not
            // from a Field element.
            XmlAttributeCollection image = doc.GetElementsByTagName("Image")[0].Attributes;
            result.Fields[FieldType.SERIAL].Value = image["rexp"].Value;
            result.Fields[FieldType.SERIAL].Score = Int32.Parse(image["score"].Value);
            result.Fields[FieldType.SERIAL].Grade = UInt32.Parse(image["grade"].Value);

            string coordinates = image["sCoordinates"].Value;
            GetAllCords(result, coordinates, FieldType.SERIAL);
        }

        private static void ReadData(XmlElement el, FieldType fieldType, EngineResult p_fullres)
        {
            // Reads the element's first Reco_Results child; rexp becomes the value and Car_score
            // the score.
            XmlAttributeCollection reco = el.SelectNodes("Reco_Results")[0].Attributes;
            p_fullres.Fields[fieldType].Value = reco["rexp"].Value;
            p_fullres.Fields[fieldType].Score = Int32.Parse(reco["Car_score"].Value);
            p_fullres.Fields[fieldType].Grade = UInt32.Parse(reco["grade"].Value);

            string coordinates = reco["sCoordinates"].Value;
            GetAllCords(p_fullres, coordinates, fieldType);
        }

        private static void ReadPayerData(XmlElement el, FieldType fieldType, EngineResult p_fullres)
        {
            string payerFields = "";
            // The leading "//" makes the query start at the document root, so the first
            // Payer_Fields element anywhere in the document is used, not necessarily one under el;
            // its attributes are flattened as "name;value;" pairs, e.g. Nm1="X" and St="Y" give
            // "Nm1;X;St;Y;".
            foreach (XmlAttribute attribute in el.SelectNodes("//Payer_Fields")[0].Attributes)
            {
                payerFields = payerFields + attribute.Name + ";" + attribute.Value + ";";
            }

            p_fullres.Fields[fieldType].Value = payerFields;
            p_fullres.Fields[fieldType].Score = Int32.Parse(el.SelectNodes("Reco_Results")[0].Attributes["overall_score"].Value);

            string coordinates = el.SelectNodes("Reco_Results")[0].Attributes["sCoordinates"].Value;
            GetAllCords(p_fullres, coordinates, fieldType);
        }

        private static void ReadIQAData(XmlElement el, EngineResult p_fullres)
        {
            // Maps each detector's Type bit to a DetectorType and stores its Score; types without
            // a case, including 1, 1024 and anything above 131072, are skipped, and a later
            // detector of the same type overwrites an earlier score.
            foreach (XmlNode detector in el.SelectNodes("IQA_Results/Detectors/Detector"))
            {
                DetectorType detectorType;
                switch (Int32.Parse(detector.Attributes["Type"].Value))
                {
                    case 2: detectorType = DetectorType.TOO_DARK; break;
                    case 4: detectorType = DetectorType.TOO_BRIGHT; break;
                    case 8: detectorType = DetectorType.PIGGY_BACK; break;
                    case 16: detectorType = DetectorType.MIN_SIZE; break;
                    case 32: detectorType = DetectorType.MAX_SIZE; break;
                    case 64: detectorType = DetectorType.SKEW; break;
                    case 128: detectorType = DetectorType.LONG_STREAKS; break;
                    case 256: detectorType = DetectorType.UPSIDE_DOWN; break;
                    case 512: detectorType = DetectorType.DOGS_EAR; break;
                    case 2048: detectorType = DetectorType.TORN_EDGES; break;
                    case 4096: detectorType = DetectorType.FRAMING_ERROR; break;
                    case 8192: detectorType = DetectorType.EXCESSIVE_SPOT; break;
                    case 16384: detectorType = DetectorType.FRONT_REAR; break;
                    case 32768: detectorType = DetectorType.CARBON_STRIP; break;
                    case 65536: detectorType = DetectorType.MIN_COMPRESSED_SIZE; break;
                    case 131072: detectorType = DetectorType.MAX_COMPRESSED_SIZE; break;
                    default: continue;
                }
                p_fullres.Detectors[detectorType] = Int32.Parse(detector.Attributes["Score"].Value);
            }
        }

        #endregion


        #region FullRes
        
        /// <summary>
        /// Sends the Apex configuration; exceptions become EltalinCarException with rc still 0 in
        /// the message, and a non-zero code from a normal return is passed back unchanged.
        /// </summary>
        public int orbocar_set_apex_configuration(IntPtr p_cfd, s_ApexCfg ApexCfg)
        {
            int rc = 0;

            try
            {
                rc = Orbocapi.orbocar_set_apex_configuration(p_cfd, ApexCfg);
            }
            catch (System.Exception e)
            {
                throw new EltalinCarException(string.Format("Orbocar::orbocar_set_apex_configuration, return code = {0}" + e, rc));
            }

            return rc;
        }

        /// <summary>
        /// Fills the supplied Apex configuration object from the engine, with the same exception
        /// wrapping as the set call and the native code returned as is.
        /// </summary>
        public int orbocar_get_apex_configuration(IntPtr p_cfd, s_ApexCfg ApexCfg)
        {
            int rc = 0;

            try
            {
                rc = Orbocapi.orbocar_get_apex_configuration(p_cfd, ApexCfg);
            }
            catch (System.Exception e)
            {
                throw new EltalinCarException(string.Format("Orbocar::orbocar_get_apex_configuration, return code = {0}" + e, rc));
            }

            return rc;
        }

        #endregion
    }
}
