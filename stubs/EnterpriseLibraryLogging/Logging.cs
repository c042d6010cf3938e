// Stand-in for Enterprise Library Logging (Microsoft.Practices.EnterpriseLibrary.Logging), which
// no package registry here serves. It holds only what Logger and LoggingHelper call: a factory
// that makes writers from the "loggingConfiguration" section, and writers that append each entry,
// between the configured header and footer, to the file of every rolling flat file listener.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public LogEntry()
        {
            TimeStamp = DateTime.UtcNow;
        }

        public string Message { get; set; }
        public TraceEventType Severity { get; set; }
        public string Title { get; set; }
        public DateTime TimeStamp { get; set; }
    }

    public class LogWriterFactory : IDisposable
    {
        public LogWriter Create()
        {
            // Listeners of any other type, or without a fileName, are dropped here, where
            // Enterprise Library would build every listener the section configures.
            LoggingSettings settings = ConfigurationManager.GetSection(LoggingSettings.SectionName) as LoggingSettings;
            List<RollingFlatFileTraceListenerData> files = new List<RollingFlatFileTraceListenerData>();
            if (settings != null)
            {
                foreach (TraceListenerData listener in settings.TraceListeners)
                {
                    RollingFlatFileTraceListenerData file = listener as RollingFlatFileTraceListenerData;
                    if (file != null && !string.IsNullOrEmpty(file.FileName))
                    {
                        files.Add(file);
                    }
                }
            }
            return new LogWriter(files);
        }

        public void Dispose()
        {
        }
    }

    public class LogWriter : IDisposable
    {
        static readonly object fileLock = new object();
        readonly List<RollingFlatFileTraceListenerData> files;

        internal LogWriter(List<RollingFlatFileTraceListenerData> files)
        {
            this.files = files;
        }

        public void Write(LogEntry entry)
        {
            // Every entry goes to every rolling flat file listener in one fixed layout; unlike
            // Enterprise Library, this stub applies no categories, filters or formatter templates,
            // and never rolls the file over by size or interval.
            foreach (RollingFlatFileTraceListenerData file in files)
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.FileName);
                string text = string.Join(Environment.NewLine, new[]
                {
                    file.Header,
                    "Timestamp: " + entry.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss") + " UTC",
                    "Severity: " + entry.Severity,
                    "Title: " + entry.Title,
                    "Message: " + entry.Message,
                    file.Footer,
                    string.Empty
                });
                lock (fileLock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.AppendAllText(path, text);
                }
            }
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    /// <summary>
    /// The "loggingConfiguration" section: its &lt;listeners&gt; each name their data class in
    /// listenerDataType; what else the section holds is not read.
    /// </summary>
    public class LoggingSettings : ConfigurationSection
    {
        public const string SectionName = "loggingConfiguration";

        [ConfigurationProperty("listeners")]
        public TraceListenerDataCollection TraceListeners
        {
            get { return (TraceListenerDataCollection)base["listeners"]; }
        }

        /// <summary>
        /// The section's categorySources, formatters and other attributes and elements are skipped
        /// here unread, where Enterprise Library reads them.
        /// </summary>
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            return true;
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, System.Xml.XmlReader reader)
        {
            reader.Skip();
            return true;
        }
    }

    /// <summary>
    /// Holds each &lt;add&gt; as it was read, and hands it out as an instance of the class that
    /// its listenerDataType names.
    /// </summary>
    public class TraceListenerDataCollection : ConfigurationElementCollection, IEnumerable<TraceListenerData>
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new TraceListenerData();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((TraceListenerData)element).Name;
        }

        public new IEnumerator<TraceListenerData> GetEnumerator()
        {
            foreach (TraceListenerData element in (System.Collections.IEnumerable)this)
            {
                string typeName;
                element.attributes.TryGetValue("listenerDataType", out typeName);
                Type type = string.IsNullOrEmpty(typeName) ? typeof(TraceListenerData) : Type.GetType(typeName, true);
                TraceListenerData listener = (TraceListenerData)Activator.CreateInstance(type);
                listener.name = element.Name;
                listener.attributes = element.attributes;
                yield return listener;
            }
        }
    }

    public class TraceListenerData : ConfigurationElement
    {
        internal string name;
        internal Dictionary<string, string> attributes = new Dictionary<string, string>();

        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return name ?? (string)base["name"]; }
        }

        protected string Attribute(string attributeName)
        {
            string value;
            attributes.TryGetValue(attributeName, out value);
            return value;
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string attributeName, string value)
        {
            attributes[attributeName] = value;
            return true;
        }
    }

    public class RollingFlatFileTraceListenerData : TraceListenerData
    {
        public string FileName
        {
            get { return Attribute("fileName"); }
        }

        public string Header
        {
            get { return Attribute("header"); }
        }

        public string Footer
        {
            get { return Attribute("footer"); }
        }
    }
}
