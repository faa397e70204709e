/*
 * Status values for detector calls: 0 is success, 1 is DatabaseMaintenance, and -1 to -48 name
 * individual failures of context, connection, job, field, report and socket steps.
 */
namespace Syrinex.VectorDuplicateDetection
{
    public enum VectorStatusCodes
    {
        Success = 0,
        /// <summary>
        /// OK shares the value 0 with Success, so converting 0 to text may give either name.
        /// </summary>
        OK = Success,
        /// <summary>
        /// The server is maintaining its database; the item is accepted all the same.
        /// </summary>
        DatabaseMaintenance = 1,
        /// <summary>
        /// Casting any other int to this enum still succeeds but gives an unnamed value;
        /// Enum.IsDefined tells whether a code is listed.
        /// </summary>
        INVALID_CONTEXT = -1,
        INVALID_SERVER_NAME = -2,
        INVALID_PORT_SPEC = -3,
        UNABLE_TO_CONNECT = -4,
        UNEXPECTED_DATA_SOCK = -5,
        JOB_START_FAILED_SOCK = -6,
        NOT_CONNECTED = -7,
        JOB_START_RESP_FAILED_SOCK = -8,
        INVALID_REPORT_VALUE = -9,
        INVALID_WORK_ID = -10,
        INVALID_WORK_DATE = -11,
        INVALID_WORK_DATE_FMT = -12,
        JOB_EXISTS = -13,
        SIR_NOT_CONFIGURED = -14,
        REPORT_NOT_CONFIGURED = -15,
        ILLEGAL_JOB_SPEC = -16,
        JOB_CURRENTLY_RUNNING = -17,
        NOT_ENOUGH_INFO = -18,
        /// <summary>
        /// These are named after the field1 to field7, fieldalt1, fieldalt2 and isn parameters of
        /// SendItemImmediateDupTest.
        /// </summary>
        INVALID_FIELD1 = -19,
        INVALID_FIELD2 = -20,
        INVALID_FIELD3 = -21,
        INVALID_FIELD4 = -22,
        INVALID_FIELD5 = -23,
        INVALID_FIELD6 = -24,
        INVALID_FIELD7 = -25,
        INVALID_ALT_FIELD1 = -26,
        INVALID_ALT_FIELD2 = -27,
        INVALID_ISN = -28,
        ITEM_SEND_FAILED_SOCK = -29,
        ITEM_RESP_FAILED_SOCK = -30,
        TABLE_FULL = -31,
        TABLE_NEAR_FULL = -32,
        INVALID_PARAMETER = -33,
        STATS_REQUEST_FAILED_SOCK = -34,
        JOB_STOP_FAILED = -35,
        JOB_STOP_RESP_FAILED = -36,
        JOB_START_RESP_FAILED = -37,
        UNSPECIFIED_ERROR = -38,
        INVALID_BANK = -39,
        INVALID_MESSAGE_RECV = -40,
        JOB_UPDATE_FAILED_SOCK = -41,
        JOB_UPDATE_RESP_FAILED_SOCK = -42,
        REPORT_CREATE_FAILURE = -43,
        NO_JOB_OPEN = -44,
        NO_DATA_AVAILABLE = -45,
        INVALID_INSTITUTION = -46,
        INVALID_SITEID = -47,
        INVALID_INSERT_PARM = -48
    }
}
