/*
 * Numeric error codes, one name per value. Unlike the flag classes, these are plain sequential
 * numbers, so a result holds one code and is compared with ==, not tested with &. Zero is success
 * and every other name is nonzero. The values run 0 to 141, 200 to 238 and 248 to 258, with
 * unnamed gaps between the blocks.
 */
namespace SyvaLor.Const
{
    public class OrbocarApiErrors
    {
        /// <summary>
        /// The only zero value; every other constant here is nonzero, so code != ORBOCAR_ERR_OK
        /// singles out all of them at once.
        /// </summary>
        public const int ORBOCAR_ERR_OK = 0;
        public const int ORBOCAR_ERR_WINSOCK = 1;
        public const int ORBOCAR_ERR_SERVER = 2;
        public const int ORBOCAR_ERR_PORT = 3;
        public const int ORBOCAR_ERR_USERNAME = 4;
        public const int ORBOCAR_ERR_PASSWD = 5;
        public const int ORBOCAR_ERR_VERSION = 6;
        public const int ORBOCAR_ERR_CONNECT = 7;
        public const int ORBOCAR_ERR_HANGUP = 8;
        public const int ORBOCAR_ERR_HEAP = 9;
        public const int ORBOCAR_ERR_RMP = 10;
        public const int ORBOCAR_ERR_HANDLE = 11;
        public const int ORBOCAR_ERR_RECODOC = 12;
        public const int ORBOCAR_ERR_DPI = 13;
        public const int ORBOCAR_ERR_STATUS = 14;
        public const int ORBOCAR_ERR_DOCTYPE = 15;
        public const int ORBOCAR_ERR_DOCALIGN = 16;
        public const int ORBOCAR_ERR_IMGORNT = 17;
        public const int ORBOCAR_ERR_IMGFRMT = 18;
        public const int ORBOCAR_ERR_IMGCORPT = 19;
        public const int ORBOCAR_ERR_NWINS = 20;
        public const int ORBOCAR_ERR_RECOWIN = 21;
        public const int ORBOCAR_ERR_WINORGN = 22;
        public const int ORBOCAR_ERR_PIX0 = 23;
        public const int ORBOCAR_ERR_NPIX = 24;
        public const int ORBOCAR_ERR_SCAN0 = 25;
        public const int ORBOCAR_ERR_NSCANS = 26;
        public const int ORBOCAR_ERR_ORIENT = 27;
        public const int ORBOCAR_ERR_WINTYPE = 28;
        public const int ORBOCAR_ERR_WINFLAGS = 29;
        public const int ORBOCAR_ERR_PENDRQST = 30;
        public const int ORBOCAR_ERR_DOCNAME = 31;
        public const int ORBOCAR_ERR_IMGLEN = 32;
        public const int ORBOCAR_ERR_IMGPTR = 33;
        public const int ORBOCAR_ERR_ENGINDRY = 34;
        public const int ORBOCAR_ERR_SOCKDRY = 35;
        public const int ORBOCAR_ERR_ENGINFULL = 36;
        public const int ORBOCAR_ERR_ICRES = 37;
        /// <summary>
        /// Codes 38 to 42 start the AMT names, but ORBOCAR_ERR_AMT_WBUF and ORBOCAR_ERR_AMT_AMTWBUF
        /// sit apart at 73 and 74, so a range test over 38..42 misses them.
        /// </summary>
        public const int ORBOCAR_ERR_AMT_REGEXP = 38;
        public const int ORBOCAR_ERR_AMT_PBUF = 39;
        public const int ORBOCAR_ERR_AMT_PNUM = 40;
        public const int ORBOCAR_ERR_AMT_BSIZE = 41;
        public const int ORBOCAR_ERR_AMT_UNITS = 42;
        public const int ORBOCAR_ERR_WINREF = 43;
        public const int ORBOCAR_ERR_STUB_OPEN = 44;
        public const int ORBOCAR_ERR_STUB_SCAN = 45;
        public const int ORBOCAR_ERR_STUB_SNTX = 46;
        public const int ORBOCAR_ERR_FLAGS = 47;
        public const int ORBOCAR_ERR_OPEN_RSLT_FILE = 48;
        public const int ORBOCAR_ERR_OPEN_CMD_FILE = 49;
        /// <summary>
        /// DOCTYPE names cover 50 to 54 and 56 to 57, with ORBOCAR_ERR_TYPESBUF_SMALL at 55 between
        /// them; plain ORBOCAR_ERR_DOCTYPE is the separate code 15.
        /// </summary>
        public const int ORBOCAR_ERR_DOCTYPE_PATH = 50;
        public const int ORBOCAR_ERR_DOCTYPE_SNTX = 51;
        public const int ORBOCAR_ERR_DOCTYPE_AMBIG = 52;
        public const int ORBOCAR_ERR_DOCTYPE_OP = 53;
        public const int ORBOCAR_ERR_DOCTYPE_MISSING = 54;
        public const int ORBOCAR_ERR_TYPESBUF_SMALL = 55;
        public const int ORBOCAR_ERR_DOCTYPE_LONG = 56;
        public const int ORBOCAR_ERR_DOCTYPE_LIST_MISSING = 57;
        public const int ORBOCAR_ERR_BUSY = 58;
        public const int ORBOCAR_ERR_PWINREF = 59;
        public const int ORBOCAR_ERR_SWINREF = 60;
        /// <summary>
        /// Codes 61 to 67 form one unbroken VALID run; these are sequential codes, not the bit
        /// values of OrbocarValidMethods: ORBOCAR_ERR_VALID_LOW is 63, while
        /// OrbocarValidMethods.Low is 1.
        /// </summary>
        public const int ORBOCAR_ERR_VALID_METHODS = 61;
        public const int ORBOCAR_ERR_VALID_COUNT = 62;
        public const int ORBOCAR_ERR_VALID_LOW = 63;
        public const int ORBOCAR_ERR_VALID_HIGH = 64;
        public const int ORBOCAR_ERR_VALID_SUBSET = 65;
        public const int ORBOCAR_ERR_VALID_VPATTERN = 66;
        public const int ORBOCAR_ERR_VALID_SPATTERN = 67;
        /// <summary>
        /// Codes 68 to 72 are the unbroken CICRES run.
        /// </summary>
        public const int ORBOCAR_ERR_CICRES_DOCTYPE = 68;
        public const int ORBOCAR_ERR_CICRES_WIN = 69;
        public const int ORBOCAR_ERR_CICRES_WBUF = 70;
        public const int ORBOCAR_ERR_CICRES_WBUFSIZE = 71;
        public const int ORBOCAR_ERR_CICRES_WORIENT = 72;
        public const int ORBOCAR_ERR_AMT_WBUF = 73;
        public const int ORBOCAR_ERR_AMT_AMTWBUF = 74;
        public const int ORBOCAR_ERR_DBSERVER = 75;
        public const int ORBOCAR_ERR_MICR = 76;
        public const int ORBOCAR_ERR_SCANNAME = 77;
        public const int ORBOCAR_ERR_ADVRES_BUF = 78;
        public const int ORBOCAR_ERR_ADVRES_SIZE = 79;
        public const int ORBOCAR_ERR_RUNMODE = 80;
        public const int ORBOCAR_ERR_SHRM_LOAD = 81;
        public const int ORBOCAR_ERR_SHRM_GETPROC = 82;
        /// <summary>
        /// BAL names run 83 to 89 and then 91; ORBOCAR_ERR_AMBIG_DOC takes 90 in between, so no
        /// single range holds the whole family.
        /// </summary>
        public const int ORBOCAR_ERR_BAL_HANDLE = 83;
        public const int ORBOCAR_ERR_BAL_MODE = 84;
        public const int ORBOCAR_ERR_BAL_METHOD = 85;
        public const int ORBOCAR_ERR_BAL_ORIENT = 86;
        public const int ORBOCAR_ERR_BAL_DEBUG = 87;
        public const int ORBOCAR_ERR_BAL_RESULT = 88;
        public const int ORBOCAR_ERR_BAL_INPUT = 89;
        public const int ORBOCAR_ERR_AMBIG_DOC = 90;
        public const int ORBOCAR_ERR_BAL_INT = 91;
        public const int ORBOCAR_ERR_OPEN_MICR_FILE = 92;
        public const int ORBOCAR_ERR_MULTI = 93;
        /// <summary>
        /// MFIELD codes fill 94 to 100 with no gap.
        /// </summary>
        public const int ORBOCAR_ERR_MFIELD_SIZE = 94;
        public const int ORBOCAR_ERR_MFIELD_NAMEBUF = 95;
        public const int ORBOCAR_ERR_MFIELD_NUMFLD = 96;
        public const int ORBOCAR_ERR_MFIELD_HANDLE = 97;
        public const int ORBOCAR_ERR_MFIELD_IMFLD = 98;
        public const int ORBOCAR_ERR_MFIELD_MFLD = 99;
        public const int ORBOCAR_ERR_MFIELD_INT = 100;
        public const int ORBOCAR_ERR_PAPER = 101;
        public const int ORBOCAR_ERR_BAD_WATERMARK = 102;
        /// <summary>
        /// Codes 103 to 107 carry the MICR_ prefix; ORBOCAR_ERR_MICR itself is 76 and
        /// ORBOCAR_ERR_OPEN_MICR_FILE is 92, both outside this run.
        /// </summary>
        public const int ORBOCAR_ERR_MICR_INVALID_CHARACTERS = 103;
        public const int ORBOCAR_ERR_MICR_INVALID_PARAMETERS = 104;
        public const int ORBOCAR_ERR_MICR_SMART_READ = 105;
        public const int ORBOCAR_ERR_MICR_REPAIR = 106;
        public const int ORBOCAR_ERR_MICR_VALIDATION = 107;
        /// <summary>
        /// The _PTR names begin at 108 to 111; more appear at 119, 120, 129 and 132 to 135, so no
        /// single range covers them.
        /// </summary>
        public const int ORBOCAR_ERR_CODE_PTR = 108;
        public const int ORBOCAR_ERR_REF_PTR = 109;
        public const int ORBOCAR_ERR_RES_PTR = 110;
        public const int ORBOCAR_ERR_BUF_PTR = 111;
        public const int ORBOCAR_ERR_RES_VLDT = 112;
        public const int ORBOCAR_ERR_CONNECT_CPORT = 113;
        public const int ORBOCAR_ERR_TEST_CPORT = 114;
        /// <summary>
        /// CAREPDB codes are 115 and then 122 to 124.
        /// </summary>
        public const int ORBOCAR_ERR_CAREPDB_DISABLED = 115;
        public const int ORBOCAR_ERR_BAD_DPM = 116;
        public const int ORBOCAR_ERR_ENGINE_NOT_EMPTY = 117;
        public const int ORBOCAR_ERR_MICRMODE_NOT_SUPPORTED = 118;
        public const int ORBOCAR_ERR_MICRMAP_PTR = 119;
        public const int ORBOCAR_ERR_MICRCODE_PTR = 120;
        public const int ORBOCAR_ERR_PAPER_BUFFER_SIZE = 121;
        public const int ORBOCAR_ERR_CAREPDB_OPEN = 122;
        public const int ORBOCAR_ERR_CAREPDB_MERGE = 123;
        public const int ORBOCAR_ERR_CAREPDB_CLOSE = 124;
        public const int ORBOCAR_ERR_BAD_PRECORD = 125;
        public const int ORBOCAR_ERR_BAD_PAYER = 126;
        public const int ORBOCAR_ERR_SIGN = 127;
        public const int ORBOCAR_ERR_PRIORITY = 128;
        public const int ORBOCAR_ERR_PRIORITY_PTR = 129;
        public const int ORBOCAR_ERR_SUBMODE = 130;
        public const int ORBOCAR_ERR_ICMODE = 131;
        public const int ORBOCAR_ERR_ICMODE_PTR = 132;
        public const int ORBOCAR_ERR_SORTER_PTR = 133;
        public const int ORBOCAR_ERR_BANK_PTR = 134;
        public const int ORBOCAR_ERR_THRESH_PTR = 135;
        public const int ORBOCAR_ERR_THRESH_SIZE = 136;
        public const int ORBOCAR_ERR_WINRES = 137;
        public const int ORBOCAR_ERR_SKIP_ENGINE = 138;
        public const int ORBOCAR_ERR_IMAGE_LEN = 139;
        public const int ORBOCAR_ERR_DICTIONARY_LEN = 140;
        /// <summary>
        /// Last code of the first block; nothing is named from 142 to 199, so a value in that span
        /// matches none of these constants.
        /// </summary>
        public const int ORBOCAR_ERR_FEATURE_INACTIVE = 141;

