// Stand-in for Enterprise Library's Logging block (Microsoft.Practices.EnterpriseLibrary.Logging) and the LogicaCMG
// rolling XML listener: entries go to System.Diagnostics trace listeners by category, as the loggingConfiguration
// section sets them:
//   <loggingConfiguration defaultCategory="General">
//     <listeners><add name="file" type="RollingFile|RollingXml|(a TraceListener type)" fileName="..." rollSizeKB="1024"
//       initializeData="(for a TraceListener type)"/></listeners>
//     <categorySources><add name="General" switchValue="All"><listeners><add name="file"/></listeners></add></categorySources>
//   </loggingConfiguration>
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using LogicaCMG.EnterpriseLibraryExtensions.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public string Message { get; set; } = string.Empty;
        public ICollection<string> Categories { get; set; } = new List<string>();
        public TraceEventType Severity { get; set; } = TraceEventType.Information;
        public int EventId { get; set; }
        public DateTime TimeStamp { get; set; } = DateTime.UtcNow;
        public IDictionary<string, object> ExtendedProperties { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// Enterprise Library formats an entry's ToString with its multi-line text formatter
        /// template; this stub gives one line: the round-trip time stamp, the message and any
        /// extended properties in braces.
        /// </summary>
        public override string ToString()
        {
            string properties = ExtendedProperties == null || ExtendedProperties.Count == 0 ? string.Empty
                : " {" + string.Join("; ", ExtendedProperties.Select(p => p.Key + "=" + p.Value)) + "}";
            return TimeStamp.ToString("o") + " " + Message + properties;
        }
    }

    public static class Logger
    {
        private static LogWriter _writer;
        private static readonly Lazy<LogWriter> _default = new Lazy<LogWriter>(() => new LogWriterFactory().Create());

        /// <summary>Until a writer is set, the application configuration's writer is used.</summary>
        public static void SetLogWriter(LogWriter logWriter, bool throwIfSet = true)
        {
            if (_writer != null && throwIfSet)
                throw new InvalidOperationException("The LogWriter is already set.");
            _writer = logWriter;
        }

        public static void Write(LogEntry log)
        {
            (_writer ?? _default.Value).Write(log);
        }

        public static void Write(object message, string category)
        {
            Write(new LogEntry { Message = message?.ToString() ?? string.Empty, Categories = new[] { category } });
        }
    }

    public class LogWriterFactory
    {
        private readonly IConfigurationSource _source;

        public LogWriterFactory() : this(new SystemConfigurationSource()) { }

        public LogWriterFactory(IConfigurationSource configurationSource)
        {
            _source = configurationSource;
        }

        public LogWriter Create()
        {
            return new LogWriter(_source.GetSection("loggingConfiguration"));
        }
    }

    /// <summary>Writes an entry to the listeners of each of its categories (the default category when it has none)
    /// whose switchValue passes its severity; an unconfigured category writes nothing.</summary>
    public class LogWriter
    {
        private readonly string _defaultCategory;
        private readonly Dictionary<string, Tuple<SourceLevels, List<TraceListener>>> _categories = new Dictionary<string, Tuple<SourceLevels, List<TraceListener>>>();

        /// <summary>
        /// Enterprise Library also reads logFilters and per-listener formatters from this section;
        /// this reader takes only defaultCategory, listeners and categorySources, so a filter or
        /// formatter in the file has no effect and each listener receives the LogEntry object
        /// itself.
        /// </summary>
        internal LogWriter(XmlElement section)
        {
            if (section == null)
                return;
            _defaultCategory = section.GetAttribute("defaultCategory");
            Dictionary<string, TraceListener> listeners = section.SelectNodes("listeners/add").Cast<XmlElement>()
                .ToDictionary(e => e.GetAttribute("name"), CreateListener);
            foreach (XmlElement category in section.SelectNodes("categorySources/add"))
            {
                SourceLevels levels = category.HasAttribute("switchValue")
                    ? (SourceLevels)Enum.Parse(typeof(SourceLevels), category.GetAttribute("switchValue")) : SourceLevels.All;
                _categories[category.GetAttribute("name")] = Tuple.Create(levels, category.SelectNodes("listeners/add").Cast<XmlElement>()
                    .Select(e => listeners[e.GetAttribute("name")]).ToList());
            }
        }

        public void Write(LogEntry log)
        {
            IEnumerable<string> categories = log.Categories == null || log.Categories.Count == 0 ? new[] { _defaultCategory } : log.Categories;
            foreach (string category in categories)
            {
                // Enterprise Library routes an entry whose categories match no source to its
                // notProcessed special source, and a listener's failure to its errors source; this
                // stub has neither, so such an entry is silently skipped and a listener's
                // exception reaches the caller of Write.
                if (category == null || !_categories.TryGetValue(category, out var source) || ((int)source.Item1 & (int)log.Severity) == 0)
                    continue;
                foreach (TraceListener listener in source.Item2)
                {
                    lock (listener)
                    {
                        listener.TraceData(new TraceEventCache(), category, log.Severity, log.EventId, log);
                        listener.Flush();
                    }
                }
            }
        }

        private static TraceListener CreateListener(XmlElement e)
        {
            string type = e.GetAttribute("type"), fileName = e.GetAttribute("fileName");
            long rollSize = e.HasAttribute("rollSizeKB") ? long.Parse(e.GetAttribute("rollSizeKB")) * 1024 : 0;
            TraceListener listener = type == "RollingFile" ? new RollingTraceListener(RollingFileTraceListenerData.GetFileName(fileName), rollSize, false)
                : type == "RollingXml" ? new RollingTraceListener(RollingXmlTraceListenerData.GetFileName(fileName), rollSize, true)
                : e.HasAttribute("initializeData") ? (TraceListener)Activator.CreateInstance(Type.GetType(type, true), e.GetAttribute("initializeData"))
                : (TraceListener)Activator.CreateInstance(Type.GetType(type, true));
            listener.Name = e.GetAttribute("name");
            return listener;
        }
    }

    /// <summary>The rolling flat-file listener's settings: GetFileName turns the configured file name into the one
    /// written.</summary>
    public class RollingFileTraceListenerData
    {
        public static Func<string, string> GetFileName = fileName => fileName;
    }

    /// <summary>Appends each entry as a line of text (or an XML element) and moves the file aside, under a time-stamped
    /// name, once it reaches the roll size.</summary>
    internal sealed class RollingTraceListener : TraceListener
    {
        /// <summary>
        /// Enterprise Library's rolling flat-file listener also writes header and footer lines
        /// around each entry, can roll by time interval and can prune archived files; here each
        /// entry is one unformatted line and only file size starts a roll.
        /// </summary>
        private readonly string _fileName;
        private readonly long _rollSize;
        private readonly bool _xml;

        internal RollingTraceListener(string fileName, long rollSize, bool xml)
        {
            _fileName = fileName;
            _rollSize = rollSize;
            _xml = xml;
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            if (Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, null, null, data, null))
                return;
            if (!_xml)
            {
                WriteLine(source + " " + eventType + ": " + id + " : " + data);
                return;
            }
            LogEntry entry = data as LogEntry;
            object content = entry == null ? data : new object[] {
                new XAttribute("timeStamp", entry.TimeStamp.ToString("o")), new XElement("Message", entry.Message),
                entry.ExtendedProperties?.Select(p => new XElement("Property", new XAttribute("name", p.Key), p.Value)) };
            WriteLine(new XElement("LogEntry", new XAttribute("category", source), new XAttribute("severity", eventType),
                new XAttribute("eventId", id), content).ToString(SaveOptions.DisableFormatting));
        }

        public override void Write(string message)
        {
            lock (this)
            {
                string directory = Path.GetDirectoryName(Path.GetFullPath(_fileName));
                Directory.CreateDirectory(directory);
                FileInfo file = new FileInfo(_fileName);
                if (_rollSize > 0 && file.Exists && file.Length >= _rollSize)
                    file.MoveTo(Path.Combine(directory, Path.GetFileNameWithoutExtension(_fileName) + "."
                        + DateTime.Now.ToString("yyyyMMddHHmmssfff") + Path.GetExtension(_fileName)));
                File.AppendAllText(_fileName, message);
            }
        }

        public override void WriteLine(string message)
        {
            Write(message + Environment.NewLine);
        }
    }
}

namespace LogicaCMG.EnterpriseLibraryExtensions.Logging.Configuration
{
    /// <summary>The rolling XML listener's settings: GetFileName turns the configured file name into the one written.</summary>
    public class RollingXmlTraceListenerData
    {
        public static Func<string, string> GetFileName = fileName => fileName;
    }
}
