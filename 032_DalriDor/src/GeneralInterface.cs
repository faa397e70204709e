/*
 * Wraps one Orbocar engine connection: StartEngine opens it and records success in m_engineOpen,
 * and CloseEngine closes it only when that flag is set. multysend reads each file into memory and
 * submits it through one of three send paths chosen by SendMode. It collects replies through the
 * matching receive function in RecvAll. Submission and receiving alternate by the engine's
 * watermark reading, and a job counter makes a final loop receive once for each job still
 * outstanding.
 */
using System;
using System.Text;
using DalriDor.Types;
using DalriDor.Results;
using System.Security.Cryptography;
using System.IO;

namespace DalriDor
{
    public class GeneralInterface
    {
        /// <summary>
        /// Single connection shared by every method; its GetFd() descriptor is passed to most
        /// engine calls.
        /// </summary>
        private Orbocar m_OnlineEltalinInst = new Orbocar();
        public bool m_engineOpen = false;
        /// <summary>
        /// Returns the open code unchanged; only zero sets m_engineOpen, so after a failed open
        /// CloseEngine does nothing.
        /// </summary>
        public int StartEngine(){
		int ret = 0;
		if ((ret = m_OnlineEltalinInst.orbocar_open("localhost","6000","orbodca","YOUR_LICENSE_KEY","7.0")) == 0)
                m_engineOpen = true;
		    
		return ret;
        }
         
        
        /// <summary>
        /// Returns 0 without calling the engine when nothing is open; the flag clears only on a
        /// zero close code, so a failed close can be tried again.
        /// </summary>
        public int CloseEngine()
        {
		int ret = 0;
		if (m_engineOpen)
		{
		if ((ret = m_OnlineEltalinInst.orbocar_close(m_OnlineEltalinInst.GetFd())) == 0)
                m_engineOpen = false;
            	}
            return ret;
        }
        
        /// <summary>
        /// Public switch checked by the submit and receive loops; clearing it stops new submissions
        /// and falls through to the final drain.
        /// </summary>
        public bool bActiveSession = true;
 
