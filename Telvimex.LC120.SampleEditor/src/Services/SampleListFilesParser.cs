using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.SampleEditor.Services
{
    /// <summary>
    /// Reads the sample lists other programs hand over for a plate.
    /// <para>
    /// A sample preparation list (".txt" or ".xml") names, per well, the sample with its notes.
    /// As text it is tab-separated, one well per line; a first line naming the columns
    /// (Position, Sample Name, Note, Preparation Notes, in any order) is optional, without it the
    /// columns are in that order. As XML every element with a Position (attribute or child
    /// element) is a well, its SampleName (or Name), Note and PreparationNotes taken the same way.
    /// </para>
    /// <para>
    /// A target list (".txt") names, per well, the gene measured with the first channel:
    /// tab-separated Position and Target Name, with an optional header line.
    /// </para>
    /// Positions are written as the plate names them ("A01" becomes "A1"); lines without a
    /// position are skipped.
    /// </summary>
    public static class SampleListFilesParser
    {
        private static readonly string[] PositionHeaders = { "position", "well", "pos" };

        private static readonly string[] NameHeaders = { "sample name", "samplename", "name" };

        private static readonly string[] NoteHeaders = { "note", "notes", "sample note", "samplenote" };

        private static readonly string[] PreparationNoteHeaders = { "preparation notes", "preparationnotes", "preparation note", "sample prep notes", "prep notes" };

        private static readonly string[] TargetHeaders = { "target name", "targetname", "target", "gene name", "gene" };

        /// <summary>
        /// Reads a sample preparation list (text or XML, by the file extension).
        /// </summary>
        public static IEnumerable<SampleInfo> ParseMagnaPureSampleFile(string filePath)
        {
            if (string.Equals(Path.GetExtension(filePath), ".xml", StringComparison.OrdinalIgnoreCase))
            {
                return ParseXmlSampleFile(File.ReadAllText(filePath));
            }

            return ParseDelimitedLines(
                File.ReadAllLines(filePath),
                new[] { PositionHeaders, NameHeaders, NoteHeaders, PreparationNoteHeaders },
                values => new SampleInfo { SampleName = values[1], SampleNote = values[2], SamplePreparationNotes = values[3] });
        }

        /// <summary>
        /// Reads a target list.
        /// </summary>
        public static IEnumerable<SampleInfo> ReadRealTimeReadySampleListFile(string filePath)
        {
            return ParseDelimitedLines(
                File.ReadAllLines(filePath),
                new[] { PositionHeaders, TargetHeaders },
                values => new SampleInfo { TargetName = values[1] });
        }

        private static IEnumerable<SampleInfo> ParseXmlSampleFile(string text)
        {
            var result = new List<SampleInfo>();
            XDocument document = XDocument.Parse(text);
            foreach (XElement element in document.Descendants())
            {
                string position = NormalizePosition(Value(element, "Position"));
                if (position != null)
                {
                    result.Add(new SampleInfo
                    {
                        Position = position,
                        SampleName = Value(element, "SampleName") ?? Value(element, "Name"),
                        SampleNote = Value(element, "Note"),
                        SamplePreparationNotes = Value(element, "PreparationNotes")
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Reads tab-separated lines whose first column is the position. The column order comes
        /// from a header line if the first line names the position column, else the default
        /// order of the header names given.
        /// </summary>
        private static IEnumerable<SampleInfo> ParseDelimitedLines(IEnumerable<string> lines, string[][] headers, Func<string[], SampleInfo> create)
        {
            var result = new List<SampleInfo>();
            int[] columns = Enumerable.Range(0, headers.Length).ToArray();
            bool first = true;
            foreach (string line in lines)
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                string[] fields = line.Split('\t').Select(f => f.Trim().Trim('"')).ToArray();
                if (first)
                {
                    first = false;
                    string[] names = fields.Select(f => f.ToLower(CultureInfo.InvariantCulture)).ToArray();
                    if (names.Any(n => headers[0].Contains(n)))
                    {
                        columns = headers.Select(h => Array.FindIndex(names, n => h.Contains(n))).ToArray();
                        continue;
                    }
                }

                string[] values = columns.Select(c => c >= 0 && c < fields.Length ? fields[c] : null).ToArray();
                string position = NormalizePosition(values[0]);
                if (position != null)
                {
                    SampleInfo info = create(values);
                    info.Position = position;
                    result.Add(info);
                }
            }

            return result;
        }

        private static string Value(XElement element, string name)
        {
            XAttribute attribute = element.Attributes().FirstOrDefault(a => string.Equals(a.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
            if (attribute != null)
            {
                return attribute.Value.Trim();
            }

            XElement child = element.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase) && !e.HasElements);
            return child != null ? child.Value.Trim() : null;
        }

        private static string NormalizePosition(string position)
        {
            if (string.IsNullOrWhiteSpace(position))
            {
                return null;
            }

            try
            {
                return PositionStringToPointConverter.ConvertBack(PositionStringToPointConverter.Convert(position.Trim()));
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
