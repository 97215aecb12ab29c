/*
 * Persists the registered instruments as XML at a fixed path and rebuilds Instrument objects from
 * it. Load reads the file through the generated RegisteredInstruments type and copies each entry's
 * address, default flag, location and comments onto a new Instrument; Store maps the other way and
 * writes the result. A missing file, or one that fails to deserialize, loads as an empty list,
 * while a serialization failure during Store is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using Telvimex.LC120.InstrumentManager.Model.Interfaces;

namespace Telvimex.LC120.InstrumentManager.Model
{
    /// <summary>
    ///     Loads and stores instruments to xml-file.
    /// </summary>
    public class InstrumentXmlStorageHandler : IInstrumentStorageHandler
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(InstrumentXmlStorageHandler));

        private readonly string filePath;

        /// <summary>
        ///     Initializes a new instance of the <see cref="InstrumentXmlStorageHandler" /> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <exception cref="ArgumentException">path;Argument can not be null or whitespace.</exception>
        public InstrumentXmlStorageHandler(string path)
        {
            // Null, empty and whitespace-only paths are rejected up front, so the file calls below
            // always receive a non-blank path.
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentException("path", "Argument can not be null or whitespace.");
            }

            this.filePath = path;
        }

        /// <summary>
        ///     Loads the instruments from the xml-file.
        /// </summary>
        /// <returns>Enumerable list of <see cref="IInstrument" /> objects.</returns>
        public IEnumerable<IInstrument> Load()
        {
            var instrumentsList = new List<IInstrument>();
            // With no file yet, the empty list is returned instead of failing.
            if (File.Exists(this.filePath))
            {
                var serializer = new XmlSerializer(typeof (RegisteredInstruments));
                RegisteredInstruments serializedInstruments = null;
                using (var reader = XmlReader.Create(this.filePath))
                {
                    try
                    {
                        // A document that does not fit RegisteredInstruments throws
                        // InvalidOperationException, which is logged; serializedInstruments then
                        // stays null and the empty list is returned.
                        serializedInstruments = (RegisteredInstruments)serializer.Deserialize(reader);
                    }
                    catch (InvalidOperationException e)
                    {
                        log.Error(string.Format(CultureInfo.CurrentCulture, "Failed to load instruments - {0}", e.Message));
                    }
                }

                // InstrumentInfo can be null even when the document was read, so both are checked.
                if (serializedInstruments != null && serializedInstruments.InstrumentInfo != null)
                {
                    foreach (var instrumentInfo in serializedInstruments.InstrumentInfo)
                    {
                        // Only four fields are carried over; the stored name is not read, each
                        // Instrument gets a new Id, and a non-null IpHost sets its status to
                        // Looking.
                        instrumentsList.Add(new Instrument
                            { 
                                IpHost = instrumentInfo.ipAddress,
                                IsDefault = instrumentInfo.isDefault,
                                Location = instrumentInfo.location,
                                Comments = instrumentInfo.comments,
                            });
                    }
                }
            }

            return instrumentsList;
        }

        /// <summary>
        ///     Saves the instruments to xml-file.
        /// </summary>
        /// <param name="instrumentsToStore">The source list.</param>
        public void Store(IEnumerable<IInstrument> instrumentsToStore)
        {
            var instrumentStorage = new RegisteredInstruments();
            var storageInstruments = new List<instrumentInfoType>();
            // A null input produces a file with no InstrumentInfo entries rather than an
            // exception.
            if (instrumentsToStore != null)
            {
                foreach (var instrument in instrumentsToStore)
                {
                    storageInstruments.Add(new instrumentInfoType
                    {
                        ipAddress = instrument.IpHost,
                        isDefault = instrument.IsDefault,
                        location = instrument.Location,
                        comments = instrument.Comments
                    });
                }
            }

            instrumentStorage.InstrumentInfo = storageInstruments.ToArray();

            // Creates the target folder on the first save.
            if (!Directory.Exists(Path.GetDirectoryName(this.filePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(this.filePath));
            }

            var serializer = new XmlSerializer(typeof(RegisteredInstruments));
            // The document is built in memory first, so the file is only overwritten once
            // serialization has succeeded.
            using (var buffer = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(buffer, new XmlWriterSettings { Indent = true }))
                {
                    try
                    {
                        serializer.Serialize(writer, instrumentStorage);
                        writer.Flush();
                    }
                    catch (InvalidOperationException e)
                    {
                        log.Error(string.Format(CultureInfo.CurrentCulture, "Failed to save instruments - {0}", e));
                        // Rethrown after logging; because the bytes are still only in memory, the
                        // existing file is left as it was.
                        throw;
                    }
                }

                // Runs after the writer's using block has flushed and closed it, so the buffer
                // holds the whole document, which replaces the file in one call.
                File.WriteAllBytes(this.filePath, buffer.ToArray());
            }
        }
    }
}
