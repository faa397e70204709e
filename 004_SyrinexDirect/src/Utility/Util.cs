namespace Syrinex.Direct.Utility {
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    public class IxvivikLib : IOrbocapi {
        public int orbocar_open(ref IntPtr fd, string engine, string port, string user, string passwd, string version)
        {
            // We observed the Ixvivik library changing the current working directory when loading in
            // tenant facing tier scenarios. It stopes working when there is no tessdata directory in the current working directory.
            var currentDir = Environment.CurrentDirectory;
            
            var result = OrbocapiWrapper.orbocar_open(ref fd, engine, port, user, passwd, version);
            
            Environment.CurrentDirectory = currentDir;

            return result;
        }
        public int orbocar_close(IntPtr fd)
        {
            return OrbocapiWrapper.orbocar_close(fd);
        }
        public int orbocar_set_recodoc(IntPtr fd, ref IxvivikRecodoc recodoc, int mode)
        {
            return OrbocapiWrapper.orbocar_set_recodoc(fd, ref recodoc, mode);
        }
        public int orbocar_icr_send_with_micr(IntPtr fd,
                           string docname,
                           byte[] img,
                           uint imglen,
                           string micr,
                           string scanName,
                           string refr)
        {
            return OrbocapiWrapper.orbocar_icr_send_with_micr(fd, docname, img, imglen, micr, scanName, refr);
        }
        public int orbocar_icr_recv(IntPtr fd, ref IxvivikIcrResults icrRes, int mode)
        {
            return OrbocapiWrapper.orbocar_icr_recv(fd, ref icrRes, mode);
        }
        public void orbocar_perror(int errorcode, StringBuilder error, int size)
        {
            OrbocapiWrapper.orbocar_perror(errorcode, error, size);
        }
        public int orbocar_get_watermark(IntPtr fd, ref int watermark)
        {
            return OrbocapiWrapper.orbocar_get_watermark(fd, ref watermark);
        }
        public int orbocar_get_dpm(IntPtr fd, ref int dpm, ref int rcmnd_hwm, ref int rcmnd_lwm)
        {
            return OrbocapiWrapper.orbocar_get_dpm(fd, ref dpm, ref rcmnd_hwm, ref rcmnd_lwm);
        }
        public int orbocar_icr_multi_recv(IntPtr fd,
                  ref IxvivikIcrResults icrRes,
                  string[] name_buf,
                  int bufsize,
                  ref int num_fields,
                  int mode)
        {
            return OrbocapiWrapper.orbocar_icr_multi_recv(fd, ref icrRes, name_buf, bufsize, ref num_fields, mode);
        }
        public int orbocar_set_run_mode(IntPtr fd, int mode)
        {
            return OrbocapiWrapper.orbocar_set_run_mode(fd, mode);
        }
        public int orbocar_get_run_mode(IntPtr fd, ref int mode)
        {
            return OrbocapiWrapper.orbocar_get_run_mode(fd, ref mode);
        }
        public int orbocar_adv_multi_recv(IntPtr fd,
                    IxvivikAdvres[] icrRes,
                    IxvivikField[] name_buf,
                    int bufsize,
                    ref int num_fields,
                    int mode,
                    int pack)
        {
            return OrbocapiWrapper.orbocar_adv_multi_recv(fd, icrRes, name_buf, bufsize, ref num_fields, mode, pack);
        }
    }/*End of class IxvivikLib*/

    [ComVisibleAttribute(false)]
    public sealed class OrbocapiWrapper
    {
         public const string LibraryPath = "orbocapi.dll";

        [DllImport(OrbocapiWrapper.LibraryPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int orbocar_open(ref IntPtr fd, string Engine, string port, string user, string passwd, string version);

        [DllImport(OrbocapiWrapper.LibraryPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int orbocar_close(IntPtr fd);

        [DllImport(OrbocapiWrapper.LibraryPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int orbocar_set_recodoc(IntPtr fd, ref IxvivikRecodoc recodoc, int mode);

        [DllImport(OrbocapiWrapper.LibraryPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int orbocar_icr_send_with_micr(IntPtr fd,
                           string docname,
                           byte[] img,
                           uint imglen,
                           string micr,
                           string scanName,
                           string refr);

        [DllImport(OrbocapiWrapper.LibraryPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int orbocar_icr_recv(IntPtr fd, ref IxvivikIcrResults icrRes, int mode);

        [DllImport(OrbocapiWrapper.LibraryPath, CallingConvention = CallingConvention.StdCall)]
        public static extern void orbocar_perror(int errorcode, StringBuilder error, int size);

        [DllImport(OrbocapiWrapper.LibraryPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int orbocar_get_watermark(IntPtr fd, ref int watermark);

        [DllImport(OrbocapiWrapper.LibraryPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int orbocar_get_dpm(IntPtr fd, ref int dpm, ref int rcmnd_hwm, ref int rcmnd_lwm);

        [DllImport(OrbocapiWrapper.LibraryPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int orbocar_icr_multi_recv(IntPtr fd,
                                        ref IxvivikIcrResults icrRes,
                                   string[] name_buf,
                                           int bufsize,
                                        ref int num_fields,
                                           int mode);

        [DllImport(OrbocapiWrapper.LibraryPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int orbocar_set_run_mode(IntPtr fd, int mode);

        [DllImport(OrbocapiWrapper.LibraryPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int orbocar_get_run_mode(IntPtr fd, ref int mode);

        [DllImport(OrbocapiWrapper.LibraryPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int orbocar_adv_multi_recv(IntPtr fd,
                                                [In][Out] IxvivikAdvres[] icrRes,
                                                [In][Out] IxvivikField[] name_buf,
                                                          int bufsize,
                                                       ref int num_fields,
                                                          int mode,
                                                          int pack);

        // Imported library dependencies.
        public static string[] LibraryDependencies = 
        { 
            "zlib.dll" ,        // Zlib.
            "libpng.dll"        // Libpng.
        };
        
        private OrbocapiWrapper() { }
    }

    public static class MyExtensionClass {
        /// <summary>
        /// Writes an exception to the Trace output and returns it again
        /// </summary>
        /// <param name="ex">the exception</param>
        /// <returns>the exception</returns>
        public static Exception Trace(this Exception ex) {
            System.Diagnostics.Trace.WriteLine(ex.ToString());
            return ex;
        }
        /// <summary>
        /// only writes exception when DEBUG is defined; returns it again
        /// </summary>
        /// <param name="ex">the exception</param>
        /// <returns>the exception</returns>
        public static Exception Debug(this Exception ex) {
#if DEBUG && TRACE
            System.Threading.ParameterizedThreadStart st = delegate(Object p) {
                if (p is Exception) Trace((Exception)p);
                else if (p is String) Trace(new Exception(p.ToString()));
            };
            st(ex);
#endif
            return ex;
        }
    } /*End of class MyExtensionClass*/
}

namespace Syrinex.Direct.Utility {

    /* Don't change this namespace as it would be breaking change for customers */
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;

    [SerializableAttribute()]
    [XmlType(Namespace= DirectNamespace.DirectUtil)]
    public class AnalysisResult {
        private bool _passed;

        public AnalysisResult() {
        }

        public virtual bool Passed {
            get {
                return this._passed;
            }
            set {
                this._passed = value;
            }
        }
    } /*End of class AnalysisResult*/

} /*End of namespace Syrinex.Direct.Utility*/
