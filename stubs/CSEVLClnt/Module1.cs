// Stand-in for the native event-log client surface that CSEVLClnt (part 028) reaches: the client struct
// CEVLCLib and the module functions Module1.CloseEventLog and Module1.delete, which no file of this tree
// holds. They call stubs/native/cevlclib.c.
using System.Runtime.InteropServices;

public struct CEVLCLib
{
    public int LogHandle;
}

public static unsafe class Module1
{
    [DllImport("cevlclib", EntryPoint = "CloseEventLog")]
    public static extern int CloseEventLog(CEVLCLib* client);

    [DllImport("cevlclib", EntryPoint = "delete")]
    public static extern void delete(void* client);
}
