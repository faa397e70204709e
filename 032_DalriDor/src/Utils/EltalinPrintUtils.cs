/*
 * Formats recognition results, payee-match results and image-quality (IQA) detector results as
 * single-line key=value records, and writes them to the online or offline result stream held by a
 * LogFiles instance. A second class adds up IQA outcome counters and prints them as a statistics
 * report. EltalinPrintUtils picks a stream by FileMode and builds each record through static
 * helpers: coordinates, character map, candidate list, per-character confidence digits and grade
 * names. When IQA is on for the document, it appends that field's IQA configuration in braces.
 * EltalinIQUAStat keeps document-level and per-field-type totals; ProcessIQUAResult updates them
 * for each document and PrintIQUAStat writes them out. Each print method returns without writing
 * when the chosen stream is null.
 */
using System;
using System.IO;
using SyvaLor.Results;
using DalriDor.Types;
using SyvaLor.Types;

namespace DalriDor.Utils
{
    public class EltalinPrintUtils
    {
        /// <summary>
        /// Owns the online and offline result writers; every print method below picks one of these
        /// two streams by mode.
        /// </summary>
        private LogFiles Files = new LogFiles();

        public void CloseLogFile(LogFiles.FileMode mode)
        {
            Files.CloseLogFile(mode);
        }

        /// <summary>
        /// Opens both result files through LogFiles with the "result" tag and passes its returned
        /// string back unchanged.
        /// </summary>
        public string OpenLogFiles(string OnlineResultFileNAme, string OfflineResultFileNAme)
        {
            return Files.OpenLogFiles(OnlineResultFileNAme, OfflineResultFileNAme, "result");
        }

        //! Appends the thread id to the file name (before the extention)
        public static string AppendThreadId(string org_name, int id)
        {
            string new_name;

            // LastIndexOf finds the final dot, so only the last extension is split off:
            // "run.res.txt" with id 3 becomes "run.res_3.txt".
            int n = org_name.LastIndexOf('.');

            // A name with no dot comes back unchanged, so no thread id is added to it.
            if (n < 0)    // no dot at the end - no extention (support root dir)
                return org_name;

            string ext = org_name.Substring(n, (org_name.Length - n));

            new_name = org_name.Substring(0, n) + '_' + id + ext;

            return new_name;
        }

        /// <summary>
        /// Builds two strings from a recognition result. cmp lists one character-map entry per
        /// character of rexp, comma separated. cdt lists one
        /// &lt;value,score,left,top,right,bottom,flags&gt; group per candidate-buffer entry,
        /// stopping at the first entry whose value is zero. Both are "Long" when rexp is "Long".
        /// cmp is also "Long" when rexp is null.
        /// </summary>
        private static void CreateCDTString(s_advres adv, out string cdt, out string cmp)
        {
            cdt = cmp = "";

            string def = adv.rexp;
            short[] cmap = new short[1024];
            cmap = adv.cmap;
            s_icrchar[] cbuf = new s_icrchar[64];
            cbuf = adv.cbuf;

            int j;

            int len = 0;

            if (def != null && def != "Long")
            {
                len = def.Length;
                cmp = "";

                // cmap is read at each index below rexp.Length, so it needs at least that many
                // entries; e.g. rexp "12" with cmap starting 4,7 gives "4,7", with no comma after
                // the last entry.
                for (j = 0; j < len; j++)
                {
                    cmp += cmap[j];

                    if (j + 1 < def.Length)
                        cmp += ",";
                }
            }
            else
                cmp = "Long";

            uint perform_test = ((uint)e_advres_flags.AR_RES_FVAL);

            uint res = adv.flags & perform_test;

            // cdt is built only when the AR_RES_FVAL bit is clear in flags; with that bit set, or
            // with rexp "Long", cdt is "Long".
            if (res != (uint)e_advres_flags.AR_RES_FVAL && def != "Long")
            {
                cdt = "";

                for (j = 0; j < adv.cbuf.Length; j++)
                {
                    // A zero value ends the list, so entries after the first zero are not printed
                    // even when they hold data.
                    if (cbuf[j].value == 0)
                        break;

                    // The score is cast to int here, so a fractional part is dropped from the
                    // printed value.
                    cdt += "<" + cbuf[j].value + "," + (int)cbuf[j].score + ","
                        +
                        cbuf[j].win.left + "," + cbuf[j].win.top + "," + cbuf[j].win.right
                        + "," +
                        cbuf[j].win.bottom + "," + cbuf[j].flags + ">";
                }
            }
            else
                cdt = "Long";
        }

        /// <summary>
        /// Builds a confidence string with one character per character of rexp. cmap holds a
        /// 1-based index into cbuf, so cbuf[cmap[i] - 1] is the candidate of character i. A null or
        /// "Long" rexp gives "Long".
        /// </summary>
        private static void CreateRcf(out string buf, s_advres adv)
        {

            if (adv.rexp == null || adv.rexp == "Long")
            {
                buf = "Long";
                return;
            }

            int i, len = adv.rexp.Length;
            short[] cmap_tmp;
            cmap_tmp = adv.cmap;
            buf = "";

            for (i = 0; i < len; i++)
            {
                // Characters with no candidate (cmap entry 0), dots, and hyphens when wintype has
                // bit 2 set are copied as they are instead of becoming a digit.
                if (cmap_tmp[i] == 0 || (adv.rexp[i].ToString().Contains("{|./}")) || adv.rexp[i].ToString().Contains(".")
                    || ((adv.wintype & 2) != 0 && adv.rexp[i] == '-'))
                    buf += adv.rexp[i];
                else
                {
                    // A score of exactly 1000 gives '9', because 1000 / 100 is 10 and taking its
                    // first digit would give '1'.
                    if (adv.cbuf[cmap_tmp[i] - 1].score == 1000)
                        buf += '9';
                    else
                    {
                        // Otherwise the digit is the first character of score / 100 in integer
                        // division: score 870 gives '8', score 95 gives '0'.
                        string data = ((int)(adv.cbuf[cmap_tmp[i] - 1].score) / 100).ToString();
                        buf += data[0];
                    }
                }
            }
        }

