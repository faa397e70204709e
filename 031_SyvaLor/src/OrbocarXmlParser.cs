/*
 * Turns XML result text from a recognition engine into result objects and result structures. The
 * Get* and Read* methods fill an EngineResult's field values, scores, grades and boxes from Field,
 * PNV_DATA and Image elements. The Parse* and Populate* methods copy the same kind of data, plus
 * image-quality detector results and per-character data, into s_advres, s_ppay_result and
 * s_aiqares_doc buffers. Small shared helpers split coordinate strings such as
 * "Lft=..,Top=..,Rht=..,Bot=.." and other comma lists. Most methods read required attributes
 * directly, so a missing one throws NullReferenceException and a malformed number throws
 * FormatException or OverflowException; the reco-part readers instead skip absent attributes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using SyvaLor.Results;
using SyvaLor.Types;

namespace SyvaLor
{
    /// <summary>
    /// This functions are an example and will work only for the Simple API call.
    /// </summary>
    public static class OrbocarXmlParser
    {
        /// <summary>
        /// Index-to-bit table: entry n is 2 to the power n, for n from 0 to 21. DetectorIdx2Type
        /// uses it, so index 15 becomes 32768.
        /// </summary>
        static readonly int[] Detector = { 1, 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024, 2048, 4096, 8192, 16384, (1<<15), (1<<16), (1<<17), (1<<18), (1<<19), (1<<20), (1<<21)};

        /// <summary>
        /// Maps a detector bit value, as found in a Detector element's Type attribute, to its
        /// DetectorType. Only these 16 values have entries, so 1, 1024 and bits 18 to 21 are
        /// unknown, and ReadIqaData throws on them.
        /// </summary>
        private static readonly Dictionary<int, DetectorType> Detectors = new Dictionary<int, DetectorType>
                                                                            {
                                                                                {1<<15, DetectorType.CarbonStrip},
                                                                                {512, DetectorType.DogsEar},
                                                                                {1<<13, DetectorType.ExcessiveSpot},
                                                                                {1<<12, DetectorType.FramingError},
                                                                                {1<<14, DetectorType.FrontRear},
                                                                                {128, DetectorType.LongStreaks},
                                                                                {1<<17, DetectorType.MaxCompressedSize},
                                                                                {32, DetectorType.MaxSize},
                                                                                {1<<16, DetectorType.MinCompressedSize},
                                                                                {16, DetectorType.MinSize},
                                                                                {8, DetectorType.PiggyBack},
                                                                                {64, DetectorType.Skew},
                                                                                {4, DetectorType.TooBright},
                                                                                {2, DetectorType.TooDark},
                                                                                {1<<11, DetectorType.TornEdges},
                                                                                {256, DetectorType.UpsideDown},
                                                                            };
        
        /// <summary>
        /// Fills the Payee field from the first PNV_DATA element of the XML text; LoadXml throws
        /// XmlException on malformed text.
        /// </summary>
        internal static void GetXmlPayeeField(EngineResult result, String engineResult)
        {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(engineResult);
                // With no PNV_DATA element the indexer yields null, and the next line throws
                // NullReferenceException.
                XmlNode foundNode = doc.GetElementsByTagName("PNV_DATA")[0];
                result.Fields[FieldType.Payee].Value = foundNode.Attributes["Payee_res"].Value;
                // The payee score comes from match_confidence; grade and flags must be unsigned
                // decimal text.
                result.Fields[FieldType.Payee].Score = Int32.Parse(foundNode.Attributes["match_confidence"].Value);
                result.Fields[FieldType.Payee].Grade= UInt32.Parse(foundNode.Attributes["grade"].Value);
                result.Fields[FieldType.Payee].Flag = UInt32.Parse(foundNode.Attributes["flags"].Value);
                String cord = foundNode.Attributes["sCoordinates"].Value;
                GetAllCords(result, cord, FieldType.Payee);
        }

        /// <summary>
        /// Fills EngineResult fields from every Field element by dispatching on its wintype
        /// attribute. Wintypes not listed below are ignored, and a later Field with the same
        /// wintype overwrites the values of an earlier one.
        /// </summary>
        internal static void GetXmlRegularFields(EngineResult pFullres, String engineResult)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(engineResult);
            XmlNodeList nList = doc.GetElementsByTagName("Field");
            foreach (XmlElement el in nList)
            {
                switch (el.Attributes["wintype"].Value)
                {
                    case "DATE":
                        ReadData(el, FieldType.Date, pFullres);
                        break;
                    case "MICR":
                        ReadData(el, FieldType.Micr, pFullres);
                        break;
                    case "PAYER":
                        ReadPayerData(el, FieldType.Payer, pFullres);
                        break;
                    case "CAR":
                        ReadData(el, FieldType.Car, pFullres);
                        break;
                    case "LEGSUM":
                        // LEGSUM results are stored under FieldType.Lar.
                        ReadData(el, FieldType.Lar, pFullres);
                        break;
                    case "FULL":
                        // The FULL field carries image-quality detector scores rather than a
                        // recognized value.
                        ReadIqaData(el, pFullres);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the serial result from the first Image element: rexp becomes the value, score the
        /// score, grade the grade, and sCoordinates the box.
        /// </summary>
        internal static void GetXmlSerialField(EngineResult result, String engineResult)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(engineResult);
            result.Fields[FieldType.Serial].Value = doc.GetElementsByTagName("Image")[0].Attributes["rexp"].Value;
            // Each attribute is looked up on the first Image element again; a missing attribute
            // throws NullReferenceException.
            result.Fields[FieldType.Serial].Score = Int32.Parse(doc.GetElementsByTagName("Image")[0].Attributes["score"].Value);
            result.Fields[FieldType.Serial].Grade = UInt32.Parse(doc.GetElementsByTagName("Image")[0].Attributes["grade"].Value);
            string cord = doc.GetElementsByTagName("Image")[0].Attributes["sCoordinates"].Value;
            GetAllCords(result, cord, FieldType.Serial);
        }

        /// <summary>
        /// Parses one comma-separated detector configuration string into aiqaDcfg. An empty string
        /// leaves aiqaDcfg unchanged; otherwise at least 11 pieces are needed, or the indexing
        /// throws IndexOutOfRangeException.
        /// </summary>
        internal static void ParseDcnfg(string dcnfg, Results.s_aiqa_detector_cnfg aiqaDcfg)
        {
            if (dcnfg != "")
            {
                // Turning the angle brackets into spaces lets the first and last pieces parse,
                // because both the integer and hex number styles allow surrounding white space;
                // e.g. "<3,0,...,5>" becomes " 3,0,...,5 ".
                var start = dcnfg.Replace('<', ' ');
                dcnfg = start.Replace('>', ' ');
                var splitted = dcnfg.Split(',');
                // The first piece is a hex detector index, e.g. "A" is 10, which DetectorIdx2Type
                // turns into bit 1024.
                int detectorIdxValueHex = Int32.Parse(splitted[0], NumberStyles.HexNumber);
                aiqaDcfg.detector_type = DetectorIdx2Type((uint) detectorIdxValueHex);
                // The processing mode is always set to suspect, whatever the string holds.
                aiqaDcfg.proc_mode = IqaMode.IqaModeSuspect;
                aiqaDcfg.flags = UInt32.Parse(splitted[1]);
                aiqaDcfg.filter.metric_threshold_num = Int32.Parse(splitted[2]);
                aiqaDcfg.filter.metric_threshold1 = Int32.Parse(splitted[3]);
                aiqaDcfg.filter.doctype_filter_mask = Int32.Parse(splitted[4]);
                aiqaDcfg.filter.filter_mask = Int32.Parse(splitted[5]);
                aiqaDcfg.filter.flags = UInt32.Parse(splitted[6]);
                aiqaDcfg.filter.iqa_threshold = Int32.Parse(splitted[7]);
                aiqaDcfg.filter.min_amount_threshold = Int32.Parse(splitted[8]);
                // Pieces 9 and 10 must fit in Int16, or parsing throws OverflowException.
                aiqaDcfg.parameters[0] = Int16.Parse(splitted[9]);
                aiqaDcfg.parameters[1] = Int16.Parse(splitted[10]);
                // Thresholds from piece 11 onward are read only when this count is non-zero. The
                // count itself does not limit how many are read; the array length does.
                if (aiqaDcfg.filter.metric_threshold_num != 0)
                {
                    ReadMetricThresholdString(aiqaDcfg.filter, dcnfg, 11);
                }
            }
        }
                
        /// <summary>
        /// Copies document-level and per-field image-quality results from the XML into aiqaresDoc,
        /// including each field's detectors and their configuration strings.
        /// </summary>
        internal static void ParseIquaResults(s_aiqares_doc aiqaresDoc, XmlDocument doc)
        {
            try
            {
                // Without IQA_total_score the method returns at once and leaves aiqaresDoc
                // untouched.
                if (doc.GetElementsByTagName("Image")[0].Attributes["IQA_total_score"] == null)
                {
                    return;
                }
                aiqaresDoc.score = Int32.Parse(doc.GetElementsByTagName("Image")[0].Attributes["IQA_total_score"].Value);
                aiqaresDoc.doctype = Int32.Parse(doc.GetElementsByTagName("Image")[0].Attributes["doctype"].Value);
                aiqaresDoc.docname = doc.GetElementsByTagName("Image")[0].Attributes["name"].Value;
                // Configuration-level values all come from the first Configuration element.
                aiqaresDoc.aiqadoc.flags = Int32.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["IQA_cnfg_flags"].Value);
                aiqaresDoc.aiqadoc.iqa_field_mask = (IqaField)Int32.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["IQA_field_mask"].Value);
                aiqaresDoc.aiqadoc.iqa_mode = (IqaMode) Int32.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["IQA_mode"].Value);
                aiqaresDoc.aiqadoc.iqa_reco_disabled_mask = (IqaField)Int32.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["IQA_reco_disabled_mode"].Value);
                aiqaresDoc.flags = UInt32.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["IQA_result_flags"].Value);
                aiqaresDoc.num_active_fields = Int32.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["IQA_fields_number"].Value);

                // numFilledFields counts only fields that have detectors, so entries are packed:
                // fields with 2, 0 and 1 detectors land in slots 0 and 1.
                int numFilledFields = 0;
                for (var i = 0; i < aiqaresDoc.num_active_fields; i++)
                {
                    // The i-th Field supplies the name, but the lookups below use the first Field
                    // with that wintype, so duplicate wintypes repeat the first one's data.
                    var field_name = doc.SelectNodes("//Field")[i].Attributes["wintype"].Value;
                    // Per-field values are attributes of the Field's first child node, so that
                    // node must carry IQNAD, IQA_score, field_type, IQACoord, IQKD, IQFFlags and
                    // perf_mode.
                    var field_num_active_detectors = doc.SelectNodes("//Field[@wintype='" + field_name + "']")[0].FirstChild.Attributes["IQNAD"].Value;
                    var detectorsCount = Int32.Parse(field_num_active_detectors);
                    if (detectorsCount != 0)
                    {
                        aiqaresDoc.fields_buf[numFilledFields].num_active_detectors = detectorsCount;
                        aiqaresDoc.fields_buf[numFilledFields].score = Int32.Parse(doc.SelectNodes("//Field[@wintype='" + field_name + "']")[0].FirstChild.Attributes["IQA_score"].Value);
                        // field_type is hex text, unlike the decimal attributes around it.
                        aiqaresDoc.fields_buf[numFilledFields].field_type = (IqaField) (Int32.Parse(doc.SelectNodes("//Field[@wintype='" + field_name + "']")[0].FirstChild.Attributes["field_type"].Value, NumberStyles.HexNumber));
                        GetCords(ref aiqaresDoc.fields_buf[numFilledFields].field_win, doc.SelectNodes("//Field[@wintype='" + field_name + "']")[0].FirstChild.Attributes["IQACoord"].Value);
                        GetKids(aiqaresDoc.fields_buf[numFilledFields].keyers_id, doc.SelectNodes("//Field[@wintype='" + field_name + "']")[0].FirstChild.Attributes["IQKD"].Value);
                        aiqaresDoc.fields_buf[numFilledFields].flags = UInt32.Parse(doc.SelectNodes("//Field[@wintype='" + field_name + "']")[0].FirstChild.Attributes["IQFFlags"].Value);
                        // The type, detector count and performance mode are mirrored into
                        // aiqadoc's field buffer at the same slot.
                        aiqaresDoc.aiqadoc.fields_buf[numFilledFields].field_type = aiqaresDoc.fields_buf[numFilledFields].field_type;
                        aiqaresDoc.aiqadoc.fields_buf[numFilledFields].num_active_detectors = detectorsCount;
                        aiqaresDoc.aiqadoc.fields_buf[numFilledFields].perf_mode = (IqaPerformanceMode)(Int32.Parse(doc.SelectNodes("//Field[@wintype='" + field_name + "']")[0].FirstChild.Attributes["perf_mode"].Value));

                        for (var j = 0; j < detectorsCount; j++)
                        {
                            // Detectors are matched by position j among the field's
                            // IQA_Results/Detectors/Detector nodes, so there must be at least
                            // IQNAD of them.
                            aiqaresDoc.fields_buf[numFilledFields].detectors_buf[j].flags = UInt32.Parse(doc.SelectNodes("//Field[@wintype='" + field_name + "']/IQA_Results/Detectors/Detector")[j].Attributes["DetF"].Value);
                            var metricResultNum = Int32.Parse(doc.SelectNodes("//Field[@wintype='" + field_name + "']/IQA_Results/Detectors/Detector")[j].Attributes["MRN"].Value);
                            aiqaresDoc.fields_buf[numFilledFields].detectors_buf[j].metric_result_num = metricResultNum;
                            // Metric values are parsed only when MRN is positive.
                            if (metricResultNum > 0)
                            {
                                GetMetrics(aiqaresDoc.fields_buf[numFilledFields].detectors_buf[j].metric_values, doc.SelectNodes("//Field[@wintype='" + field_name + "']/IQA_Results/Detectors/Detector")[j].Attributes["IQMD"].Value);
                            }
                            aiqaresDoc.fields_buf[numFilledFields].detectors_buf[j].metric_result = Int32.Parse(doc.SelectNodes("//Field[@wintype='" + field_name + "']/IQA_Results/Detectors/Detector")[j].Attributes["MIR"].Value);
                            aiqaresDoc.fields_buf[numFilledFields].detectors_buf[j].score = Int32.Parse(doc.SelectNodes("//Field[@wintype='" + field_name + "']/IQA_Results/Detectors/Detector")[j].Attributes["Score"].Value);
                            aiqaresDoc.fields_buf[numFilledFields].detectors_buf[j].status = UInt32.Parse(doc.SelectNodes("//Field[@wintype='" + field_name + "']/IQA_Results/Detectors/Detector")[j].Attributes["Status"].Value);
                            aiqaresDoc.fields_buf[numFilledFields].detectors_buf[j].detector_type = Int32.Parse(doc.SelectNodes("//Field[@wintype='" + field_name + "']/IQA_Results/Detectors/Detector")[j].Attributes["Type"].Value);
                            string dcnfg = doc.SelectNodes("//Field[@wintype='" + field_name + "']/IQA_Results/Detectors/Detector")[j].Attributes["Dcnfg"].Value;
                            // Each detector's Dcnfg string fills the config slot with the same
                            // field and detector index in aiqadoc.
                            ParseDcnfg(dcnfg, aiqaresDoc.aiqadoc.fields_buf[numFilledFields].detectors_buf[j]);
                        }
                        numFilledFields++;
                    }
                }
            }
            catch (Exception)
            {
                // On any failure, the value 128 is OR-ed into the result flags before the
                // exception is rethrown, so the caller gets both the mark and the exception.
                aiqaresDoc.flags |= 128u;
                throw;
            }
        }

        /// <summary>
        /// Copies payee-verification results and image details into ppayResult.
        /// </summary>
        internal static void ParsePnvResults(s_ppay_result ppayResult, XmlDocument doc)
        {
            // XmlNodeList's indexer returns null when there is no PNV_DATA element, so such
            // documents leave ppayResult untouched.
            if (doc.GetElementsByTagName("PNV_DATA")[0] == null)
            {
                return;
            }
            // Once PNV_DATA exists, the first Image element must carry name, doctype, format and
            // dpi, or this throws.
            ppayResult.docname = doc.GetElementsByTagName("Image")[0].Attributes["name"].Value;
            ppayResult.doctype = UInt16.Parse(doc.GetElementsByTagName("Image")[0].Attributes["doctype"].Value);
            ppayResult.imgformat = UInt16.Parse(doc.GetElementsByTagName("Image")[0].Attributes["format"].Value);
            ppayResult.dpi = UInt16.Parse(doc.GetElementsByTagName("Image")[0].Attributes["dpi"].Value);

            ppayResult.payee = doc.GetElementsByTagName("PNV_DATA")[0].Attributes["Payee_res"].Value;
            ppayResult.accept = Int32.Parse(doc.GetElementsByTagName("PNV_DATA")[0].Attributes["accept"].Value);
            ppayResult.m_ref = doc.GetElementsByTagName("PNV_DATA")[0].Attributes["Reference"].Value;
            ppayResult.match_threshold = Int32.Parse(doc.GetElementsByTagName("PNV_DATA")[0].Attributes["match_threshold"].Value);
            ppayResult.fraud_threshold = Int32.Parse(doc.GetElementsByTagName("PNV_DATA")[0].Attributes["fraud_threshold"].Value);
            ppayResult.match_confidence = Int32.Parse(doc.GetElementsByTagName("PNV_DATA")[0].Attributes["match_confidence"].Value);
            ppayResult.fraud_confidence = Int32.Parse(doc.GetElementsByTagName("PNV_DATA")[0].Attributes["fraud_confidence"].Value);
            ppayResult.lockscore = UInt16.Parse(doc.GetElementsByTagName("PNV_DATA")[0].Attributes["lockscore"].Value);
            // engnmask and flags are parsed as decimal here, unlike the hex engnmask of the reco
            // parts.
            ppayResult.engnmask = UInt64.Parse(doc.GetElementsByTagName("PNV_DATA")[0].Attributes["engnmask"].Value);
            ppayResult.flags = UInt64.Parse(doc.GetElementsByTagName("PNV_DATA")[0].Attributes["flags"].Value);
            // float.Parse uses the current culture, so the decimal separator it expects depends on
            // the thread's culture.
            ppayResult.payee_score = float.Parse(doc.GetElementsByTagName("PNV_DATA")[0].Attributes["payee_score"].Value);
            ppayResult.grade = UInt32.Parse(doc.GetElementsByTagName("PNV_DATA")[0].Attributes["grade"].Value);
            GetCords(ref ppayResult.win, doc.GetElementsByTagName("PNV_DATA")[0].Attributes["sCoordinates"].Value);
        }
        
        /// <summary>
        /// Fills buf[i] and nameBuf[i] from the first Reco_Results child of the i-th Field element.
        /// </summary>
        internal static void ParseRecoPart(s_advres[] buf, string[] nameBuf, XmlDocument doc, int i, string name)
        {
            // When the document has fewer than i+1 Field elements, the indexer gives null and
            // nothing is changed.
            var field = doc.SelectNodes("//Field")[i];
            if (field == null)
            {
                return;
            }
            var recoNodes = field.SelectNodes("Reco_Results");
            var part = recoNodes[0];
            if (part == null)
            {
                return;
            }

            // Every attribute below is optional: an absent one leaves the existing value in
            // buf[i].
            if (part.Attributes["fname"] != null)
            {
                nameBuf[i] = part.Attributes["fname"].Value;
            }
            if (part.Attributes["Car_score"] != null)
            {
                // The score comes from Car_score here, while the single-image variant reads score.
                buf[i].score = float.Parse(part.Attributes["Car_score"].Value);
            }
            if (part.Attributes["bpp"] != null)
            {
                buf[i].bpp = UInt16.Parse(part.Attributes["bpp"].Value);
            }
            if (part.Attributes["imgquality"] != null)
            {
                buf[i].imgquality = UInt16.Parse(part.Attributes["imgquality"].Value);
            }
            if (part.Attributes["engnmask"] != null)
            {
                // engnmask is hex without a 0x prefix, e.g. "1F" gives 31.
                buf[i].engnmask = UInt32.Parse(part.Attributes["engnmask"].Value, NumberStyles.AllowHexSpecifier);
            }
            if (part.Attributes["flags"] != null)
            {
                buf[i].flags = UInt32.Parse(part.Attributes["flags"].Value);
            }
            if (part.Attributes["grade"] != null)
            {
                buf[i].grade = UInt32.Parse(part.Attributes["grade"].Value);
            }
            if (part.Attributes["imgalign"] != null)
            {
                buf[i].imgalign = UInt16.Parse(part.Attributes["imgalign"].Value);
            }
            if (part.Attributes["imgorient"] != null)
            {
                buf[i].imgorient = UInt16.Parse(part.Attributes["imgorient"].Value);
            }
            if (part.Attributes["lockscore"] != null)
            {
                buf[i].lockscore = UInt16.Parse(part.Attributes["lockscore"].Value);
            }
            if (part.Attributes["ptime"] != null)
            {
                buf[i].ptime = Int32.Parse(part.Attributes["ptime"].Value);
            }
            if (part.Attributes["ref"] != null)
            {
                buf[i].m_ref = part.Attributes["ref"].Value;
            }
            if (part.Attributes["rexp"] != null)
            {
                buf[i].rexp = part.Attributes["rexp"].Value;
            }
            if (part.Attributes["sCoordinates"] != null)
            {
                GetCords(ref buf[i].win, part.Attributes["sCoordinates"].Value);
            }
            if (part.Attributes["winorient"] != null)
            {
                buf[i].winorient = UInt16.Parse(part.Attributes["winorient"].Value);
            }
            if (part.Attributes["reserved"] != null)
            {
                buf[i].reserved = part.Attributes["reserved"].Value;
            }
            // The empty defaults make Filladvres fill nothing when Cmap or Cdt is absent.
            var cmap = "";
            var cbuf = "";
            if (part.Attributes["Cmap"] != null)
            {
                cmap = part.Attributes["Cmap"].Value;
            }
            if (part.Attributes["Cdt"] != null)
            {
                cbuf = part.Attributes["Cdt"].Value;
            }
            Filladvres(buf[i], cmap, cbuf);
        }

        /// <summary>
        /// Does the same as ParseRecoPart for a single-field document, reading the attributes from
        /// the root element.
        /// </summary>
        internal static void ParseSingleRecoPart(s_advres[] buf, string[] nameBuf, XmlDocument doc, int i, string name)
        {
            // Evaluated from the document node, "Image" matches only a root element named Image.
            var recoNodes = doc.SelectNodes("Image");
            var part = recoNodes[0];
            if (part == null)
            {
                return;
            }
            if (part.Attributes["fname"] != null)
            {
                nameBuf[i] = part.Attributes["fname"].Value;
            }
            if (part.Attributes["score"] != null)
            {
                // The score comes from the plain score attribute.
                buf[i].score = float.Parse(part.Attributes["score"].Value);
            }
            if (part.Attributes["bpp"] != null)
            {
                buf[i].bpp = UInt16.Parse(part.Attributes["bpp"].Value);
            }
            if (part.Attributes["imgquality"] != null)
            {
                buf[i].imgquality = UInt16.Parse(part.Attributes["imgquality"].Value);
            }
            if (part.Attributes["engnmask"] != null)
            {
                buf[i].engnmask = UInt32.Parse(part.Attributes["engnmask"].Value, NumberStyles.AllowHexSpecifier);
            }
            if (part.Attributes["flags"] != null)
            {
                buf[i].flags = UInt32.Parse(part.Attributes["flags"].Value);
            }
            if (part.Attributes["grade"] != null)
            {
                buf[i].grade = UInt32.Parse(part.Attributes["grade"].Value);
            }
            if (part.Attributes["imgalign"] != null)
            {
                buf[i].imgalign = UInt16.Parse(part.Attributes["imgalign"].Value);
            }
            if (part.Attributes["imgorient"] != null)
            {
                buf[i].imgorient = UInt16.Parse(part.Attributes["imgorient"].Value);
            }
            if (part.Attributes["lockscore"] != null)
            {
                buf[i].lockscore = UInt16.Parse(part.Attributes["lockscore"].Value);
            }
            if (part.Attributes["ptime"] != null)
            {
                buf[i].ptime = Int32.Parse(part.Attributes["ptime"].Value);
            }
            if (part.Attributes["ref"] != null)
            {
                buf[i].m_ref = part.Attributes["ref"].Value;
            }
            if (part.Attributes["rexp"] != null)
            {
                buf[i].rexp = part.Attributes["rexp"].Value;
            }
            if (part.Attributes["sCoordinates"] != null)
            {
                GetCords(ref buf[i].win, part.Attributes["sCoordinates"].Value);
            }
            if (part.Attributes["winorient"] != null)
            {
                buf[i].winorient = UInt16.Parse(part.Attributes["winorient"].Value);
            }
            if (part.Attributes["reserved"] != null)
            {
                buf[i].reserved = part.Attributes["reserved"].Value;
            }
            var cmap = "";
            var cbuf = "";
            if (part.Attributes["Cmap"] != null)
            {
                cmap = part.Attributes["Cmap"].Value;
            }
            if (part.Attributes["Cdt"] != null)
            {
                cbuf = part.Attributes["Cdt"].Value;
            }
            Filladvres(buf[i], cmap, cbuf);
        }

        /// <summary>
        /// Builds one s_advres entry and one name slot per recognized field, taking the count from
        /// the Configuration element.
        /// </summary>
        internal static void PopulateAdv(out Int32 numFields, XmlDocument doc, out s_advres[] buf, out String[] nameBuf)
        {
            numFields = 0;
            // Without reco_fields_number the count stays 0 and both arrays come back empty; a
            // document with no Configuration element throws NullReferenceException.
            if (doc.GetElementsByTagName("Configuration")[0].Attributes["reco_fields_number"] != null)
            {
                numFields = Int32.Parse(doc.GetElementsByTagName("Configuration")[0].Attributes["reco_fields_number"].Value);
            }
            buf = new s_advres[numFields];
            nameBuf = new String[numFields];
            for (var i = 0; i < numFields; i++)
            {
                // Each entry starts with the image-level name, dpi, format and doctype, which all
                // fields share.
                buf[i] = new s_advres
                             {
                                 docname = doc.GetElementsByTagName("Image")[0].Attributes["name"].Value,
                                 dpi = UInt16.Parse(doc.GetElementsByTagName("Image")[0].Attributes["dpi"].Value),
                                 imgformat = UInt16.Parse(doc.GetElementsByTagName("Image")[0].Attributes["format"].Value),
                                 doctype = UInt16.Parse(doc.GetElementsByTagName("Image")[0].Attributes["doctype"].Value)
                             };
                var name = doc.SelectNodes("//Field")[i].Attributes["wintype"].Value;

                // The numeric wt attribute, not the wintype name, becomes the entry's wintype.
                buf[i].wintype = UInt16.Parse(doc.SelectNodes("//Field")[i].Attributes["wt"].Value);
                // Index i ties together the buf entry, the name slot and the Field element, so the
                // i-th Field fills the i-th entry.
                ParseRecoPart(buf, nameBuf, doc, i, name);
            }
            
        }
        /// <summary>
        /// Builds a one-entry buffer for a document whose root Image element describes a single
        /// field.
        /// </summary>
        internal static void PopulateSingleAdv(out Int32 numFields, XmlDocument doc, out s_advres[] buf, out String[] nameBuf)
        {
            numFields = 1;
            buf = new s_advres[numFields];
            nameBuf = new String[numFields];

            // Translates a wintype name into the numeric window type stored in s_advres.
            var mapping = new Dictionary<string, int>
                                {
                                    {"CAR", 0},
                                    {"LEGSUM", 1},
                                    {"DATE", 2},
                                    {"DIGITS_ONLY", 3},
                                    {"MICR", 4},
                                    {"AMOUNT_DECIMAL", 5},
                                    {"ALNUM", 6}, 
                                    {"MICR_REF", 7}, 
                                    {"TARGET_TEXT", 8},
                                    {"PAYER_DETAILS", 9}, 
                                    {"PAYEE", 11}, 
                                    {"SIGNATURE", 12}, 
                                    {"SERIAL", 13}, 
                                    {"ACCOUNT", 14},
                                    {"AMOUNT_VERIFICATION", 15}, 
                                    {"IQ_TEST", 16},
                                    {"IQA", 17}, 
                                    {"FULL", 18}, 
                                    {"PAYEE_VERIFICATION", 19}
                                };
            for (var i = 0; i < numFields; i++)
            {
                // The document name is read from a docname attribute here, not from name as in
                // PopulateAdv.
                buf[i] = new s_advres
                             {
                                 docname = doc.GetElementsByTagName("Image")[0].Attributes["docname"].Value,
                                 doctype = UInt16.Parse(doc.GetElementsByTagName("Image")[0].Attributes["doctype"].Value)
                             };
                var name = doc.GetElementsByTagName("Image")[0].Attributes["wintype"].Value;
                String wType = doc.GetElementsByTagName("Image")[0].Attributes["wintype"].Value;
                // SINGLE returns the pair whose key matches, e.g. "SERIAL" gives 13. An unknown
                // wintype makes SingleOrDefault return a default pair whose Value is 0, so it is
                // stored like CAR.
                buf[i].wintype = (UInt16)mapping.Where(a => a.Key == wType).SingleOrDefault().Value;
                ParseSingleRecoPart(buf, nameBuf, doc, i, name);
            }
        }

        /// <summary>
        /// Copies rexp, Car_score, grade and sCoordinates from the element's first Reco_Results
        /// child into the given field; all four must be present.
        /// </summary>
        internal static void ReadData(XmlElement el, FieldType fieldType, EngineResult pFullres)
        {
            pFullres.Fields[fieldType].Value = el.SelectNodes("Reco_Results")[0].Attributes["rexp"].Value;
            pFullres.Fields[fieldType].Score = Int32.Parse(el.SelectNodes("Reco_Results")[0].Attributes["Car_score"].Value);
            pFullres.Fields[fieldType].Grade = UInt32.Parse(el.SelectNodes("Reco_Results")[0].Attributes["grade"].Value);
            String cord = el.SelectNodes("Reco_Results")[0].Attributes["sCoordinates"].Value;
            GetAllCords(pFullres, cord, fieldType);
        }
        /// <summary>
        /// Stores each detector's Score under its DetectorType. Single throws
        /// InvalidOperationException for a Type missing from Detectors, e.g. 1024.
        /// </summary>
        internal static void ReadIqaData(XmlElement el, EngineResult pFullres)
        {
            foreach (XmlNode node in el.SelectNodes("IQA_Results/Detectors/Detector"))
            {
                int detector = Int32.Parse(node.Attributes["Type"].Value);
                DetectorType pDet = Detectors.Single(d => d.Key == detector).Value;
                pFullres.Detectors[pDet] = Int32.Parse(node.Attributes["Score"].Value);
            }
        }
        /// <summary>
        /// Copies comma pieces from startIndex onward into metric_thresholds. It stops at the end
        /// of the string or when the array is full, so with a 3-slot array, pieces 11 to 15 fill
        /// only slots 0 to 2.
        /// </summary>
        internal static int ReadMetricThresholdString(s_aiqa_filter filterCnfg, string buffer, int startIndex)
        {
                int numMetrics = 0;
                string dcnfg = buffer;
                string[] split = dcnfg.Split(',');
                for (int i = startIndex; i < split.Length && numMetrics < filterCnfg.metric_thresholds.Length; i++)
                {
                    filterCnfg.metric_thresholds[numMetrics++] = Int16.Parse(split[i]);
                }
	        return 0;
        }
        /// <summary>
        /// Stores the payer attributes as one joined string, together with the overall score and
        /// box.
        /// </summary>
        internal static void ReadPayerData(XmlElement el, FieldType fieldType, EngineResult pFullres)
        {
            if (el == null)
            {
                return;
            }
            // The leading // makes the search cover the whole document, so the first Payer_Fields
            // anywhere is used, not one under el. Its attributes are joined as name;value; pairs,
            // e.g. a="1" b="x" gives "a;1;b;x;".
            var attrString = el.SelectNodes("//Payer_Fields")[0].Attributes.Cast<XmlAttribute>().Aggregate("", (current, g) => current + (g.Name + ";" + g.Value + ";"));
            pFullres.Fields[fieldType].Value = attrString;
            // The score comes from overall_score; unlike ReadData, no grade is read.
            pFullres.Fields[fieldType].Score = Int32.Parse(el.SelectNodes("Reco_Results")[0].Attributes["overall_score"].Value);
            String cord = el.SelectNodes("Reco_Results")[0].Attributes["sCoordinates"].Value;
            GetAllCords(pFullres, cord, fieldType);
        }
        /// <summary>
        /// Looks up the bit for a detector index in Detector; indexes 22 and above give 0.
        /// </summary>
        private static Int32 DetectorIdx2Type(UInt32 detectorIdx)
        {
            return detectorIdx < Detector.Count() ? Detector[detectorIdx] : 0;
        }
        
        /// <summary>
        /// Fills the character map and per-character results of one s_advres from the Cmap and Cdt
        /// attribute texts.
        /// </summary>
        private static void Filladvres(s_advres res, String cmap, String cbuf)
        {
            // "Long" and the empty string both mean no character map. Otherwise each comma piece
            // becomes one cmap entry, so more pieces than cmap slots throws
            // IndexOutOfRangeException.
            if (cmap != "Long" && cmap != "")
            {
                var cmap_arr = cmap.Split(',');
                for (var i = 0; i < cmap_arr.Length; i++)
                {
                    res.cmap[i] = Int16.Parse(cmap_arr[i]);
                }
            }
            // "Long" means no character data. An empty string also yields none, because splitting
            // it gives a single piece and the loop starts at 1.
            if (cbuf == "Long")
            {
                return;
            }

            // Each character record starts with '<', and any text before the first '<' is skipped.
            var cd = cbuf.Split('<');
            for (var i = 1; i < cd.Length; i++)
            {
                // Dropping the last character removes the record's closing bracket, e.g.
                // "A,95,10,20,30,40,0>" becomes "A,95,10,20,30,40,0".
                var tmp = cd[i].Substring(0, cd[i].Length - 1);
                string[] arrzero;
                // A record for the comma character itself begins with two commas, so a plain split
                // would misalign it. The comma goes in slot 0 and the rest, from index 2, fills
                // slots 1 to 6: ",,80,1,2,3,4,0" gives ",", "80", "1", "2", "3", "4", "0".
                if (tmp.StartsWith(","))
                {
                    arrzero = new string[7];
                    arrzero[0] = ",";
                    var sp = tmp.Substring(2);
                    var split = sp.Split(',');
                    split.CopyTo(arrzero, 1);
                }
                else
                {
                    arrzero = tmp.Split(',');
                }
                // Record k fills cbuf[k-1] in the order character, score, left, top, right,
                // bottom, flags. A first piece that is not exactly one character makes char.Parse
                // throw FormatException.
                res.cbuf[i - 1].value = char.Parse(arrzero[0]);
                res.cbuf[i - 1].score = float.Parse(arrzero[1]);
                res.cbuf[i - 1].win.Left = Int32.Parse(arrzero[2]);
                res.cbuf[i - 1].win.Top = Int32.Parse(arrzero[3]);
                res.cbuf[i - 1].win.Right = Int32.Parse(arrzero[4]);
                res.cbuf[i - 1].win.Bottom = Int32.Parse(arrzero[5]);
                res.cbuf[i - 1].flags = UInt16.Parse(arrzero[6]);
            }

        }

        /// <summary>
        /// Parses comma-separated Key=value pairs into the field's box: "Lft=10, Top=20, Rht=110,
        /// Bot=60" sets X1=10, Y1=20, X2=110, Y2=60. Other keys are ignored, and coordinates absent
        /// from the string keep their old values.
        /// </summary>
        private static void GetAllCords(EngineResult result, String cord, FieldType pType)
        {
            String[] splitted = cord.Split(',');
            for (int i = 0; i < splitted.Length; i++)
            {
                // Trimming lets pairs be separated by ", " as well as ",".
                splitted[i] = splitted[i].Trim();
                String[] key = splitted[i].Split('=');
                switch (key[0])
                {
                    case "Bot":
                        result.Fields[pType].Y2 = Int32.Parse(key[1]);
                        break;
                    case "Lft":
                        result.Fields[pType].X1 = Int32.Parse(key[1]);
                        break;
                    case "Rht":
                        result.Fields[pType].X2 = Int32.Parse(key[1]);
                        break;
                    case "Top":
                        result.Fields[pType].Y1 = Int32.Parse(key[1]);
                        break;
                }
            }
        }

        /// <summary>
        /// Parses the same way as GetAllCords but into a Rect; passing it by ref lets the method
        /// write into the caller's storage, such as buf[i].win.
        /// </summary>
        private static void GetCords(ref Rect result, String cord)
        {
            String[] splitted = cord.Split(',');

            for (int i = 0; i < splitted.Length; i++)
            {
                splitted[i] = splitted[i].Trim();
                String[] key = splitted[i].Split('=');
                switch (key[0])
                {
                    case "Bot":
                        result.Bottom = Int32.Parse(key[1]);
                        break;
                    case "Lft":
                        result.Left = Int32.Parse(key[1]);
                        break;
                    case "Rht":
                        result.Right = Int32.Parse(key[1]);
                        break;
                    case "Top":
                        result.Top = Int32.Parse(key[1]);
                        break;
                }
            }
        }
        /// <summary>
        /// Reads the number after '=' in each comma piece into arr in order, skipping the last
        /// piece: "K1=5,K2=7," gives arr[0]=5 and arr[1]=7, and the empty tail is never read.
        /// </summary>
        private static void GetKids(int[] arr, String kids)
        {
            String[] splitted = kids.Split(',');
            for (int i = 0; i < splitted.Length - 1; i++)
            {
                splitted[i] = splitted[i].Trim();
                String[] key = splitted[i].Split('=');
                arr[i] = Int32.Parse(key[1]);
            }
        }

        /// <summary>
        /// Skips the first comma piece and stores the rest starting at vals[0], so "3,10,20,30"
        /// gives 10, 20, 30.
        /// </summary>
        private static void GetMetrics(Int16[] vals, String metr)
        {
            String[] splitted = metr.Split(',');

            for (int i = 1; i < splitted.Length; i++)
            {
                vals[i - 1] = Int16.Parse(splitted[i]);
            }
        }
    }
}
