/*
 * Each enum keeps these member names while taking most values from the matching SyvaLor constants,
 * so a value from the engine compares equal under either name. Changing a SyvaLor constant changes
 * the matching member here too. Members with literal values are set only in this file, so keeping
 * them clear of the borrowed values has to be checked by hand. The result, status and document
 * flag sets are unsigned, and the window types, detectors and operation modes use the default int.
 */
using SyvaLor.Const;
using SyvaLor.Types;

namespace DalriDor.Types
{
    // The flag and code sets that the print and IQA statistics utilities test; where SyvaLor holds the
    // same set under another name, the values are taken from it.

    public enum e_wintype
    {
        /// <summary>
        /// Each window type takes its value from OrbocarWindowType, so the two sets cannot drift
        /// apart.
        /// </summary>
        WT_AMOUNT_NUMONLY = OrbocarWindowType.Car,
        WT_LINE_NUMONLY = OrbocarWindowType.Legsum,
        WT_ENDOS_DATE = OrbocarWindowType.Date,
        WT_MICR = OrbocarWindowType.Micr,
        WT_PAYER = OrbocarWindowType.PayerDetails,
        WT_PAYEE = OrbocarWindowType.Payee,
        WT_SIGNATURE = OrbocarWindowType.Signature
    }

    public enum e_advres_flags : uint
    {
        /// <summary>
        /// The grade values come from CourGrades. The four literal members below are single bits
        /// from 0x4000 up to 0x20000, each double the one before.
        /// </summary>
        AR_RES_CORRECT = CourGrades.CourCorrect,
        AR_RES_SUBST = CourGrades.CourSubst,
        AR_RES_NO_REF = CourGrades.CourNoRef,
        AR_RES_LOW_READ = CourGrades.CourLowRead,
        AR_RES_HIGH_READ = CourGrades.CourHighRead,
        AR_RES_LOW_TORVODEX = CourGrades.CourLowTorvodex,
        AR_RES_HIGH_TORVODEX = CourGrades.CourHighTorvodex,
        AR_RES_NEAR = CourGrades.CourNear,
        AR_RES_FAR = CourGrades.CourFar,
        AR_RES_FAIL = CourGrades.CourFail,
        AR_RES_IERR = CourGrades.CourIerr,
        AR_RES_IGNORE = CourGrades.CourIgnore,
        AR_RES_IGNORE_VOLUME_VIOLATE = CourGrades.CourIgnoreByVolume,
        /// <summary>
        /// AR_RES_CERT is 0x4000. AR_RES_REJNT, at 0x8000, is the next bit up.
        /// </summary>
        AR_RES_CERT = 0x4000,
        AR_RES_REJNT = 0x8000,
        AR_RES_AREF_NO_IQA = 0x10000,
        AR_RES_FVAL = 0x20000
    }

    public enum e_aiqa_detector_type
    {
        /// <summary>
        /// Detector codes come from OrbocarAiqaDetectors. Only the clip check is defined here.
        /// </summary>
        AIQA_DETECTOR_TOO_DARK = OrbocarAiqaDetectors.TooDark,
        AIQA_DETECTOR_TOO_BRIGHT = OrbocarAiqaDetectors.TooBright,
        AIQA_DETECTOR_PIGGY_BACK = OrbocarAiqaDetectors.PiggyBack,
        AIQA_DETECTOR_MIN_SIZE = OrbocarAiqaDetectors.MinSize,
        AIQA_DETECTOR_MAX_SIZE = OrbocarAiqaDetectors.MaxSize,
        AIQA_DETECTOR_SKEW = OrbocarAiqaDetectors.Skew,
        AIQA_DETECTOR_STREAKS = OrbocarAiqaDetectors.LongStreaks,
        AIQA_DETECTOR_UPSIDE_DOWN = OrbocarAiqaDetectors.UpsideDown,
        AIQA_DETECTOR_DOGS_EAR = OrbocarAiqaDetectors.DogsEar,
        AIQA_DETECTOR_GENERAL_UNREADABLE = OrbocarAiqaDetectors.GenUnreadability,
        AIQA_DETECTOR_TORN_EDGES = OrbocarAiqaDetectors.TornEdges,
        AIQA_DETECTOR_FRAMING_ERROR = OrbocarAiqaDetectors.FramingError,
        AIQA_DETECTOR_EXCESSIVE_SPOT = OrbocarAiqaDetectors.ExcessiveSpot,
        AIQA_DETECTOR_FRONT_REAR = OrbocarAiqaDetectors.FrontRear,
        AIQA_DETECTOR_CARBON_STRIP = OrbocarAiqaDetectors.CarbonStrip,
        AIQA_DETECTOR_MIN_COMPRESSED_SIZE = OrbocarAiqaDetectors.MinCompressedSize,
        AIQA_DETECTOR_MAX_COMPRESSED_SIZE = OrbocarAiqaDetectors.MaxCompressedSize,
        AIQA_DETECTOR_BACKSIDE_TOO_DARK = OrbocarAiqaDetectors.BacksideTooDark,
        AIQA_DETECTOR_BACKSIDE_TOO_BRIGHT = OrbocarAiqaDetectors.BacksideTooBright,
        AIQA_DETECTOR_BACKSIDE_LONG_STREAKS = OrbocarAiqaDetectors.BacksideLongStreaks,
        AIQA_DETECTOR_BACKSIDE_EXCESSIVE_SPOT = OrbocarAiqaDetectors.BacksideExcessiveSpot,
        /// <summary>
        /// 1 &lt;&lt; 23 is 0x800000, a single bit.
        /// </summary>
        AIQA_DETECTOR_CLIP_CHECK = 1 << 23
    }