        /// <summary>
        /// True only when every bit in bits is set in flags; one set bit out of several is not
        /// enough.
        /// </summary>
        private static bool BitsAreSet(uint flags, uint bits)
        {
            return ((flags & bits) == bits);
        }

        /// <summary>
        /// Turns grade bits into comma-separated names in a fixed order. The printed names do not
        /// always match the flag names: AR_RES_NO_REF prints as FTF and AR_RES_AREF_NO_IQA prints
        /// as NO_REF.
        /// </summary>
        private static void CreateGradeStr(uint flags, out string str)
        {
            string tmp = str = "";

            // A comma goes before a name only when something was already added, so the text never
            // starts with a comma; a grade with none of these bits gives an empty string.
            if ((flags & (uint)e_advres_flags.AR_RES_IGNORE) != 0)
                tmp += (tmp != "" ? "," : "") + "IGNORE";

            if ((flags & (uint)e_advres_flags.AR_RES_IGNORE_VOLUME_VIOLATE) != 0)
                tmp += (tmp != "" ? "," : "") + "IGNORE_VOLUME_VIOLATION";

            if ((flags & (uint)e_advres_flags.AR_RES_IERR) != 0)
                tmp += (tmp != "" ? "," : "") + "IERR";

            if ((flags & (uint)e_advres_flags.AR_RES_NO_REF) != 0)
                tmp += (tmp != "" ? "," : "") + "FTF";

            if ((flags & (uint)e_advres_flags.AR_RES_AREF_NO_IQA) != 0)
                tmp += (tmp != "" ? "," : "") + "NO_REF";

            if ((flags & (uint)e_advres_flags.AR_RES_REJNT) != 0)
                tmp += (tmp != "" ? "," : "") + "REJECT";

            // Each if/else-if group adds at most one name. CERTAIN needs CERT, CORRECT and SUBST
            // all set; e.g. CORRECT and SUBST without CERT gives CORRECT, and SUBST alone gives
            // SUBST.
            if (BitsAreSet(flags, (uint)e_advres_flags.AR_RES_CERT | (uint)e_advres_flags.AR_RES_CORRECT | (uint)e_advres_flags.AR_RES_SUBST))
                tmp += (tmp != "" ? "," : "") + "CERTAIN";
            else if ((flags & (uint)e_advres_flags.AR_RES_CORRECT) != 0)
                tmp += (tmp != "" ? "," : "") + "CORRECT";
            else if ((flags & (uint)e_advres_flags.AR_RES_SUBST) != 0)
                tmp += (tmp != "" ? "," : "") + "SUBST";

            // HIGH needs both HIGH_TORVODEX and HIGH_READ; with only one of them, its own specific
            // name is written instead.
            if (BitsAreSet(flags, (uint)e_advres_flags.AR_RES_HIGH_TORVODEX | (uint)e_advres_flags.AR_RES_HIGH_READ))
                tmp += (tmp != "" ? "," : "") + "HIGH";
            else if ((flags & (uint)e_advres_flags.AR_RES_HIGH_READ) != 0)
                tmp += (tmp != "" ? "," : "") + "HIGH_READ";
            else if ((flags & (uint)e_advres_flags.AR_RES_HIGH_TORVODEX) != 0)
                tmp += (tmp != "" ? "," : "") + "HIGH_TORVODEX";

            // The same rule holds for LOW: both bits give LOW, and a single bit gives LOW_READ or
            // LOW_TORVODEX.
            if (BitsAreSet(flags, (uint)e_advres_flags.AR_RES_LOW_READ | (uint)e_advres_flags.AR_RES_LOW_TORVODEX))
                tmp += (tmp != "" ? "," : "") + "LOW";
            else if ((flags & (uint)e_advres_flags.AR_RES_LOW_READ) != 0)
                tmp += (tmp != "" ? "," : "") + "LOW_READ";
            else if ((flags & (uint)e_advres_flags.AR_RES_LOW_TORVODEX) != 0)
                tmp += (tmp != "" ? "," : "") + "LOW_TORVODEX";

            if ((flags & (uint)e_advres_flags.AR_RES_NEAR) != 0)
                tmp += (tmp != "" ? "," : "") + "NEAR";

            if ((flags & (uint)e_advres_flags.AR_RES_FAR) != 0)
                tmp += (tmp != "" ? "," : "") + "FAR";

            if ((flags & (uint)e_advres_flags.AR_RES_FAIL) != 0)
                tmp += (tmp != "" ? "," : "") + "FAIL";

            str = tmp;
        }

        private static void CreateCoords(s_advres adv, out string coords)
        {
            // A window with all four edges zero is written as "Long"; any non-zero edge gives
            // "<left,top,right,bottom>", e.g. "<10,20,300,60>".
            if (adv.win.left == 0 && adv.win.top == 0 && adv.win.right == 0 && adv.win.bottom == 0)
            {
                coords = "Long";
                return;
            }

            coords = "<" + adv.win.left + "," + adv.win.top + "," + adv.win.right
                + "," +
                adv.win.bottom + ">";
        }