 		/// <summary>
 		/// Results land in result[j] for p_files[j], so result must be at least as long as p_files,
 		/// and refs too in the payee mode. An exception ends the batch and returns -1; otherwise the
 		/// return value is the last engine call's code.
 		/// </summary>
 		public int multysend(EngineResult[] result, SendMode mode,
            string directory,
            System.IO.FileInfo[] p_files, string[] refs, bool p_MultiDone)
        {
            int int_ret = -1;
            // Jobs sent but not yet received: plus one per send, minus one per receive in the
            // cycle, with the remainder received after it.
            int JobCounter = 0;
            DirectoryInfo dir = new DirectoryInfo(directory);
            Int32 max_res = 0;
            int j = 0;
            int capacity = 1;
            int processted = 0;
            int watermark = -1;
            try
            {

                // GENERAL sets multi run mode unless p_MultiDone is true; every other mode resets
                // the run mode.
                if (mode == SendMode.GENERAL)
                {
		
                    if (p_MultiDone == false)
                        int_ret = m_OnlineEltalinInst.SetRunMode(RunMode.ORBOCAR_RUNMODE_MULTI);
                }
                else
                    int_ret = m_OnlineEltalinInst.SetRunMode(RunMode.ORBOCAR_RESET_RUNMODE);

                int_ret = m_OnlineEltalinInst.orbocar_get_dpm(m_OnlineEltalinInst.GetFd(), out max_res, ref capacity, ref processted);


                // Example: a reading of 10 sends documents until it reaches 24, then receives
                // until it drops to 16, then sends again.
                while (bActiveSession)
                {

                    while (bActiveSession && (m_OnlineEltalinInst.orbocar_get_watermark(m_OnlineEltalinInst.GetFd(), out watermark) == 0 && watermark < 24))
                    {
                        // Once every file is sent, the check below leaves the cycle and the drain
                        // receives what is outstanding.
                        if (j >= p_files.Length)
                            break;
                        string docname;
                        byte[] imgbuf = GetFileData(p_files[j].FullName);
                        docname = p_files[j].Name;
                        // A caller-supplied entry is reused with only DocName overwritten; its
                        // other contents stay.
                        if (result[j] == null)
                            result[j] = new EngineResult();
                        result[j].DocName = docname;
                        imgbuf = GetFileData(p_files[j].FullName);

                        JobCounter++;

                        // Modes other than GENERAL and SERIAL take refs[j] as the issued name;
                        // that send's code is discarded, so int_ret keeps the previous call's
                        // code.
                        switch (mode)
                        {
                            case SendMode.GENERAL:
                                int_ret = m_OnlineEltalinInst.orbocar_adv_send_with_micr(m_OnlineEltalinInst.GetFd(), docname, imgbuf, imgbuf.Length, "", "Default", "", 0, "", "", AppType.ORBOCAR_APPTYPE_POD, null, 0, "0", "0");
                                break;
                            case SendMode.SERIAL:
                                int_ret = m_OnlineEltalinInst.IcrSend(docname, imgbuf, imgbuf.Length, 0);
                                break;
                            default:
                                PPaySend(docname, imgbuf, imgbuf.Length, refs[j], "Default");
                                break;
                        }

                        j++;
                    }
                    if (j >= p_files.Length)
                        break;
                    // Ends when the reading falls to 16 or below, the read fails, or the session
                    // is cleared.
                    while (bActiveSession && j < p_files.Length && (m_OnlineEltalinInst.orbocar_get_watermark(m_OnlineEltalinInst.GetFd(), out watermark) == 0 && watermark > 16))
                    {
                        JobCounter--;
                        processted++;
                        RecvAll(result, mode);
                    }
                    // A failed watermark read ends submission; jobs already sent are drained below.
                    if (m_OnlineEltalinInst.orbocar_get_watermark(m_OnlineEltalinInst.GetFd(), out watermark) != 0)
                        break;
                }


                // Runs regardless of bActiveSession, so a cleared session or failed watermark read
                // still receives everything submitted.
                for (; JobCounter > 0; JobCounter--)
                {
                    processted++;
                    RecvAll(result, mode);
                }
            }
            catch (Exception)
            {
                int_ret = -1;
            }

            return int_ret;
        }
		/// <summary>
		/// Read may return fewer bytes than asked, so it loops; a zero read ends early and leaves
		/// the rest of the buffer zero.
		/// </summary>
		static byte[] GetFileData(string currentFile)
	        {
            		Stream stream = new FileStream(currentFile, FileMode.Open, FileAccess.Read);
   	        	byte[] bytes = new Byte[stream.Length];

             		int remainingBytes = (int)stream.Length;
            		int alreadyRead = 0;
            		while (remainingBytes > 0)
            		{
                                int currentRead = stream.Read(bytes, alreadyRead, remainingBytes);
                		if (currentRead == 0)
                    	              break;
                                alreadyRead += currentRead;
                                remainingBytes -= currentRead;
            		}

            		stream.Close();
            		return bytes;
                }
		/// <summary>
		/// The image bytes become a string through the system default encoding, while imglen keeps
		/// the byte count passed in.
		/// </summary>
		static s_ppay_params GetPPayParams(string imgName, byte[] imgBuf, int imgLen, string issuedName, string scanner)
		{
            		s_ppay_params lPPayParams = new s_ppay_params();
            		lPPayParams.batch_id = "fff";
            		lPPayParams.docname = imgName;
            		lPPayParams.doctype = 0;
            		lPPayParams.flags = 0;
            		lPPayParams.img = System.Text.Encoding.Default.GetString(imgBuf);
	            	lPPayParams.imglen = (uint)imgLen;
        	    	lPPayParams.issued_name = issuedName;
            		lPPayParams.scan_name = scanner;
            		lPPayParams.thresh = 100;
            		return lPPayParams;
        	}
		private int PPaySend(string imgName, byte[] imgBuf, int imgLen, string issuedName, string scanner)
        	{

            		s_ppay_params lPPayParams = GetPPayParams(imgName, imgBuf, imgLen, issuedName, scanner);
            		int ret = m_OnlineEltalinInst.orbocar_ppay_send(m_OnlineEltalinInst.GetFd(), lPPayParams);
            		return ret;
        	}
      /// <summary>
      /// Matches the send path: GENERAL receives with AiqaAdv, SERIAL with AdvRecv, anything else
      /// with PPayRecv, each given the whole result array.
      /// </summary>
      private void RecvAll(EngineResult[] result, SendMode mode)
        {
            if (mode == SendMode.GENERAL)
                RecvGeneral(result);
            else if (mode == SendMode.SERIAL)
                RecvSerial(result);
            else
                RecvPayee(result);
        }
        private void RecvGeneral(EngineResult[] result) {
            m_OnlineEltalinInst.GetXMLResultByFunction(0, MultiResultFunctions.AiqaAdv, result);
        }
        private void RecvPayee(EngineResult[] result)
        {
            m_OnlineEltalinInst.GetXMLResultByFunction(0, MultiResultFunctions.PPayRecv, result);
        }
        private void RecvSerial(EngineResult[] result)
        {
            m_OnlineEltalinInst.GetXMLResultByFunction(0, MultiResultFunctions.AdvRecv, result);
        }

    }
}
