/*
 * Copies a list of structs into one unmanaged block and manages one lazily opened result-log
 * writer. The log methods report their outcome as status text rather than throwing. OpenLogFiles
 * creates the file only while no writer is open. CloseLogFile releases the writer so a later open
 * can create a file again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

namespace SyvaLor.Utils
{
    public static class EltalinUtils
    {
        public unsafe static IntPtr MarshalArray<T>(IList<T> bodies)
        {

            // The stride is the marshaled size, so three ints give 12 bytes, and two items take 24
            // bytes with the second at offset 12.
            var rowLength = Marshal.SizeOf(typeof(T));

            // return ptr to array of structs

            var totalLength = rowLength * bodies.Count;
            // This block is not freed here; the caller owns it.
            var arrayPtr = Marshal.AllocHGlobal(totalLength);

            var currentPtr = (byte*)arrayPtr.ToPointer();

            for (var index = 0; index < bodies.Count; index++)
            {
                var structureAnyPtr = new IntPtr(currentPtr);
                // Passing false skips freeing old contents, as the memory is newly allocated.
                Marshal.StructureToPtr(bodies[index], structureAnyPtr, false);

                // move to next item in array
                currentPtr += rowLength;
            }

            return arrayPtr;
        }


    }
    public class LogFiles
    {
        public StreamWriter MOnlineSw;

        public string OpenLogFiles (string onlineResultFileNAme, string freeText)
        {
            bool onlineErrorFlag = false;
            string status = "";
            // An empty name returns an empty status and leaves the writer untouched.
            if (onlineResultFileNAme.Length > 0)
            {
                try
                {
                    // An already open writer is kept, so a second call reports success without
                    // opening the new name.
                    if (MOnlineSw == null)
                    {
                        MOnlineSw = File.CreateText(onlineResultFileNAme);
                    }
                } catch
                {
                    // Any exception is swallowed and shows up only in the status text.
                    onlineErrorFlag = true;
                }

                status = "Creating online " + freeText;
                if (onlineErrorFlag)
                {
                    status += " file failed. Please recheck the result path below.";
                }
                else
                {
                    status += " file succeeded.";
                }
            }

            return status;

        }

        public string CloseLogFile ()
        {
            string status = "";
            try
            {
                if (MOnlineSw != null)
                {
                    MOnlineSw.Close();
                    // Nulling the writer lets OpenLogFiles create a new file later.
                    MOnlineSw = null;
                }
            } catch (Exception e2)
            {
                // If Close throws, the writer reference stays set.
                status = "Exception in closing result file:" + e2.ToString();
            }
            return status;
        }



    }
}
