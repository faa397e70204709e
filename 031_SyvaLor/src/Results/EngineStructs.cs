/*
 * Declares the managed and interop records exchanged with the recognition engine. Types marked
 * Sequential are marshalled in field order, so adding, removing or reordering a field changes the
 * native layout. Types without a layout attribute carry no layout guarantee. The image-quality
 * configuration exists twice: array-based classes for callers, and inner_ classes that spell each
 * array out as numbered fields, which OrbocarConvertHelper copies between by reflection. NewArray
 * fills every array slot with a new instance, so nested configurations and results never start
 * with null entries.
 */
using System;
using System.Runtime.InteropServices;
using SyvaLor.Types;

namespace SyvaLor.Results
{
    /// <summary>
    /// Interop forms of the engine's records. Classes marked Sequential go to orbocapi by pointer;
    /// their field order must match the native declarations.
    /// </summary>
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
        /// <summary>
        /// The lower-case properties are read-only views of the same four fields.
        /// </summary>
        public int left { get { return Left; } }
        public int top { get { return Top; } }
        public int right { get { return Right; } }
        public int bottom { get { return Bottom; } }
    }

    /// <summary>One recognised field of a document, as parsed from the result XML.</summary>
    public class s_advres
    {
        public string docname;
        public UInt16 dpi;
        public UInt16 imgformat;
        public UInt16 doctype;
        public UInt16 wintype;
        public float score;
        public UInt16 bpp;
        public UInt16 imgquality;
        public UInt32 engnmask;
        public UInt32 flags;
        public UInt32 grade;
        public UInt16 imgalign;
        public UInt16 imgorient;
        public UInt16 lockscore;
        public Int32 ptime;
        public string m_ref;
        public string rexp;
        public Rect win;
        public UInt16 winorient;
        public string reserved;
        /// <summary>
        /// Both buffers are allocated for every instance: 1024 entries for cmap and 64 for cbuf.
        /// </summary>
        public Int16[] cmap = new Int16[1024];
        public s_icrchar[] cbuf = new s_icrchar[64];
    }

    /// <summary>The part of s_advres that orbocar_adv_micr and orbocar_adv_to_payer read.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct s_advres_api
    {
        /// <summary>
        /// ByValTStr with SizeConst 64 reserves 64 inline bytes, terminator included, so at most 63
        /// characters reach native code and longer text is cut off.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string docname;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string rexp;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string m_ref;
        /// <summary>
        /// The reserved text gets a 1024-byte inline buffer, which keeps the same one-terminator
        /// limit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string reserved;
        public UInt16 wintype;
        public UInt16 doctype;
        public float score;
        public UInt32 flags;
        public UInt32 grade;

        /// <summary>
        /// Copies only the subset that the native reader uses. Pixel maps, character buffers and
        /// the window rectangle are left out.
        /// </summary>
        public s_advres_api(s_advres res)
        {
            docname = res.docname;
            rexp = res.rexp;
            m_ref = res.m_ref;
            reserved = res.reserved;
            wintype = res.wintype;
            doctype = res.doctype;
            score = res.score;
            flags = res.flags;
            grade = res.grade;
        }
    }

    /// <summary>A recognition window; arrays of it are laid out back to back for orbocar_icr_send.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
    public struct s_recowin
    {
        public UInt16 origin;
        public UInt16 start_pixel;
        public UInt16 num_pixels;
        public UInt16 start_scan;
        public UInt16 num_scans;
        public UInt16 orient;
        /// <summary>
        /// reference takes 32 inline bytes. With Pack 4 the whole window is 48 bytes, the stride
        /// that OrbocarHelper uses.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string reference;
        public UInt16 wintype;
        public UInt16 winflags;
    }

    /// <summary>The engine's recognition document, in the layout Syrinex.Direct's IxvivikRecodoc also gives it.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
    public class s_recodoc
    {
        public UInt32 imglen;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string docname;
        public UInt16 dpi;
        public UInt16 nrows;
        public UInt16 ncols;
        public UInt16 doctype;
        public UInt16 docalign;
        public UInt16 imgorient;
        public UInt16 imgformat;
        public UInt16 flags;
        public UInt16 num_wins;
        /// <summary>
        /// Points at num_wins windows laid out back to back. The block belongs to the caller and is
        /// released by OrbocarHelper.FreeRecodoc.
        /// </summary>
        public IntPtr win;
        /// <summary>
        /// The helpers never set p, so it stays IntPtr.Zero.
        /// </summary>
        public IntPtr p;
        /// <summary>
        /// Without a MarshalAs attribute this string is marshalled as a pointer to an ANSI string,
        /// not as an inline buffer.
        /// </summary>
        public string img;
        /// <summary>
        /// fmask is inline like docname, 32 bytes, so it holds at most 31 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string fmask;
    }

    /// <summary>
    /// None of these string fields has a MarshalAs attribute, so each is passed as a pointer to an
    /// ANSI string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class s_ppay_params
    {
        public string batch_id;
        public string docname;
        public int doctype;
        public UInt32 flags;
        public string img;
        public UInt32 imglen;
        public string issued_name;
        public string scan_name;
        public int thresh;
    }

    /// <summary>
    /// No layout attribute. engnmask and flags are 64-bit here, while the fields of the same name
    /// in s_advres are 32-bit.
    /// </summary>
    public class s_ppay_result
    {
        public string docname;
        public UInt16 doctype;
        public UInt16 imgformat;
        public UInt16 dpi;
        public string payee;
        public int accept;
        public string m_ref;
        public int match_threshold;
        public int fraud_threshold;
        public int match_confidence;
        public int fraud_confidence;
        public UInt16 lockscore;
        public UInt64 engnmask;
        public UInt64 flags;
        public float payee_score;
        public UInt32 grade;
        public Rect win;
    }

    /// <summary>Payer details split out of a payer field by orbocar_adv_to_payer.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class s_p_payer
    {
        /// <summary>
        /// Each text field is a 64-byte inline buffer followed by its integer score, so the order
        /// of text and score pairs fixes the native offsets.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string docname;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string name1;
        public int name1_score;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string name2;
        public int name2_score;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string street;
        public int street_score;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string town;
        public int town_score;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string state;
        public int state_score;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string zip;
        public int zip_score;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string phone;
        public int phone_score;
        public int overall_score;
        public int doctype;
        public UInt32 flags;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class s_ApexCfg
    {
        /// <summary>
        /// The enum fields are marshalled with the size of their enum's underlying type.
        /// </summary>
        public ApexMode mode;
        public InClearingMode inclearing_mode;
        public UInt32 flags;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class s_engine_info
    {
        /// <summary>
        /// engine_type and version are inline buffers of 64 and 32 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string engine_type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string version;
        public ApexMode apex_mode;
        public int iqa_enabled;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class s_license_info
    {
        public int pyv_k_items;
        public int ryv_k_items;
        public UInt32 flags;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class s_aiqa_filter
    {
        public int metric_threshold_num;
        public int metric_threshold1;
        public int doctype_filter_mask;
        public int filter_mask;
        public UInt32 flags;
        public int iqa_threshold;
        public int min_amount_threshold;
        /// <summary>
        /// ByValArray needs the managed array to have exactly SizeConst elements when marshalled,
        /// so metric_thresholds must stay at length 8.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Int16[] metric_thresholds = new Int16[8];
    }

    [StructLayout(LayoutKind.Sequential)]
    public class s_aiqa_detector_cnfg
    {
        public int detector_type;
        public IqaMode proc_mode;
        public UInt32 flags;
        /// <summary>
        /// Every detector creates its own filter, so detectors never share threshold settings.
        /// </summary>
        public s_aiqa_filter filter = new s_aiqa_filter();
        /// <summary>
        /// parameters must also keep exactly two elements for the inline layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public Int16[] parameters = new Int16[2];
    }

    public class s_aiqa_field_cnfg
    {
        public IqaField field_type;
        public UInt32 flags;
        public int high_amount_threshold;
        public int micr_exp;
        public int num_active_detectors;
        public IqaPerformanceMode perf_mode;
        public int reserved;
        /// <summary>
        /// Eight detectors, matching detectors_buf0 to detectors_buf7 in the inner form.
        /// </summary>
        public s_aiqa_detector_cnfg[] detectors_buf = NewArray<s_aiqa_detector_cnfg>(8);

        /// <summary>
        /// new T[n] leaves class slots null, so each slot gets its own new T(). For n = 8 that
        /// gives eight distinct objects.
        /// </summary>
        internal static T[] NewArray<T>(int n) where T : new()
        {
            var a = new T[n];
            for (var i = 0; i < n; i++) a[i] = new T();
            return a;
        }
    }

    /// <summary>Native layout of s_aiqa_field_cnfg: the detector array is spelt out field by field.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public class inner_s_aiqa_field_cnfg
    {
        public IqaField field_type;
        public UInt32 flags;
        public int high_amount_threshold;
        public int micr_exp;
        public int num_active_detectors;
        public IqaPerformanceMode perf_mode;
        public int reserved;
        /// <summary>
        /// The names must stay detectors_buf plus an index from 0 to 7, because
        /// OrbocarConvertHelper builds them as strings. A renamed field breaks conversion at run
        /// time, not at compile time.
        /// </summary>
        public s_aiqa_detector_cnfg detectors_buf0 = new s_aiqa_detector_cnfg(), detectors_buf1 = new s_aiqa_detector_cnfg(),
            detectors_buf2 = new s_aiqa_detector_cnfg(), detectors_buf3 = new s_aiqa_detector_cnfg(),
            detectors_buf4 = new s_aiqa_detector_cnfg(), detectors_buf5 = new s_aiqa_detector_cnfg(),
            detectors_buf6 = new s_aiqa_detector_cnfg(), detectors_buf7 = new s_aiqa_detector_cnfg();
    }

    public class s_aiqadoc_cnfg
    {
        public int doctype;
        public int flags;
        public IqaField iqa_field_mask;
        public IqaMode iqa_mode;
        public IqaField iqa_reco_disabled_mask;
        public int reserved;
        /// <summary>
        /// Four field entries, matching fields_buf0 to fields_buf3 in the inner form.
        /// </summary>
        public s_aiqa_field_cnfg[] fields_buf = s_aiqa_field_cnfg.NewArray<s_aiqa_field_cnfg>(4);
    }

    /// <summary>Native layout of s_aiqadoc_cnfg, kept by the session and passed [In, Out] to orbocapi.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public class inner_s_aiqadoc_cnfg
    {
        public int doctype;
        public int flags;
        public IqaField iqa_field_mask;
        public IqaMode iqa_mode;
        public IqaField iqa_reco_disabled_mask;
        public int reserved;
        /// <summary>
        /// Named fields_buf0 to fields_buf3 for the same reflection lookup. Each is created here,
        /// because the conversion fills them in place.
        /// </summary>
        public inner_s_aiqa_field_cnfg fields_buf0 = new inner_s_aiqa_field_cnfg(), fields_buf1 = new inner_s_aiqa_field_cnfg(),
            fields_buf2 = new inner_s_aiqa_field_cnfg(), fields_buf3 = new inner_s_aiqa_field_cnfg();
    }

    public class s_aiqa_detector_res
    {
        public int detector_type;
        public UInt32 flags;
        public UInt32 status;
        public int score;
        public int metric_result;
        public int metric_result_num;
        /// <summary>
        /// Eight metric slots are allocated even though metric_result_num may report fewer in use.
        /// </summary>
        public Int16[] metric_values = new Int16[8];
    }

    public class s_aiqa_field_res
    {
        public IqaField field_type;
        public int score;
        public UInt32 flags;
        public Rect field_win;
        public int num_active_detectors;
        public int[] keyers_id = new int[8];
        /// <summary>
        /// Detector results are pre-created in the same way as the configuration's detectors, eight
        /// for each field.
        /// </summary>
        public s_aiqa_detector_res[] detectors_buf = s_aiqa_field_cnfg.NewArray<s_aiqa_detector_res>(8);
    }

    /// <summary>Image-quality result of one document.</summary>
    public class s_aiqares_doc
    {
        public string docname;
        public int doctype;
        public int score;
        public UInt32 flags;
        public int num_active_fields;
        /// <summary>
        /// Each document result carries its own configuration object, separate from the session's.
        /// </summary>
        public s_aiqadoc_cnfg aiqadoc = new s_aiqadoc_cnfg();
        public s_aiqa_field_res[] fields_buf = s_aiqa_field_cnfg.NewArray<s_aiqa_field_res>(4);
    }
}
