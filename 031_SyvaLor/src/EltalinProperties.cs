/*
 * Holds process-wide settings: a logger, which the static constructor sets to an event-log logger
 * under a fixed source name, and an exceptions switch that starts as true.
 */
using SyvaLor.Log;

namespace SyvaLor
{
    public static class EltalinProperties
    {
        private static IEventLogger _logger;

        static EltalinProperties()
        {
            Logger = new EventLogger("EltalinNetInterface");
            ExceptionsEnabled = true;
        }
        public static IEventLogger Logger
        {
            get { return _logger; }
            set
            {
                // Rejecting null keeps Logger non-null once the static constructor has set it.
                if (value == null)
                {
                    throw new System.Data.NoNullAllowedException("Logger");
                }
                _logger = value;
            }
        }
        public static bool ExceptionsEnabled { get; set; }
    }
}
