using System.Text;

namespace SyvaLor
{
    public static class EltalinError
    {
        public static string GetErrorMessage(int rc)
        {
            // A builder of 128 characters' capacity gives the native call a buffer of that size to
            // write into.
            var message = new StringBuilder(128);
            Orbocapi.OrbocarPerror(rc, message, message.Capacity);
            return message.ToString();
        }
    }
}
