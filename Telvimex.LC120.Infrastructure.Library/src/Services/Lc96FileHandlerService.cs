/*
 * Reads and writes the program's own experiment zip containers. ReadEntries loads every file entry
 * into memory and refuses the file unless both the hash entry and experiment.xml exist and the
 * hash recomputed over the other entries matches. LoadFile then deserializes experiment.xml, adds
 * each module entry to the container and sets the origin. SaveFile builds the entries in ordinal
 * name order, numbers module entries consecutively, hashes them with the same Hash routine used on
 * load, and writes the zip in one go. LoadDefinitionFromFile reuses LoadFile, then strips run
 * results through ExperimentDefinition.Copy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Ionic.Zip;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Exceptions;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// The program's experiment files (.lc96p with raw data, .lc96u without; .lc96 read as an
    /// older file): a zip container holding
    /// <list type="bullet">
    /// <item>"experiment.xml": the domain model (entities, links, available categories),</item>
    /// <item>"modules/NNN.xml": the data of one module (general and calculated XML),</item>
    /// <item>"hash": the SHA-256 (hex) of all other entries, names and contents in name order.</item>
    /// </list>
    /// The XML entries are checked against ExperimentFile.xsd. A file that is no such zip, misses
    /// an entry or whose content does not match its hash is refused with InvalidHashKeyException.
    /// </summary>
    public class Lc96FileHandlerService : ILc96FileHandlerService
    {
        internal const string ExperimentEntry = "experiment.xml";
        internal const string HashEntry = "hash";
        /// <summary>
        /// Module entries are found by this prefix with an ordinal comparison, so a differently
        /// cased folder name is not read as module data.
        /// </summary>
        internal const string ModulesFolder = "modules/";
        internal const string LegacyExtension = ".lc96";

        public DomainModelContainer LoadFile(string filePath, IRdmlMappingResolver mappingResolver, bool loadAsReadOnly)
        {
            // Any container problem throws InvalidHashKeyException before deserialization starts;
            // experiment.xml is checked to be present, so the indexer below cannot miss.
            Dictionary<string, byte[]> entries = ReadEntries(filePath);

            DomainModelContainer container;
            using (MemoryStream stream = new MemoryStream(entries[ExperimentEntry]))
            {
                container = DomainModelSerializer.Read(stream);
            }
            // Ordinal order reproduces the write order for three-digit numbers: "modules/002.xml"
            // comes before "modules/010.xml".
            foreach (KeyValuePair<string, byte[]> entry in entries.Where(e => e.Key.StartsWith(ModulesFolder, StringComparison.Ordinal)).OrderBy(e => e.Key, StringComparer.Ordinal))
            {
                ReadModuleData(container, entry.Value);
            }

            // The legacy extension wins over the read-only checks, so a .lc96 file opened with
            // loadAsReadOnly true is still FromLegacyFile.
            if (string.Equals(Path.GetExtension(filePath), LegacyExtension, StringComparison.OrdinalIgnoreCase))
            {
                container.ExperimentOrigin = ExperimentOriginOption.FromLegacyFile;
            }
            else if (loadAsReadOnly || new FileInfo(filePath).IsReadOnly)
            {
                container.ExperimentOrigin = ExperimentOriginOption.FromReadOnlyFile;
            }
            else
            {
                container.ExperimentOrigin = ExperimentOriginOption.FromWritableFile;
            }
            return container;
        }

        public DomainModelContainer LoadDefinitionFromFile(string filePath, IRdmlMappingResolver mappingResolver)
        {
            // Copy does not touch ExperimentOrigin, so a definition keeps FromLegacyFile for .lc96
            // files and FromReadOnlyFile otherwise.
            return ExperimentDefinition.Copy(this.LoadFile(filePath, mappingResolver, true));
        }

        /// <summary>
        /// Writes the experiment; from then on it is an experiment of a writable file.
        /// </summary>
        public void SaveFile(string filePath, DomainModelContainer domainModelContainer)
        {
            if (domainModelContainer == null)
            {
                throw new ArgumentNullException("domainModelContainer");
            }
            // The ordinal sorted dictionary adds zip entries in the same order Hash walks them;
            // Add would throw on a repeated name.
            SortedDictionary<string, byte[]> entries = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
            using (MemoryStream stream = new MemoryStream())
            {
                DomainModelSerializer.Write(domainModelContainer, stream);
                entries.Add(ExperimentEntry, stream.ToArray());
            }
            // The counter runs across all experiments: two experiments with two and one modules
            // give 001, 002 and 003. Null module values are skipped and use no number.
            int number = 0;
            foreach (string experimentId in domainModelContainer.ModulesDataExperimentIds)
            {
                foreach (KeyValuePair<string, ModuleData> module in domainModelContainer.GetModulesDataForExperiment(experimentId))
                {
                    if (module.Value != null)
                    {
                        // Experiment and module ids travel as attributes inside the entry, so the
                        // entry name only fixes the order.
                        entries.Add(ModulesFolder + (++number).ToString("000", CultureInfo.InvariantCulture) + ".xml", WriteModuleData(experimentId, module.Key, module.Value));
                    }
                }
            }

            byte[] file;
            // The zip is built in memory and the file is written only after Save succeeds, so a
            // failure while serializing or zipping leaves an existing file as it was.
            using (ZipFile zip = new ZipFile())
            using (MemoryStream stream = new MemoryStream())
            {
                foreach (KeyValuePair<string, byte[]> entry in entries)
                {
                    zip.AddEntry(entry.Key, entry.Value);
                }
                // The hash covers only the entries above, not itself; ASCII suffices for hex
                // digits.
                zip.AddEntry(HashEntry, Encoding.ASCII.GetBytes(Hash(entries)));
                zip.Save(stream);
                file = stream.ToArray();
            }
            File.WriteAllBytes(filePath, file);
            domainModelContainer.ExperimentOrigin = ExperimentOriginOption.FromWritableFile;
        }

        /// <summary>
        /// The entries of the container, checked against the hash.
        /// </summary>
        private static Dictionary<string, byte[]> ReadEntries(string filePath)
        {
            byte[] file = File.ReadAllBytes(filePath);
            Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.Ordinal);
            try
            {
                using (MemoryStream fileStream = new MemoryStream(file))
                {
                    // IsZipFile reads from the stream, which is why the position is reset before
                    // ZipFile.Read.
                    if (!ZipFile.IsZipFile(fileStream, false))
                    {
                        throw new InvalidHashKeyException("The file \"" + filePath + "\" is not an experiment file.");
                    }
                    fileStream.Position = 0;
                    using (ZipFile zip = ZipFile.Read(fileStream))
                    {
                        foreach (ZipEntry entry in zip.Where(e => !e.IsDirectory))
                        {
                            using (MemoryStream content = new MemoryStream())
                            {
                                entry.Extract(content);
                                // A repeated entry name keeps the content of the last such entry.
                                entries[entry.FileName] = content.ToArray();
                            }
                        }
                    }
                }
            }
            catch (ZipException exception)
            {
                // Zip reading and extraction errors are turned into the same exception type as a
                // hash mismatch, so callers handle one refusal.
                throw new InvalidHashKeyException("The experiment file \"" + filePath + "\" is damaged: " + exception.Message);
            }

            byte[] storedHash;
            if (!entries.TryGetValue(HashEntry, out storedHash) || !entries.ContainsKey(ExperimentEntry))
            {
                throw new InvalidHashKeyException("The file \"" + filePath + "\" is not an experiment file.");
            }
            // The hash entry is removed before hashing, since it covers only the other entries;
            // this also keeps it out of what LoadFile sees.
            entries.Remove(HashEntry);
            // Trim accepts a trailing newline or spaces, and the case-insensitive compare accepts
            // upper-case hex.
            if (!string.Equals(Encoding.ASCII.GetString(storedHash).Trim(), Hash(entries), StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidHashKeyException("The content of the experiment file \"" + filePath + "\" does not match its hash key.");
            }
            return entries;
        }

        /// <summary>SHA-256 (hex) over each entry's name, a zero byte and its content, in name order.</summary>
        private static string Hash(IEnumerable<KeyValuePair<string, byte[]>> entries)
        {
            using (SHA256 sha = SHA256.Create())
            {
                foreach (KeyValuePair<string, byte[]> entry in entries.OrderBy(e => e.Key, StringComparer.Ordinal))
                {
                    // The zero byte separates name from content: name "a" with content "bc" hashes
                    // "a\0bc", unlike name "ab" with content "c", which hashes "ab\0c".
                    byte[] name = Encoding.UTF8.GetBytes(entry.Key + "\0");
                    sha.TransformBlock(name, 0, name.Length, null, 0);
                    sha.TransformBlock(entry.Value, 0, entry.Value.Length, null, 0);
                }
                // The digest is only available after the final block; it is formatted as 64
                // lower-case hex characters.
                sha.TransformFinalBlock(new byte[0], 0, 0);
                return string.Concat(sha.Hash.Select(b => b.ToString("x2", CultureInfo.InvariantCulture)));
            }
        }

        private static byte[] WriteModuleData(string experimentId, string moduleId, ModuleData data)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true }))
                {
                    writer.WriteStartElement("moduleData");
                    writer.WriteAttributeString("experimentId", experimentId);
                    writer.WriteAttributeString("moduleId", moduleId);
                    WriteElements(writer, "generalData", data.GeneralData);
                    WriteElements(writer, "calculatedData", data.CalculatedData);
                    writer.WriteEndElement();
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// A null array writes no element at all, while an empty array writes an empty element;
        /// ReadElements returns null and an empty array for these, so the difference survives a
        /// save and load.
        /// </summary>
        private static void WriteElements(XmlWriter writer, string name, XmlElement[] elements)
        {
            if (elements != null)
            {
                writer.WriteStartElement(name);
                foreach (XmlElement element in elements)
                {
                    element.WriteTo(writer);
                }
                writer.WriteEndElement();
            }
        }

        private static void ReadModuleData(DomainModelContainer container, byte[] content)
        {
            XDocument validated;
            using (MemoryStream stream = new MemoryStream(content))
            {
                // The entry is validated as an XDocument and then copied into an XmlDocument,
                // because ModuleData holds XmlElement arrays.
                validated = DomainModelSerializer.LoadValidated(stream);
            }
            XmlDocument document = new XmlDocument();
            using (XmlReader reader = validated.CreateReader())
            {
                document.Load(reader);
            }
            XmlElement root = document.DocumentElement;
            container.WriteModuleData(root.GetAttribute("experimentId"), root.GetAttribute("moduleId"), new ModuleData
            {
                GeneralData = ReadElements(root, "generalData"),
                CalculatedData = ReadElements(root, "calculatedData"),
            });
        }

        private static XmlElement[] ReadElements(XmlElement root, string name)
        {
            XmlElement part = root[name];
            // Only element children are kept; text and comment nodes directly under the part are
            // dropped.
            return part == null ? null : part.ChildNodes.OfType<XmlElement>().ToArray();
        }
    }
}