        /// <summary>
        /// The second block starts at 200: APEX_STUB names take 200 to 211, and the other APEX
        /// names take 212 to 217.
        /// </summary>
        public const int ORBOCAR_ERR_APEX_STUB_HANDLE = 200;
        public const int ORBOCAR_ERR_APEX_STUB_ESOCKET = 201;
        public const int ORBOCAR_ERR_APEX_STUB_EFIFO = 202;
        public const int ORBOCAR_ERR_APEX_STUB_RFIFO = 203;
        public const int ORBOCAR_ERR_APEX_STUB_MODE = 204;
        public const int ORBOCAR_ERR_APEX_STUB_INWM = 205;
        public const int ORBOCAR_ERR_APEX_STUB_LATENCY = 206;
        public const int ORBOCAR_ERR_APEX_STUB_SET_LATENCY = 207;
        public const int ORBOCAR_ERR_APEX_STUB_SET_WATERMARK = 208;
        public const int ORBOCAR_ERR_APEX_STUB_DOCTYPE = 209;
        public const int ORBOCAR_ERR_APEX_STUB_THRESHOLD = 210;
        public const int ORBOCAR_ERR_APEX_STUB_SET_THRESHOLD = 211;

        public const int ORBOCAR_ERR_APEX_LATENCY = 212;
        public const int ORBOCAR_ERR_APEX_THRESHTYPE = 213;
        public const int ORBOCAR_ERR_APEX_THRESHOLD = 214;
        public const int ORBOCAR_ERR_APEX_REGISTRY = 215;
        public const int ORBOCAR_ERR_APEX_MODE = 216;
        public const int ORBOCAR_ERR_APEX_MODE_PTR = 217;

