namespace SyvaLor
{
    public static class EltalinErrorCodes
    {
        /// <summary>
        /// Return codes of the wrapper's calls: 0 is success, anything else an engine error.
        /// </summary>
        public enum Error_Type
        {
            NONE = 0
        }
    }
}
