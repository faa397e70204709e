/*
 * Interface over a native API that is called with IntPtr handles, int return codes and the
 * marshalled structs declared alongside. orbocar_open fills the handle through its ref parameter,
 * and every other call except orbocar_perror takes that handle. Results come back through ref
 * structs or caller-supplied arrays.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace Syrinex.Direct.Utility
{
    public interface IOrbocapi
    {
        int orbocar_open(ref IntPtr fd, string engine, string port, string user, string passwd, string version);
        int orbocar_close(IntPtr fd);
        int orbocar_set_recodoc(IntPtr fd, ref IxvivikRecodoc recodoc, int mode);
        int orbocar_icr_send_with_micr(IntPtr fd, string docname, byte[] img, uint imglen, string micr, string scanName, string refr);
        int orbocar_icr_recv(IntPtr fd, ref IxvivikIcrResults icrRes, int mode);
        /// <summary>
        /// Writes text for an int code into error, and size states the capacity the caller gave the
        /// StringBuilder.
        /// </summary>
        void orbocar_perror(int errorcode, StringBuilder error, int size);
        int orbocar_get_watermark(IntPtr fd, ref int watermark);
        int orbocar_get_dpm(IntPtr fd, ref int dpm, ref int rcmnd_hwm, ref int rcmnd_lwm);
        int orbocar_icr_multi_recv(IntPtr fd, ref IxvivikIcrResults icrRes, string[] name_buf, int bufsize, ref int num_fields, int mode);
                int orbocar_set_run_mode(IntPtr fd, int mode);
        int orbocar_get_run_mode(IntPtr fd, ref int mode);
        /// <summary>
        /// The arrays hold non-blittable structs with strings, so without [In, Out] they marshal in
        /// only. The attribute copies natively written elements back to the managed arrays.
        /// </summary>
        int orbocar_adv_multi_recv(IntPtr fd, [In, Out] IxvivikAdvres[] icrRes, [In, Out] IxvivikField[] name_buf, int bufsize, ref int num_fields, int mode, int pack);
    }
}
