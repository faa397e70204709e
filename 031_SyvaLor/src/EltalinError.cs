using System.Text;

namespace SyvaLor
{
    public static class EltalinError
    {
        public static string GetErrorMessage(int rc)
        {
            var message = new StringBuilder();
            // Fills the builder with 128 characters so the native call has a buffer of that size
            // to write into.
            message.Length = 128;
            Orbocapi.OrbocarPerror(rc, message, message.Length);
            return message.ToString();
        }
    }
}