        /// <summary>
        /// Assembles one space-separated key=value record for a field result from the helper
        /// strings above plus the raw result members.
        /// </summary>
        private static void CreateAdvResultString(s_advres bufres, string Field_Name, out string ResLine)
        {

            string cdt1, cmp1;
            string rcf = "";
            string gd_std = "NO_REF,CERTAIN", str = "";

            // A non-empty field name is joined to the document id with '#': docname "d1" with name
            // "CAR" gives "Id=d1#CAR". An empty name gives just "Id=d1".
            string nm = (Field_Name != "") ? "#" + Field_Name : "";

            CreateCoords(bufres, out str);
            CreateCDTString(bufres, out cdt1, out cmp1);

            CreateRcf(out rcf, bufres);
            CreateGradeStr(bufres.grade, out gd_std);

            // Em is the engine mask written in lowercase hexadecimal after a cast to long, so a
            // mask of 255 prints as "ff". reserved comes last, after a space and with no key.
            ResLine = "Id=" + bufres.docname + nm + " Rs=" + bufres.rexp + " Rcf=" + rcf + " Gd=" + gd_std + " Cf=" + bufres.score + " Tm=" + bufres.ptime + " Rf=" + bufres.m_ref + " Dt=" + bufres.doctype + " Co=" + str + " Cmp=" + cmp1 + " Cdt=" + cdt1 + " Or=" + bufres.winorient + " Lcf=" + bufres.lockscore + " Qlt=" + bufres.imgquality + " Em=" + Convert.ToString((long)bufres.engnmask, 16) + " Wt=" + bufres.wintype + " Fmt=" + bufres.imgformat + " Ior=" + bufres.imgorient + " Dpi=" + bufres.dpi + " Aln=" + bufres.imgalign + " Flg=" + bufres.flags + " Bpp=" + bufres.bpp + " " + bufres.reserved;
        }

        /// <summary>
        /// Maps a window type to the IQA field it is checked as. 18 maps to the whole document. Any
        /// type not listed gives -1 cast to IqaField, which AppendIQUACfgToAdvStr compares with
        /// IqFieldCar before it looks the field up.
        /// </summary>
        static IqaField MapWt2IQAField(int wintype)
        {
            switch (wintype)
            {
                case (int)e_wintype.WT_AMOUNT_NUMONLY: return IqaField.IqFieldCar;
                case (int)e_wintype.WT_LINE_NUMONLY: return IqaField.IqFieldLar;
                case (int)e_wintype.WT_MICR: return IqaField.IqFieldMicr;
                case (int)e_wintype.WT_PAYER: return IqaField.IqFieldPayer;
                case (int)e_wintype.WT_PAYEE: return IqaField.IqFieldPayee;
                case (int)e_wintype.WT_SIGNATURE: return IqaField.IqFieldSignature;
                case (int)e_wintype.WT_ENDOS_DATE: return IqaField.IqFieldDate;
                case 18: return IqaField.IqDocument;   //! this is a pseudo type - not defined
                default: return (IqaField)(-1);
            }
        }

        /// <summary>
        /// Suspect mode yields DAMAGE_OM only; full mode yields DAMAGE_OM plus FRONTREAR_OM; every
        /// other mode yields 0.
        /// </summary>
        private static int GetOperationMode(s_aiqadoc_cnfg aiqadoc)
        {
            int operation_mode = 0;

            if (aiqadoc.iqa_mode == IqaMode.IqaModeSuspect)
                operation_mode |= (int)e_IQA_OM.DAMAGE_OM;
            else
                if (aiqadoc.iqa_mode == IqaMode.IqaModeFull)
                    operation_mode |= ((int)e_IQA_OM.DAMAGE_OM | (int)e_IQA_OM.FRONTREAR_OM);

            return operation_mode;
        }

        /// <summary>
        /// Counts the set bits of the mask by trying powers of two up to the mask value: a mask of
        /// 11 (bits 1, 2 and 8) gives 3. A zero or negative mask gives 0 because the loop never
        /// runs.
        /// </summary>
        private static int GetNumFields(IqaField field_mask)
        {
            int i = 1;
            int sum = (int)field_mask;
            int res = 0;

            for (i = 1; i <= sum; i <<= 1)
            {
                if ((i & sum) != 0)
                    res++;
            }

            return res;
        }

