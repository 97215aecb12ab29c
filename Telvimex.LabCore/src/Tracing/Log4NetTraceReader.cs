namespace Telvimex.LabCore.Tracing
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml;
    using Collections;
    using Telvimex.LabCore.Configuration.Sources;

    /// <summary>
    /// Core implementation for reading log4net logs.
    /// </summary>
    public sealed class Log4NetTraceReader : TraceReaderBase
    {
        /// <summary>
        /// Chosen as the column separator because it is a private-use character that is unlikely to
        /// appear inside message text; the constructor may replace it with one read from the layout
        /// header.
        /// </summary>
        private const char DefaultSeparator = '\uf033';
        private const char DefaultWidthSeparator = ':';
        private const string DefaultTraceEntryTerminator = "[EOL]";
        private const string Log4NetSectionName = "log4net";
        private const string Log4NetFileNameQuery = "//appender/file";
        private const string Log4NetHeaderQuery = "//appender/layout/header";
        private string header;

        /// <summary>
        /// Initializes a new instance of the <see cref="Log4NetTraceReader"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <exception cref="System.ArgumentNullException">Configuration is not set to an instance of an object.;configuration</exception>
        public Log4NetTraceReader(IConfigurationSource configuration)
            : this(DefaultSeparator, DefaultWidthSeparator, DefaultTraceEntryTerminator)
        {
            Guard.ArgumentIsNotNull(configuration, "configuration");
            // A missing log4net section leaves the defaults in place and leaves TraceLocation
            // unset, so ReadTraceUpdates has no file to read until ReadTrace is called with a
            // path.
            DefaultSection log4NetConfig = configuration.GetSection(Log4NetSectionName) as DefaultSection;

            if (log4NetConfig != null)
            {
                string xmlConfig = log4NetConfig.SectionInformation.GetRawXml();
                XmlDocument log4NetXmlDoc = new XmlDocument();

                log4NetXmlDoc.LoadXml(xmlConfig);
                // The file path and the header come from the appender's "value" attributes. If
                // the file node is absent, this throws; an absent header node leaves the default
                // separators and terminator in place.
                TraceLocation = log4NetXmlDoc.SelectSingleNode(Log4NetFileNameQuery).Attributes.GetNamedItem("value").InnerText;
                // The trailing whitespace is trimmed so that the header can later be compared with
                // the first line of the file, which the split on "\r\n" has already stripped of
                // its line break.
                XmlNode headerNode = log4NetXmlDoc.SelectSingleNode(Log4NetHeaderQuery);
                header = headerNode == null ? string.Empty : headerNode.Attributes.GetNamedItem("value").InnerText.TrimEnd();

                bool widthSeparatorInitialized = false;
                bool separatorInitialized = false;

                // The scan stops once both separators are found, so the Terminator branch inside
                // the loop is never reached and the default terminator stays in effect.
                for (int number = 0; number < header.Length && (!widthSeparatorInitialized || !separatorInitialized); ++number)
                {
                    if (!char.IsLetterOrDigit(header[number]))
                    {
                        if (!widthSeparatorInitialized)
                        {
                            WidthSeparator = header[number];
                            widthSeparatorInitialized = true;
                        }
                        else if (!separatorInitialized)
                        {
                            Separator = header[number];
                            separatorInitialized = true;
                        }
                        else if (widthSeparatorInitialized)
                        {
                            if (separatorInitialized)
                            {
                                Terminator = header.Substring(number);
                            }
                        }
                    }
                }
            }
        }

        private Log4NetTraceReader(char separator, char widthSeparator, string terminator)
        {
            Guard.ArgumentIsNotNullOrEmpty(terminator, "terminator");

            Separator = separator;
            WidthSeparator = widthSeparator;
            Terminator = terminator;
        }

        private char Separator
        {
            get;
            set;
        }

        private char WidthSeparator
        {
            get;
            set;
        }

        private string Terminator
        {
            get;
            set;
        }

        private bool Update
        {
            get;
            set;
        }

        /// <summary>
        /// Reads the trace.
        /// </summary>
        /// <param name="traceLocation">The trace location.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="traceLocation"/> is either null or empty.</exception>
        /// <remarks>Overrides the default behavior to ensure proper log loading.</remarks>
        public override void ReadTrace(string traceLocation)
        {
            Guard.ArgumentIsNotNullOrEmpty(traceLocation, "traceLocation");

            if (File.Exists(traceLocation))
            {
                using (Stream traceStream = new FileStream(traceLocation, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    StreamReader reader = new StreamReader(traceStream);
                    ReadTrace(reader);
                }

                TraceLocation = traceLocation;
            }
        }

        /// <summary>
        /// Reads the trace updates.
        /// </summary>
        /// <exception cref="InvalidOperationException">No trace location has been set.</exception>
        public override void ReadTraceUpdates()
        {
            Update = true;
            ReadTrace(TraceLocation);
            Update = false;
        }

        private void ReadTrace(StreamReader traceStream)
        {
            Guard.ArgumentIsNotNull(traceStream, "traceStream");

            // Entries are split on CRLF only, and blank lines are dropped. An entry that contains
            // a lone LF stays within one row.
            string[] rawEntries = ReadRawData(traceStream).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            if (rawEntries.Length > 0)
            {
                // On an update the stream starts part-way through the file, so its first line is
                // an entry rather than the header, and the headers must be kept.
                if (!Update)
                {
                    PopulateHeaders(rawEntries[0]);
                }

                PopulateEntries(rawEntries);
            }
        }

        private void PopulateEntries(string[] rawEntries)
        {
            // Entries are replaced rather than appended, so after an update the list holds only
            // the lines written since the previous read.
            TraceEntries.Clear();
            TraceEntries.AddRange(rawEntries.ToCollection().ConvertAll(entry => new TraceReadEntry(entry, Separator)));

            // TraceEntries is never empty here, because the caller only gets this far when
            // rawEntries has at least one line.
            if (TraceEntries[0].RawEntryText.Equals(header))
            {
                TraceEntries.RemoveAt(0);
            }
        }

        private void PopulateHeaders(string rawHeaderText)
        {
            Guard.ArgumentIsNotNullOrEmpty(rawHeaderText, "rawHeaderText");

            // TraceEntry headers are read from the first log-entry.
            TraceHeaders.Clear();
            // Terminator is a plain substring removal, so every occurrence in the header line is
            // removed, not only the one at the end.
            rawHeaderText = rawHeaderText.Replace(Terminator, string.Empty);

            // Remove the widths, which are assumed to be the numbers in between the WidthSeparator and the Separator...
            // Example: %-05level:5%Separator%message{1234:message}%Separator%... where Separator = '\uf033' and WidthSeparator = ':'
            rawHeaderText = Regex.Replace(rawHeaderText, WidthSeparator + "[\\d]+", string.Empty);

            TraceHeaders.AddRange(rawHeaderText.Split(Separator));
        }

        private string ReadRawData(StreamReader traceStream)
        {
            Guard.ArgumentIsNotNull(traceStream, "traceStream");

            // When the file is shorter than the last recorded size, reading restarts from the
            // beginning instead of seeking past the end.
            if (Update && DataSize <= traceStream.BaseStream.Length)
            {
                traceStream.BaseStream.Position = DataSize;
            }

            // The length is recorded before the data is read, so anything appended during
            // ReadToEnd is returned now and read a second time on the next update.
            DataSize = traceStream.BaseStream.Length;

            return traceStream.ReadToEnd();
        }
    }
}