        /// <summary>
        /// Codes 218 to 220 sit between the APEX and IQA runs; this error code is a different value
        /// from the product codes 1 to 5 in OrbocarProductType.
        /// </summary>
        public const int ORBOCAR_ERR_PRODUCT_TYPE = 218;
        public const int ORBOCAR_ERR_BAD_LATENCY_PTR = 219;

        public const int ORBOCAR_ERR_BAD_DICTIONARY_SIZE = 220;

        /// <summary>
        /// IQA-related codes run unbroken from 221 to 238.
        /// </summary>
        public const int ORBOCAR_ERR_IQADOC_HANDLE = 221;
        public const int ORBOCAR_ERR_BAD_IQAFIELD_RES_HANDLE = 222;
        public const int ORBOCAR_ERR_BAD_IQADOC_RES_HANDLE = 223;
        public const int ORBOCAR_ERR_NO_IQA_PROCESS = 224;
        public const int ORBOCAR_ERR_NO_IQA_RESULT = 225;

        public const int ORBOCAR_ERR_IQAFIELD_MODE = 226;
        public const int ORBOCAR_ERR_IQA_MODE = 227;
        public const int ORBOCAR_ERR_PERF_MODE = 228;
        public const int ORBOCAR_ERR_DETECT_MODE = 229;
        public const int ORBOCAR_ERR_CORRECT_MODE = 230;