        /// <summary>
        /// Returns the position of the first configured field whose type shares a bit with
        /// field_bit, or -1 when none does. Only as many entries are searched as the mask has set
        /// bits, so fields_buf needs at least that many entries.
        /// </summary>
        private static int GetFieldIndex(s_aiqadoc_cnfg aiqadoc, IqaField field_bit)
        {
            int i = 0;
            int num_fields = GetNumFields(aiqadoc.iqa_field_mask);

            s_aiqa_field_cnfg[] fields_buf;
            fields_buf = aiqadoc.fields_buf;

            for (i = 0; i < num_fields; i++)
            {
                if ((field_bit & fields_buf[i].field_type) != 0)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Maps a detector type to a fixed position written in lowercase hexadecimal for the DCNFG
        /// token: TOO_DARK gives "0", TORN_EDGES gives "a" and CLIP_CHECK gives "15".
        /// </summary>
        private static string DetectorType2Idx(int detector_type)
        {
            switch (detector_type)
            {
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_TOO_DARK: return Convert.ToString(0, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_TOO_BRIGHT: return Convert.ToString(1, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_PIGGY_BACK: return Convert.ToString(2, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_MIN_SIZE: return Convert.ToString(3, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_MAX_SIZE: return Convert.ToString(4, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_SKEW: return Convert.ToString(5, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_STREAKS: return Convert.ToString(6, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_UPSIDE_DOWN: return Convert.ToString(7, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_DOGS_EAR: return Convert.ToString(8, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_GENERAL_UNREADABLE: return Convert.ToString(9, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_TORN_EDGES: return Convert.ToString(10, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_FRAMING_ERROR: return Convert.ToString(11, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_EXCESSIVE_SPOT: return Convert.ToString(12, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_FRONT_REAR: return Convert.ToString(13, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_CARBON_STRIP: return Convert.ToString(14, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_MIN_COMPRESSED_SIZE: return Convert.ToString(15, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_MAX_COMPRESSED_SIZE: return Convert.ToString(16, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_BACKSIDE_TOO_DARK: return Convert.ToString(17, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_BACKSIDE_TOO_BRIGHT: return Convert.ToString(18, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_BACKSIDE_LONG_STREAKS: return Convert.ToString(19, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_BACKSIDE_EXCESSIVE_SPOT: return Convert.ToString(20, 16);
                case (int)e_aiqa_detector_type.AIQA_DETECTOR_CLIP_CHECK: return Convert.ToString(21, 16);
                // An unknown type is reported on the console and written as "-1" in decimal, so
                // the record line is still produced.
                default:
                    Console.WriteLine("\nBad Detector Type in 'DetectorType2Idx':" + detector_type);
                    return Convert.ToString(-1);
            }
        }

        /// <summary>
        /// Writes each of the first metric_threshold_num thresholds with a comma before it, e.g.
        /// thresholds 5 and 7 give ",5,7". The text can then follow the last fixed value inside a
        /// detector group. Always returns 0.
        /// </summary>
        private static int GetMetricThresholdString(s_aiqa_filter filter_cnfg, out string buffer)
        {
            int i = 0;
            buffer = "";

            for (i = 0; i < filter_cnfg.metric_threshold_num; i++)
            {
                buffer += "," + filter_cnfg.metric_thresholds[i];
            }

            return 0;
        }

        /// <summary>
        /// Builds the " DCNFG=" token with one &lt;...&gt; group per active detector. Each group
        /// holds the hex type position, flags, threshold count, first threshold, doctype and filter
        /// masks, filter flags, IQA and minimum-amount thresholds, two parameters, then any further
        /// thresholds. detectors_buf needs num_active_detectors entries, each with at least two
        /// parameters.
        /// </summary>
        private static int DetectorsDataToRmpToken(s_aiqa_field_cnfg fld_cfg, out string str)
        {

            str = "";

            // With no active detector the token is empty, which keeps it paired with
            // FieldConfigToRmpToken, which also returns empty in that case.
            if (fld_cfg.num_active_detectors == 0)
                return 0;

            int i;
            int num_detectors;

            s_aiqa_detector_cnfg[] detector_buf;
            detector_buf = fld_cfg.detectors_buf;

            string buff;

            num_detectors = fld_cfg.num_active_detectors;

            str = " DCNFG=";

            for (i = 0; i < num_detectors; i++)
            {
                buff = "";

                // buff stays empty when the filter has no thresholds, so the group closes right
                // after parameters[1].
                if (detector_buf[i].filter.metric_threshold_num != 0)
                    GetMetricThresholdString(detector_buf[i].filter, out buff);

                str += "<" + DetectorType2Idx(detector_buf[i].detector_type) + "," + detector_buf[i].flags +
                    "," + detector_buf[i].filter.metric_threshold_num + "," + detector_buf[i].filter.metric_threshold1 +
                    "," + detector_buf[i].filter.doctype_filter_mask + "," + detector_buf[i].filter.filter_mask +
                    "," + detector_buf[i].filter.flags + "," + detector_buf[i].filter.iqa_threshold +
                    "," + detector_buf[i].filter.min_amount_threshold + "," + detector_buf[i].parameters[0] + "," + detector_buf[i].parameters[1] +
                    buff + ">";

            }

            return 0;
        }

        /// <summary>
        /// Writes " FCNFG=" followed by the active-detector count, performance mode, high-amount
        /// threshold, field type and flags. It gives an empty string when no detector is active,
        /// and it always returns 0.
        /// </summary>
        private static int FieldConfigToRmpToken(s_aiqa_field_cnfg fld_cfg, out string str)
        {
            str = "";

            if (fld_cfg.num_active_detectors == 0)
                return 0;

            str += " FCNFG=" + fld_cfg.num_active_detectors + "," + (int)fld_cfg.perf_mode + "," + fld_cfg.high_amount_threshold
                + "," + (int)fld_cfg.field_type + "," + fld_cfg.flags;

            return 0;
        }

        /// <summary>
        /// Joins the field token and the detector token, in that order. The detector token is built
        /// only when the field token returned 0.
        /// </summary>
        private static int DetectorsToRmpToken(s_aiqa_field_cnfg fld_cfg, out string str)
        {

            int ret = 0;

            string str_2 = "";
            string str_1 = "";

            ret = FieldConfigToRmpToken(fld_cfg, out str_1);
            if (ret == 0)
                ret = DetectorsDataToRmpToken(fld_cfg, out str_2);

            str = str_1 + str_2;

            return ret;
        }

        /// <summary>
        /// Writes the document-level IQA settings followed by the FCNFG and DCNFG tokens of the
        /// first configured field that matches field_type. The settings are the mode as a decimal
        /// number, then the flags, field type and recognition-disabled mask in hex. Returns 1 with
        /// an empty string when no configured field matches.
        /// </summary>
        private static int aiqadoc_single_field_to_string(s_aiqadoc_cnfg aiqadoc,// in
                                                  IqaField field_type,
                                                  out string str// out
                                                  )
        {
            int operation_mode = (int)e_IQA_OM.FRONTREAR_OM;
            int ret = 0;
            int j = 0;

            operation_mode = GetOperationMode(aiqadoc);

            str = "";

            string rmp_detectors_str = "";

            if (aiqadoc == null)
                return (1);

            // j indexes aiqadoc.fields_buf, and the same index selects the field configuration
            // passed to DetectorsToRmpToken below.
            j = GetFieldIndex(aiqadoc, field_type);

            if (j == (-1))
                return (1);

            Convert.ToString((int)field_type, 16);
            str += " IQAMODE=" + (int)aiqadoc.iqa_mode + " IQA_FLAGS=" + Convert.ToString(aiqadoc.flags, 16) + " IQAFIELD=" + Convert.ToString((int)field_type, 16) + " RECO_DISABLED=" + Convert.ToString((int)aiqadoc.iqa_reco_disabled_mask, 16);

            ret = DetectorsToRmpToken(aiqadoc.fields_buf[j], out rmp_detectors_str);

            if (ret != 0)
                return (ret);

            str += rmp_detectors_str;

            return (ret);
        }

        /// <summary>
        /// Wraps the field's IQA configuration as " IqaCfg={ ... }" followed by a newline. When
        /// field_type compares below IqFieldCar, no lookup is made and the braces are written with
        /// nothing between them.
        /// </summary>
        private static int AppendIQUACfgToAdvStr(s_aiqadoc_cnfg iqadoc,
                                         IqaField field_type,
                                         out string str
                                        )
        {
            int ret = 0;
            str = "";

            string iqadoc_str = "";
            string adv_cfg = " IqaCfg={ ";

            if (iqadoc == null)
                return (1);

            str += adv_cfg;

            if ((field_type) >= IqaField.IqFieldCar)
                ret = aiqadoc_single_field_to_string(iqadoc, field_type, out iqadoc_str);

            // The closing brace and newline are added even when the field lookup returned an
            // error. Because PrintResults writes the record with WriteLine, this newline leaves an
            // empty line after each such record.
            str += iqadoc_str + " }\n";

            if (ret != 0)
                return (ret);

            return (0);
        }

        /// <summary>
        /// Writes one record per field for the first num_fields entries of bufres and name_buf, so
        /// both arrays need at least that many entries. A mode other than online or offline writes
        /// nothing.
        /// </summary>
        public void PrintResults(LogFiles.FileMode mode, s_advres[] bufres, string[] name_buf, int num_fields, s_aiqares_doc docres)
        {
            StreamWriter Result_sw;

            if (mode == LogFiles.FileMode.online)
            {
                Result_sw = Files.m_Online_sw;
            }
            else
                if (mode == LogFiles.FileMode.offline)
                {
                    Result_sw = Files.m_Offline_sw;
                }
                else
                    return;

            if (Result_sw == null)
                return;

            string sResult;

            for (int i = 0; i < num_fields; i++)
            {
                CreateAdvResultString(bufres[i], name_buf[i], out sResult);

                // The IQA configuration is appended only when docres is given and its IQA mode is
                // not off. The field's window type chooses which configured field is described.
                if (docres != null && docres.aiqadoc.iqa_mode != IqaMode.IqaModeOff)
                {
                    string sIQA_AdvRes = "";

                    AppendIQUACfgToAdvStr(docres.aiqadoc, MapWt2IQAField(bufres[i].wintype), out sIQA_AdvRes);
                    sResult += sIQA_AdvRes;
                }

                if (Result_sw != null)
                {
                    Result_sw.WriteLine(sResult);
                    // Flushing after each record puts the line on disk at once, so a run that
                    // stops part-way still leaves every record written so far.
                    Result_sw.Flush();
                }
            }
        }

        /// <summary>
        /// Writes one payee-match record to the stream chosen by mode. It writes nothing for
        /// another mode or a null stream.
        /// </summary>
        public void PrintPayeeResults(LogFiles.FileMode mode, s_ppay_result ppay)
        {
            StreamWriter Result_sw;

            if (mode == LogFiles.FileMode.online)
                Result_sw = Files.m_Online_sw;
            else
                if (mode == LogFiles.FileMode.offline)
                    Result_sw = Files.m_Offline_sw;
                else
                    return;

            if (Result_sw == null)
                return;

            string sResult;
            string sMatchThresPass = "TRUE";

            // Acpt is FALSE when the match confidence is below the threshold or the MATCH_UNDER
            // flag is set; e.g. confidence 70 with threshold 80 gives FALSE even when the flag is
            // clear.
            if (ppay.match_confidence < ppay.match_threshold || (ppay.flags & (uint)e_ppay_flags.PPAY_FLAG_MATCH_UNDER) != 0)
            {
                sMatchThresPass = "FALSE";
            }

            string sInspected;
            string sSubString;

            if ((ppay.flags & (uint)e_ppay_flags.PPAY_FLAG_JACCARD_OVER) != 0)
                sInspected = "YES";
            else
                sInspected = "NO";

            // SubStr reports the same MATCH_UNDER bit that can turn Acpt to FALSE, while Inspected
            // reports the JACCARD_OVER bit.
            if ((ppay.flags & (uint)e_ppay_flags.PPAY_FLAG_MATCH_UNDER) != 0)
                sSubString = "YES";
            else
                sSubString = "NO";

            sResult = "Id=" + ppay.docname + " Rf=" + ppay.m_ref + " Rs=" + ppay.payee + " Mcf=" + ppay.match_confidence + " Fcf=" + ppay.fraud_confidence + " Cf=" + ppay.payee_score + " Acpt=" + sMatchThresPass + " SubStr=" + sSubString + " Inspected=" + sInspected;
            Result_sw.WriteLine(sResult);
            Result_sw.Flush();
        }

        /// <summary>
        /// Returns the position of the lowest set bit: 1 gives 0, 8 gives 3 and 12 gives 2. Zero
        /// and negative values give -1.
        /// </summary>
        public static int flag2id(long flag)
        {
            int i = 0;
            int size;

            if (flag <= 0)
                return (-1);

            // Marshal.SizeOf of a long is 8 bytes, so up to 64 bit positions are tried.
            size = System.Runtime.InteropServices.Marshal.SizeOf(flag) * 8;

            for (i = 0; i < size; ++i, flag >>= 1)
            {
                if ((flag & 1) != 0)
                    break;
            }

            if (i == size)
                return (-1);

            return (i);
        }

        /// <summary>
        /// Writes one record per active field, listing each detector by name with a status label
        /// and its score. The name is looked up by the bit position of the detector type, so type
        /// bit 0 names MissField and bit 3 names PiggyBack.
        /// </summary>
        public void PrintIQUAResults(LogFiles.FileMode mode, s_aiqares_doc docres)
        {
            StreamWriter Result_sw;

            if (mode == LogFiles.FileMode.online)
                Result_sw = Files.m_Online_sw;
            else
                if (mode == LogFiles.FileMode.offline)
                    Result_sw = Files.m_Offline_sw;
                else
                    return;

            if (Result_sw == null)
                return;

            // Matches the number of names in detectors_names, and bounds flag2id's result so the
            // name lookup stays inside the array.
            int detection_methods_num = 22;
            string sResult = "";

            string[] detectors_names = new string[]{
	  "MissField","TooDark","TooBright","PiggyBack","MinSize","MaxSize",
	  "Skew","LongStreaks","Upsidedown","DogsEar","GenUnread","TornEdges","FramingError",
	  "ExcessiveSpot","FrontRear","CarbonStrip","MinCompressedSize", "MaxCompressedSize", "BacksideTooDark",
	  "BacksideTooBright", "BacksideLongStreaks", "BacksideExcessiveSpot"};


            for (int i = 0; i < docres.num_active_fields; i++)
            {
                s_aiqa_field_res fieldres = docres.fields_buf[i];

                sResult = "";

                sResult += "Id=" + docres.docname;
                sResult += " Dt=" + docres.doctype;

                if (((long)fieldres.flags & (long)IqaFieldFlags.FieldInternalError) != 0)
                {
                    sResult += "INTERNAL ERROR";
                    continue;
                }

                sResult += " Fld=" + Convert.ToString((int)fieldres.field_type, 16) + " ";

                s_aiqa_detector_res[] detector_buf = fieldres.detectors_buf;

                for (int j = 0; j < fieldres.num_active_detectors; j++)
                {
                    // Detectors whose type is not positive, or whose lowest set bit is at position
                    // 22 or above, are left out of the record.
                    int k = flag2id(detector_buf[j].detector_type);

                    if (k >= 0 && k < detection_methods_num)
                    {
                        // Status bits are tested in a fixed order and only the first match is
                        // written: a detector with both APEX_VERIFIED and ENGN_SUSPECT shows as
                        // ApexVer. A detector with none of these bits adds nothing.
                        if ((detector_buf[j].status & (uint)e_aiqa_detector_status.AIQA_DETECTOR_APEX_VERIFIED) != 0)
                            sResult += detectors_names[k] + "=ApexVer(" + detector_buf[j].score + ") ";
                        else
                            if ((detector_buf[j].status & (uint)e_aiqa_detector_status.AIQA_DETECTOR_APEX_REJECTED) != 0)
                                sResult += detectors_names[k] + "=ApexClr(" + detector_buf[j].score + ") ";
                            else
                                if ((detector_buf[j].status & (uint)e_aiqa_detector_status.AIQA_DETECTOR_APEX_STICKY_REJECT) != 0)
                                    sResult += detectors_names[k] + "=ApexRej(" + detector_buf[j].score + ") ";
                                else
                                    if ((detector_buf[j].status & (uint)e_aiqa_detector_status.AIQA_DETECTOR_ENGN_SUSPECT) != 0)
                                        sResult += detectors_names[k] + "=EngnSusp(" + detector_buf[j].score + ") ";
                                    else
                                        if ((detector_buf[j].status & (uint)e_aiqa_detector_status.AIQA_DETECTOR_ENGN_CLEARED) != 0)
                                            sResult += detectors_names[k] + "=EngnClr(" + detector_buf[j].score + ") ";
                                        else
                                            if ((detector_buf[j].status & (uint)e_aiqa_detector_status.AIQA_DETECTOR_ENGN_UNKNOWN) != 0)
                                                sResult += detectors_names[k] + "=EngnUnkn(" + detector_buf[j].score + ") ";
                                            else
                                                if ((detector_buf[j].status & (uint)e_aiqa_detector_status.AIQA_DETECTOR_ENGN_INSPECTED_UNKNOWN) != 0)
                                                    sResult += detectors_names[k] + "=EngnNotInspct(" + detector_buf[j].score + ") ";
                                                else
                                                    if ((detector_buf[j].status & (uint)e_aiqa_detector_status.AIQA_DETECTOR_ENGN_INSPECTED) != 0)
                                                        sResult += detectors_names[k] + "=EngnInspct(" + detector_buf[j].score + ") ";
                    }
                }

                Result_sw.WriteLine(sResult);
            }
        }
    }

    /// <summary>
    /// Adds up IQA outcome counters per document and per field type over all calls to
    /// ProcessIQUAResult. It prints them through its own LogFiles streams, opened with the "Stat"
    /// tag.
    /// </summary>
    public class EltalinIQUAStat
    {
        private LogFiles Files = new LogFiles();

        /// <summary>
        /// Document-level totals; Total goes up by one for each document processed.
        /// </summary>
        private IQUATotal m_IquaResults;

        /// <summary>
        /// One set of counters, used both for the document totals and for each field type's totals.
        /// PrintTotals prints both kinds the same way.
        /// </summary>
        public class IQUATotal
        {
            public int mixed_no_suspect;
            public int Total;
            public int not_inspected;
            public int suspects;
            public int unknowns;
            public int sent_to_offline;
            public int send_to_offline_failed;
            public int verified;
            public int apex_cleared;
            public int apex_rejected;
            public int suspect_and_verified;
            public int not_keyed;
            public int partialy_verified;
            public int internal_errors;
            public int flags_errors;
            public int all_cleared;
            public int second_page_failure;

            public IQUATotal()
            {
                not_inspected = 0;
                suspects = 0;
                unknowns = 0;
                sent_to_offline = 0;
                send_to_offline_failed = 0;
                verified = 0;
                apex_cleared = 0;
                suspect_and_verified = 0;
                apex_rejected = 0;
                not_keyed = 0;
                partialy_verified = 0;
                internal_errors = 0;
                all_cleared = 0;
                second_page_failure = 0;
                mixed_no_suspect = 0;
                Total = 0;
            }
        }

        /// <summary>
        /// Per-field-type totals in the order each type is first seen. Only the first
        /// m_Field_res_index slots are in use, and the array holds ten distinct field types.
        /// </summary>
        private IquaFieldResult[] m_FieldRes;

        private int m_Field_res_index;

        public class IquaFieldResult
        {
            public IQUATotal Field_Total;
            public IqaField field_type;

            public IquaFieldResult()
            {
                Field_Total = new IQUATotal();
            }
        }

        public EltalinIQUAStat(string FilePath)
        {
            // Slots start out null and are created only when a field type appears for the first
            // time.
            m_FieldRes = new IquaFieldResult[10];

            m_IquaResults = new IQUATotal();
        }

        public void CloseLogFile(LogFiles.FileMode mode)
        {
            Files.CloseLogFile(mode);
        }

        public string OpenLogFiles(string OnlineResultFileNAme, string OfflineResultFileNAme)
        {
            return Files.OpenLogFiles(OnlineResultFileNAme, OfflineResultFileNAme, "Stat");
        }

        /// <summary>
        /// Updates the document totals from docres.flags, then updates each active field's slot
        /// from that field's own flags plus the document flags. Calls add up until the object is
        /// discarded; nothing here resets the counters.
        /// </summary>
        public void ProcessIQUAResult(s_aiqares_doc docres)
        {
            int VerifiedField = 0;
            int ApexClearedField = 0;
            int ApexRejectedField = 0;
            int DamagedField = 0;
            int AllClearField = 0;
            int SuspectedField = 0;
            int NoDamageField = 0;
            int InternalErrorField = 0;

            m_IquaResults.Total++;

            // Each document flag is first noted in a local variable and classified below. The
            // local names differ from the flags they test: DamagedField notes SUSPECTED and
            // SuspectedField notes IQEVALED.
            if ((docres.flags & (uint)e_aiqa_doc_flags.AIQA_DOC_VERIFIED) != 0)
                NoDamageField++;

            if ((docres.flags & (uint)e_aiqa_doc_flags.AIQA_DOC_CLEARED) != 0)
                AllClearField++;

            if ((docres.flags & (uint)e_aiqa_doc_flags.AIQA_DOC_SUSPECTED) != 0)
                DamagedField++;

            if ((docres.flags & (uint)e_aiqa_doc_flags.AIQA_DOC_IQEVALED) != 0)
                SuspectedField++;

            if ((docres.flags & (uint)e_aiqa_doc_flags.AIQA_DOC_INTERNAL_ERROR) != 0)
                InternalErrorField++;

            if ((docres.flags & (uint)e_aiqa_doc_flags.AIQA_DOC_APEX_VERIFIED) != 0)
                ApexClearedField++;

            if ((docres.flags & (uint)e_aiqa_doc_flags.AIQA_DOC_APEX_REJECTED) != 0)
                ApexRejectedField++;

            if ((docres.flags & (uint)e_aiqa_doc_flags.AIQA_DOC_TTR_SENT_TO_BOTH_FIELDS) != 0)
                VerifiedField++;

            // The document counts in at most one of five classes, tried in this order: suspect,
            // internal error, mixed, not inspected, all cleared. CLEARED with IQEVALED counts as
            // mixed, VERIFIED alone as not inspected, and CLEARED alone as all cleared. A document
            // with none of these flags counts in no class.
            if (DamagedField > 0)
                m_IquaResults.suspects++;
            else
                if (InternalErrorField > 0)
                    m_IquaResults.internal_errors++;
                else
                    if (AllClearField > 0 && (SuspectedField > 0 || NoDamageField > 0))
                        m_IquaResults.mixed_no_suspect++;
                    else
                        if (NoDamageField > 0 && AllClearField == 0)
                            m_IquaResults.not_inspected++;
                        else
                            if (AllClearField > 0)
                                m_IquaResults.all_cleared++;

            // These counters are independent of the class above, so one document can add to
            // several. verified counts TTR_SENT_TO_BOTH_FIELDS and apex_cleared counts
            // APEX_VERIFIED.
            if (VerifiedField > 0)
                m_IquaResults.verified++;

            if (ApexRejectedField > 0)
                m_IquaResults.apex_rejected++;

            if (ApexClearedField > 0)
                m_IquaResults.apex_cleared++;

            if ((docres.flags & (uint)e_aiqa_doc_flags.AIQA_DOC_SEND_TO_OFFLINE) != 0)
                m_IquaResults.sent_to_offline++;

            if ((docres.flags & (uint)e_aiqa_doc_flags.AIQA_DOC_SEND_TO_OFFLINE_FAILED) != 0)
                m_IquaResults.send_to_offline_failed++;

            // Fields level results
            for (int i = 0; i < docres.num_active_fields; i++)
            {
                int NotInspectedField = 0;
                int NewImg = 0;
                int DHM = 0;
                int FRM = 0;
                int FieldDamaged = 0;
                int FieldInternalError = 0;

                int j = 0;

                s_aiqa_field_res fieldres = docres.fields_buf[i];

                // A linear search finds this field type's slot. When there is none, j ends equal
                // to m_Field_res_index and the new slot is created at exactly that index, so
                // m_FieldRes[j] below is the new slot.
                for (j = 0; j < m_Field_res_index; j++)
                {
                    if (fieldres.field_type == m_FieldRes[j].field_type)
                        break;
                }

                if (j == m_Field_res_index)
                {
                    m_FieldRes[m_Field_res_index] = new IquaFieldResult();
                    m_FieldRes[m_Field_res_index].field_type = fieldres.field_type;
                    m_Field_res_index++;
                }

                IquaFieldResult Field_Res = m_FieldRes[j];

                if ((fieldres.flags & (uint)e_aiqa_field_flags.AIQA_FIELD_NO_DECISION_MADE) != 0)
                    NotInspectedField++;

                if ((fieldres.flags & (uint)e_aiqa_field_flags.AIQA_FIELD_INSPECTED) != 0)
                    NewImg++;

                if ((fieldres.flags & (uint)e_aiqa_field_flags.AIQA_FIELD_INSPECTED_UNKNOW) != 0)
                    DHM++;

                if ((fieldres.flags & (uint)e_aiqa_field_flags.AIQA_FIELD_SUSPECTED) != 0)
                    FieldDamaged++;

                if ((fieldres.flags & (uint)IqaFieldFlags.FieldInternalError) != 0)
                    FieldInternalError++;

                if ((fieldres.flags & (uint)e_aiqa_field_flags.AIQA_FIELD_CLEARED) != 0)
                    FRM++;

                // Each field counts in one class, tried in this order: suspected, internal error,
                // no decision, all cleared, then mixed. All cleared needs the inspected count and
                // the unknown-plus-cleared sum both to equal the active-detector count. One
                // detector with INSPECTED and CLEARED is all cleared, and so is zero detectors
                // with none of these flags.
                if (FieldDamaged > 0)
                    Field_Res.Field_Total.suspects++;
                else
                    if (FieldInternalError > 0)
                        Field_Res.Field_Total.internal_errors++;
                    else
                        if (NotInspectedField > 0)
                            Field_Res.Field_Total.not_inspected++;
                        else
                            if (NewImg == fieldres.num_active_detectors && DHM + FRM == fieldres.num_active_detectors)
                                Field_Res.Field_Total.all_cleared++;
                            else
                                Field_Res.Field_Total.mixed_no_suspect++;


                // These counters come from the document flags, so every field of the same document
                // gets the same additions here.
                if (VerifiedField > 0)
                    Field_Res.Field_Total.verified++;

                if (ApexRejectedField > 0)
                    Field_Res.Field_Total.apex_rejected++;

                if (ApexClearedField > 0)
                    Field_Res.Field_Total.apex_cleared++;

                if ((docres.flags & (uint)e_aiqa_doc_flags.AIQA_DOC_SEND_TO_OFFLINE) != 0)
                    Field_Res.Field_Total.sent_to_offline++;

                if ((docres.flags & (uint)e_aiqa_doc_flags.AIQA_DOC_SEND_TO_OFFLINE_FAILED) != 0)
                    Field_Res.Field_Total.send_to_offline_failed++;
            }
        }

        /// <summary>
        /// Any mode other than online selects the offline stream. The report holds the document
        /// totals, then one block per field type in the order the types were first seen.
        /// </summary>
        public void PrintIQUAStat(LogFiles.FileMode mode)
        {
            StreamWriter Stat_sw = (mode == LogFiles.FileMode.online) ? Files.m_Online_sw : Files.m_Offline_sw;

            if (Stat_sw != null)
            {
                Stat_sw.WriteLine("IQUA results statistics: ");
                Stat_sw.WriteLine("*************************");

                Stat_sw.WriteLine("Total items = " + m_IquaResults.Total);

                PrintTotals(m_IquaResults, Stat_sw);

                Stat_sw.WriteLine();
                Stat_sw.WriteLine("Fields level");
                Stat_sw.WriteLine("===========================");

                for (int i = 0; i < m_Field_res_index; i++)
                {
                    Stat_sw.WriteLine();
                    Stat_sw.WriteLine("Field type=" + m_FieldRes[i].field_type);

                    PrintTotals(m_FieldRes[i].Field_Total, Stat_sw);
                    Stat_sw.WriteLine("===========================");
                }
            }
        }

        // printing :Field total or DOC total results (depends on the passed Total variable). 
        private void PrintTotals(IQUATotal Total, StreamWriter Stat_sw)
        {
            // "Cleared" appears twice: first the all-cleared class count, then, under Apex
            // results, the apex_cleared count.
            Stat_sw.WriteLine("Suspects: " + Total.suspects);
            Stat_sw.WriteLine("Cleared: " + Total.all_cleared);
            Stat_sw.WriteLine("Mixed no suspects: " + Total.mixed_no_suspect);
            Stat_sw.WriteLine("Internal Errors: " + Total.internal_errors);
            Stat_sw.WriteLine("Not inspected: " + Total.not_inspected);

            Stat_sw.WriteLine("Apex results:");
            Stat_sw.WriteLine("-------------------------");
            Stat_sw.WriteLine("Send to offline: " + Total.sent_to_offline);
            Stat_sw.WriteLine("Send to offline failed: " + Total.send_to_offline_failed);

            Stat_sw.WriteLine("Verified: " + Total.verified);
            Stat_sw.WriteLine("Cleared: " + Total.apex_cleared);
            Stat_sw.WriteLine("Rejected: " + Total.apex_rejected);
        }
    }
}