    public enum e_aiqa_detector_status : uint
    {
        AIQA_DETECTOR_ENGN_INSPECTED = IqaDetectionStatus.EngineInspected,
        AIQA_DETECTOR_ENGN_CLEARED = IqaDetectionStatus.EngineCleared,
        AIQA_DETECTOR_ENGN_SUSPECT = IqaDetectionStatus.EngineSuspect,
        AIQA_DETECTOR_ENGN_UNKNOWN = IqaDetectionStatus.EngineUnknown,
        /// <summary>
        /// A combined value. Comparing a status to it for equality matches only when both bits are
        /// set and no other; a test for one bit needs a mask.
        /// </summary>
        AIQA_DETECTOR_ENGN_INSPECTED_UNKNOWN = IqaDetectionStatus.EngineInspected | IqaDetectionStatus.EngineUnknown,
        AIQA_DETECTOR_APEX_REJECTED = IqaDetectionStatus.ApexRejected,
        AIQA_DETECTOR_APEX_VERIFIED = IqaDetectionStatus.ApexVerified,
        /// <summary>
        /// Literal 0x1000, set here alone.
        /// </summary>
        AIQA_DETECTOR_APEX_STICKY_REJECT = 0x1000
    }

    public enum e_aiqa_field_flags : uint
    {
        /// <summary>
        /// Field flags are taken one to one from IqaFieldFlags.
        /// </summary>
        AIQA_FIELD_NO_DECISION_MADE = IqaFieldFlags.FieldNotInspected,
        AIQA_FIELD_INSPECTED = IqaFieldFlags.FieldEngineInspected,
        AIQA_FIELD_CLEARED = IqaFieldFlags.FieldEngineCleared,
        AIQA_FIELD_SUSPECTED = IqaFieldFlags.FieldEngineSuspect,
        AIQA_FIELD_INSPECTED_UNKNOW = IqaFieldFlags.FieldEngineUnknown
    }

    public enum e_aiqa_doc_flags : uint
    {
        /// <summary>
        /// Document result flags come from IqaDocResultFlags. Only the last member is a literal.
        /// </summary>
        AIQA_DOC_IQEVALED = IqaDocResultFlags.IqaDocResEngInspected,
        AIQA_DOC_CLEARED = IqaDocResultFlags.IqaDocResEngClear,
        AIQA_DOC_SUSPECTED = IqaDocResultFlags.IqaDocResEngSuspect,
        AIQA_DOC_INTERNAL_ERROR = IqaDocResultFlags.IqaDocResInternalError,
        AIQA_DOC_SEND_TO_OFFLINE = IqaDocResultFlags.IqaDocResOfflineApexSent,
        AIQA_DOC_SEND_TO_OFFLINE_FAILED = IqaDocResultFlags.IqaDocResOfflineApexFailedToSend,
        AIQA_DOC_VERIFIED = IqaDocResultFlags.IqaDocResApexCleared,
        AIQA_DOC_APEX_REJECTED = IqaDocResultFlags.IqaDocResApexRejected,
        AIQA_DOC_APEX_VERIFIED = IqaDocResultFlags.IqaDocResApexVerified,
        /// <summary>
        /// 0x00080000 is a single bit, 524288.
        /// </summary>
        AIQA_DOC_TTR_SENT_TO_BOTH_FIELDS = 0x00080000
    }

    /// <summary>IQA operation modes: damage checks, and front-rear checks in full mode.</summary>
    public enum e_IQA_OM
    {
        /// <summary>
        /// The two modes are the single bits 1 and 2, so both can be set in one value.
        /// </summary>
        DAMAGE_OM = 1,
        FRONTREAR_OM = 2
    }

    public enum e_ppay_flags : uint
    {
        /// <summary>
        /// The two positive-pay flags are separate bits, 1 and 2.
        /// </summary>
        PPAY_FLAG_MATCH_UNDER = 1,
        PPAY_FLAG_JACCARD_OVER = 2
    }
}