        public const int ORBOCAR_ERR_IQARES_HANDLE = 231;
        public const int ORBOCAR_ERR_RECO_DISABLED_MODE = 232;
        public const int ORBOCAR_ERR_DETECTORS_CONFIGURATION = 233;
        public const int ORBOCAR_ERR_IQADOC_INTEGRITY_TEST = 234;
        public const int ORBOCAR_ERR_AIQADOC_STRUCTURE = 235;
        public const int ORBOCAR_ERR_IQA_FLAGS = 236;
        public const int ORBOCAR_ERR_IQA_FILTER_ERROR = 237;
        public const int ORBOCAR_ERR_IQA_THRESHOLD = 238;

        /// <summary>
        /// Nothing is named from 239 to 247; the last block runs from 248 to 258.
        /// </summary>
        public const int ORBOCAR_ERR_INTERNAL_THREAD_CREATE = 248;

        public const int ORBOCAR_ERR_INTERNAL_THREAD_TIMEOUT = 249;

        public const int ORBOCAR_ERR_LICENSE_INFO = 250;

        public const int ORBOCAR_ERR_XML_CREATION = 251;

        /// <summary>
        /// MICR_MATCH codes take 252 to 258; 256 and above don't fit in a byte, and an unchecked
        /// cast to byte turns 256, 257 and 258 into 0, 1 and 2.
        /// </summary>
        public const int ORBOCAR_ERR_APEX_MICR_MATCH_PARAM_BATCH = 252;
        public const int ORBOCAR_ERR_APEX_MICR_MATCH_PARAM_USER = 253;
        public const int ORBOCAR_ERR_APEX_MICR_MATCH_PARAM_DOC = 254;
        public const int ORBOCAR_ERR_APEX_MICR_MATCH_PARAM_REF = 255;
        public const int ORBOCAR_ERR_APEX_MICR_MATCH_PARAM_IMG = 256;
        public const int ORBOCAR_ERR_APEX_MICR_MATCH_CNFG = 257;
        public const int ORBOCAR_ERR_APEX_MICR_MATCH_OFF = 258;
    }
}
