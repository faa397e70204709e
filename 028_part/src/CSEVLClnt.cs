/*
 * Holds a pointer to a native event-log client, closes its log through Module1.CloseEventLog, and
 * frees it through Module1.delete on disposal.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

public unsafe class CSEVLClnt : IDisposable
{
    private CEVLCLib* m_EVLClient;

    private void DeleteEVLIfNotNULL()
    {
        DeleteEVLCLientIfNotNULL();
    }

    private void DeleteEVLCLientIfNotNULL()
    {
        if (m_EVLClient != null)
        {
            Module1.delete((void*)m_EVLClient);
            // Nulling the pointer after deletion makes later Dispose calls skip the delete.
            m_EVLClient = null;
        }
    }

    public int Close()
    {
        // Closing does not free the client; only Dispose releases the pointer.
        int ret = Module1.CloseEventLog(m_EVLClient);
        return ret;
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool DisposeManagedResources)
    {
        // Both branches end in the same null-checked deletion.
        if (DisposeManagedResources)
        {
            DeleteEVLIfNotNULL();
        }
        else
        {
            DeleteEVLCLientIfNotNULL();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Each SYS value equals its plain counterpart, for example both errors are 2.
    /// </summary>
    public enum _ETYPE
    {
        ETYPE_ERROR = 2,
        ETYPE_WARNING = 1,
        ETYPE_INFO = 0,
        ETYPE_TBD = 6,
        ETYPE_USER_ERROR = 5,
        ETYPE_USER_WARNING = 4,
        ETYPE_USER_INFO = 3,
        ETYPE_SYS_ERROR = 2,
        ETYPE_SYS_WARNING = 1,
        ETYPE_SYS_INFO = 0,
    }
}
