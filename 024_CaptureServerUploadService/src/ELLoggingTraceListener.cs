using System;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace CaptureServerUploadService
{
    /// <summary>
    /// Provides Enterprises Library Trace listener writer
    /// </summary>
    public class ELLoggingTraceListener : TextWriterTraceListener
    {
        /// <summary>
        /// Creates Instance to Log information to EL
        /// </summary>
        public ELLoggingTraceListener()
            : this("Trace", "ELTraceListener")
        {
        }

        /// <summary>
        /// Creates Instance to Log information to EL
        /// </summary>
        /// <param name="elCategoryName"></param>
        public ELLoggingTraceListener(String elCategoryName)
            : this(elCategoryName, "ELTraceListener")
        {
        }

        /// <summary>
        /// Creates Instance to Log information to EL
        /// </summary>
        /// <param name="elCategoryName">Category to which the information will log to</param>
        /// <param name="name"></param>
        public ELLoggingTraceListener(String elCategoryName, String name)
        {
            // The default constructors use category "Trace" and name "ELTraceListener".
            ELCategoryName = elCategoryName;
            Name = name;
        }

        /// <summary>
        /// Gets and sets the Enterprise Logging Category Name
        /// </summary>
        public String ELCategoryName { get; set; }

        /// <summary>
        /// Writes the output to the ELLogging Categories
        /// </summary>
        /// <param name="message">A message to write.</param>
        public override void WriteLine(String message)
        {
            // Each traced line becomes one Enterprise Library log entry under ELCategoryName.
            Logger.Write(message, ELCategoryName);
        }

    }
}
