/*
 * Copies the image-quality configuration between the array-based public classes and the Sequential
 * classes whose arrays are written out as numbered fields. The Sequential form has no arrays, so
 * each array element is reached by reflection, with the field name built from the index
 * ("detectors_buf3", "fields_buf0"). The document conversion calls the field conversion once for
 * each field entry, so copying a document also copies every detector of every field.
 * GetFunctionNameByCode maps a result-function code to its exported function name and throws for
 * any code it does not list.
 */
using System;
using SyvaLor.Results;
using SyvaLor.Types;

namespace SyvaLor
{
    /// <summary>
    /// Copies the AIQA configuration between its public and interop forms and names the result functions (moved from DalriDor.Orbocar).
    /// </summary>
    internal static class OrbocarConvertHelper
    {
        /// <summary>
        /// The loop length comes from the source array, so it may hold at most eight detectors, the
        /// number of numbered fields on the target. A ninth index finds no field, GetField returns
        /// null and the call fails.
        /// </summary>
        internal static void Convert_s_aiqa_field_cnfg(s_aiqa_field_cnfg from, inner_s_aiqa_field_cnfg to)
        {
            for (int i = 0; i < from.detectors_buf.Length; i++)
            {
                // The detector object itself is stored, not a copy, so afterwards both
                // configurations share the same detector instances.
                to.GetType().GetField("detectors_buf" + i.ToString()).SetValue(to, from.detectors_buf[i]);
            }
            to.field_type = from.field_type;
            to.flags = from.flags;
            to.high_amount_threshold = from.high_amount_threshold;
            to.micr_exp = from.micr_exp;
            to.num_active_detectors = from.num_active_detectors;
            to.perf_mode = from.perf_mode;
            to.reserved = from.reserved;
        }

        /// <summary>
        /// This direction loops over the target's array of eight. Each slot is replaced by the
        /// detector object read from the matching numbered field.
        /// </summary>
        internal static void Convert_s_aiqa_field_cnfg(inner_s_aiqa_field_cnfg from, s_aiqa_field_cnfg to)
        {
            for (int i = 0; i < to.detectors_buf.Length; i++)
            {
                // The cast is needed because reflection returns object. As in the other direction,
                // the instance is shared, not cloned.
                to.detectors_buf[i] = (s_aiqa_detector_cnfg)from.GetType().GetField("detectors_buf" + i.ToString()).GetValue(from);
            }
            to.field_type = from.field_type;
            to.flags = from.flags;
            to.high_amount_threshold = from.high_amount_threshold;
            to.micr_exp = from.micr_exp;
            to.num_active_detectors = from.num_active_detectors;
            to.perf_mode = from.perf_mode;
            to.reserved = from.reserved;
        }

        /// <summary>
        /// The four inner field objects already on the target are filled in place rather than
        /// replaced, so they must be non-null. inner_s_aiqadoc_cnfg creates all four when it is
        /// constructed.
        /// </summary>
        internal static void Convert_s_aiqadoc_cnfg(s_aiqadoc_cnfg from, inner_s_aiqadoc_cnfg to)
        {
            for (int i = 0; i < from.fields_buf.Length; i++)
            {
                var field = to.GetType().GetField("fields_buf" + i.ToString());
                var fields_buf = field.GetValue(to);                
                // Writing into the existing object is enough, and no SetValue is needed, because
                // inner_s_aiqa_field_cnfg is a class and the reference points at the target's own
                // field.
                Convert_s_aiqa_field_cnfg(from.fields_buf[i], (inner_s_aiqa_field_cnfg)fields_buf);
            }
            to.doctype = from.doctype;
            to.flags = from.flags;
            to.iqa_field_mask = from.iqa_field_mask;
            to.iqa_mode = from.iqa_mode;
            to.iqa_reco_disabled_mask = from.iqa_reco_disabled_mask;
            to.reserved = from.reserved;
        }

        internal static void Convert_s_aiqadoc_cnfg(inner_s_aiqadoc_cnfg from, s_aiqadoc_cnfg to)
        {
            for (int i = 0; i < to.fields_buf.Length; i++)
            {
                // The target's fields_buf slots must already hold objects; NewArray fills all four
                // when s_aiqadoc_cnfg is constructed.
                Convert_s_aiqa_field_cnfg((inner_s_aiqa_field_cnfg)from.GetType().GetField("fields_buf" + i.ToString()).GetValue(from), to.fields_buf[i]);
            }
            to.doctype = from.doctype;
            to.flags = from.flags;
            to.iqa_field_mask = from.iqa_field_mask;
            to.iqa_mode = from.iqa_mode;
            to.iqa_reco_disabled_mask = from.iqa_reco_disabled_mask;
            to.reserved = from.reserved;
        }

        /// <summary>
        /// Returns the exported name for the code. Any code outside the seven cases ends in the
        /// default branch and throws.
        /// </summary>
        internal static string GetFunctionNameByCode(MultiResultFunctions multiResultFunctions)
        {
            string str = string.Empty;
            switch (multiResultFunctions)
            {

                case MultiResultFunctions.IcrRecv:
                    str = "orbocar_icr_recv";
                    break;
                case MultiResultFunctions.PPayRecv:
                    str = "orbocar_ppay_recv";
                    break;
                case MultiResultFunctions.AiqaAdv:
                    str = "orbocar_aiqa_adv_multi_recv";
                    break;
                case MultiResultFunctions.AdvRecv:
                    str = "orbocar_adv_recv";
                    break;
                case MultiResultFunctions.AiqaRecv:
                    str = "orbocar_aiqa_multi_recv";
                    break;
                case MultiResultFunctions.AdvMultiRecv:
                    str = "orbocar_adv_multi_recv";
                    break;
                case MultiResultFunctions.OrbocarAdvMicr:
                    str = "orbocar_adv_micr";
                    break;

                default:
                    {
                        // The message carries the numeric code, so an unknown value can still be
                        // identified from the log.
                        throw new EltalinCarException(string.Format("Orbocar::GetFunctionNameByCode, multiResultFunctions = {0}", (int)multiResultFunctions));
                    }

            }

            return str;
        }
    }
}
