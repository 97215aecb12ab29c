/*
 * Turns pasted tab-separated or comma/semicolon-separated text into sample rows, keeping one row
 * per distinct position and dye pair. Both public entry points split the text into a list of field
 * arrays and pass it to ParseFileds. ParseFileds maps a recognized header row to internal column
 * keys, or falls back to the caller's column order. It then checks each row's color, position,
 * dye, sample type and concentration against the plate size and the supplied dyes and types.
 * Problems are added to the caller's message list instead of being thrown, and rows without a
 * valid position or dye are dropped. CSV parsing tries a second time with the other delimiter when
 * the first pass gives no rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using log4net;
using Microsoft.VisualBasic.FileIO;
using Telvimex.LC120.Core;
using Telvimex.LC120.SampleEditor.Configuration;
using Telvimex.LC120.SampleEditor.Controls;
using Telvimex.LC120.SampleEditor.Model;
using Telvimex.LC120.SampleEditor.Properties;

namespace Telvimex.LC120.SampleEditor.Utilities
{
    public static class DelimitedTextSamplesParser
    {
        /// <summary>
        /// Used only by ParseCsvText, to log parser and format failures that would otherwise be
        /// swallowed.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(typeof(DelimitedTextSamplesParser));

        /// <summary>
        /// Splits the text on '\n', dropping empty lines, then splits each line on '\t'. A null
        /// text gives no rows, so ParseFileds adds the no-header message and returns an empty list.
        /// With CRLF text, a '\r' stays at the end of each line's last field; it is removed later
        /// by Trim, or it makes a last-column caption unrecognized.
        /// </summary>
        public static IEnumerable<ISampleRow> ParseTabDelimitedText(string tabDelimitedSamplesText, string[] columns, IEnumerable<ISampleType> supportedTypes, IEnumerable<IDye> availableDyes, Size plateSize, string defaultGeneName, ref List<string> outputMessages)
        {
            if (columns == null)
                throw new ArgumentNullException("columns", "Argument can not be null.");
            if (supportedTypes == null)
                throw new ArgumentNullException("supportedTypes", "Argument can not be null.");
            if (availableDyes == null)
                throw new ArgumentNullException("availableDyes", "Argument can not be null.");

            var rowSeparator = new char[] { '\n' };
            var columnSeparator = new char[] { '\t' };
            string[] rows = new string[0];
            if (tabDelimitedSamplesText != null)
                rows = tabDelimitedSamplesText.Split(rowSeparator, int.MaxValue, StringSplitOptions.RemoveEmptyEntries);
            // Empty fields are kept so that each field index stays aligned with its header index,
            // for example "A1\t\tFAM" still places FAM in the third column.
            var columnsTablulated = rows.Select(item => item.Split(columnSeparator, int.MaxValue, StringSplitOptions.None)).ToList();
            return ParseFileds(columns, supportedTypes, availableDyes, plateSize, defaultGeneName, outputMessages, columnsTablulated);
        }

        /// <summary>
        /// Shared by both parsers. When a header row is recognized, it is removed from
        /// columnsTablulated, so the caller's list is changed. All messages go into outputMessages.
        /// </summary>
        private static IEnumerable<ISampleRow> ParseFileds(string[] columns, IEnumerable<ISampleType> supportedTypes, IEnumerable<IDye> availableDyes, Size plateSize, string defaultGeneName, List<string> outputMessages, List<string[]> columnsTablulated)
        {
            var samplesToReturn = new List<ISampleRow>();

            var headers = new List<string>();
            var hasHeaders = false;
            if (columnsTablulated.Count > 0)
            {
                // Translates each caption of the first row from display text to the internal key
                // tested in the row switch below. Unknown captions are kept as they are, without
                // trimming, so later indexes still line up; these captions match no case and their
                // columns are ignored.
                for (var i = 0; i < columnsTablulated[0].Length; ++i)
                {
                    switch (columnsTablulated[0][i].Trim())
                    {
                        case "Position":
                            headers.Add("Position"); break;
                        case "Dye":
                            headers.Add("Dye"); break;
                        case "Sample Type":
                            headers.Add("SampleType"); break;
                        case "Sample Name":
                            headers.Add("SampleName"); break;
                        case "Gene Name":
                            headers.Add("Gene"); break;
                        case "Concentration":
                            headers.Add("Concentration"); break;
                        case "Condition Name":
                            headers.Add("Condition"); break;
                        case "Notes":
                            headers.Add("Notes"); break;
                        case "Sample Prep Notes":
                            headers.Add("PrepNotes"); break;
                        case "Color":
                            headers.Add("Color"); break;
                        case "Number":
                            headers.Add("Number"); break;
                        case "Replicate Group":
                            headers.Add("Replicate Group"); break;
                        default:
                            headers.Add(columnsTablulated[0][i]); break;
                    }
                }
                // The first row counts as headers only if both the Position and Dye captions are
                // present. A first row such as "A1\tFAM" matches neither, so it stays as data and
                // the caller's column order is used.
                if (headers.Contains("Position") && headers.Contains("Dye"))
                {
                    hasHeaders = true;
                    columnsTablulated.RemoveAt(0);
                }
            }

            // no headers are provided, therefore we assume we have the full set of columns
            if (!hasHeaders)
            {
                // The caller's columns must already use the internal keys (Position, Dye,
                // SampleType, SampleName, ...), because they are matched directly by the row
                // switch.
                headers = new List<string>(columns);
                outputMessages.Add(ClipboardSamplesParserResources.NoHeaderText);
            }

            // Counts data rows from 1 after any header row has been removed, so messages refer to
            // data rows, not lines of the text.
            int rowNumber = 0;
            foreach (var item in columnsTablulated)
            {
                ++rowNumber;
                string position = null;
                IDye dye = null;
                

                int? typeKey = null;
                string name = null;
                string note = null;
                string condition = null;
                string preparationNote = null;
                string gene = null;
                double? concentration = null;
                Color? color = null;

                // The loop runs over headers, not fields. Extra trailing fields are ignored, and a
                // short row leaves the missing values null.
                for (var columnIndex = 0; columnIndex < headers.Count; ++columnIndex)
                {
                    if (columnIndex >= item.Length || item[columnIndex] == null)
                        continue;

                    switch (headers[columnIndex])
                    {
                        case "Color":

                            try
                            {
                                // A badly formed color is reported but does not drop the row.
                                // Color stays null, so IsColorDefined is set to false later.
                                color = ColorToStringConverter.ConvertBack(item[columnIndex].Trim(), ';');
                            }
                            catch (FormatException)
                            {
                                color = null;
                                outputMessages.Add(FormatMessage(rowNumber, "Color", ClipboardSamplesParserResources.InvalidInput, item[columnIndex].Trim(), string.Empty));
                            }
                            break;
                        case "Position":
                            try
                            {
                                // X is checked against the plate height and Y against the width,
                                // both zero-based. For a Size of width 12 and height 8, X must be
                                // 0 to 7 and Y 0 to 11. The trimmed text is stored, not the point.
                                // An invalid position leaves position null, which drops the row.
                                Point p = PositionStringToPointConverter.Convert(item[columnIndex].Trim());
                                if (p.X >= 0 && p.X < plateSize.Height && p.Y >= 0 && p.Y < plateSize.Width)
                                    position = item[columnIndex].Trim();
                                else
                                {
                                    position = null;
                                    outputMessages.Add(FormatMessage(rowNumber, "Position", ClipboardSamplesParserResources.InvalidInput, item[columnIndex].Trim(), ClipboardSamplesParserResources.PositionOutOfRange + " " + ClipboardSamplesParserResources.RowIgnored));
                                }
                            }
                            catch (FormatException)
                            {
                                position = null;
                                outputMessages.Add(FormatMessage(rowNumber, "Position", ClipboardSamplesParserResources.InvalidInput, item[columnIndex].Trim(), ClipboardSamplesParserResources.RowIgnored));
                            }
                            break;
                        case "Dye":
                            // Dye names are matched without regard to case, using the invariant
                            // culture, and the first match wins. An unknown dye is reported and
                            // leaves dye null, which drops the row.
                            dye = availableDyes.Where(d => d.Name.ToLower(CultureInfo.InvariantCulture) == item[columnIndex].Trim().ToLower(CultureInfo.InvariantCulture)).FirstOrDefault();
                            if (dye == null)
                                outputMessages.Add(FormatMessage(rowNumber, "Dye", ClipboardSamplesParserResources.InvalidInput, item[columnIndex].Trim(), ClipboardSamplesParserResources.RowIgnored));
                            break;
                        case "SampleType":
                            // The cast to int? makes FirstOrDefault return null instead of 0 when
                            // no name matches, so a real key of 0 is still distinguishable. An
                            // unmatched type is reported but the row is kept, and the type is
                            // later stored as -1.
                            typeKey = supportedTypes.Where(t => t.Name.ToLower(CultureInfo.InvariantCulture) == item[columnIndex].Trim().ToLower(CultureInfo.InvariantCulture)).Select(t => (int?)t.BusinessKey).FirstOrDefault();

                            if (typeKey == null)
                                outputMessages.Add(FormatMessage(rowNumber, "Sample Type", ClipboardSamplesParserResources.InvalidInput, item[columnIndex].Trim(), null));
                            break;
                        case "SampleName":
                            name = item[columnIndex].Trim();
                            break;
                        case "Gene":
                            gene = item[columnIndex].Trim();
                            break;
                        case "Concentration":
                            double doubleValue;
                            // Spaces are removed and the invariant culture is used without
                            // thousands separators. "1 000.5" gives 1000.5 and "1.5E-3" gives
                            // 0.0015. "1,5" fails: it is reported and concentration stays null. A
                            // blank cell gives null with no message.
                            if (!string.IsNullOrWhiteSpace(item[columnIndex]) && double.TryParse(item[columnIndex].Trim().Replace(" ", string.Empty), NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out doubleValue))
                                concentration = doubleValue;
                            else if (!string.IsNullOrWhiteSpace(item[columnIndex]))
                                outputMessages.Add(FormatMessage(rowNumber, "Concentration", ClipboardSamplesParserResources.InvalidInput, item[columnIndex].Trim(), null));
                            else
                                concentration = null;
                            break;
                        case "Condition":
                            condition = item[columnIndex].Trim();
                            break;
                        case "Notes":
                            note = item[columnIndex].Trim();
                            break;
                        case "PrepNotes":
                            preparationNote = item[columnIndex].Trim();
                            break;
                    }

                }

                // This is where rows without a valid position or dye are dropped; the "row
                // ignored" messages above refer to this step.
                if (position != null && dye != null)
                {
                    // A later row with the same position and dye replaces the earlier row's values
                    // instead of adding a duplicate, so the last such row wins. Each lookup scans
                    // the result list, so n rows take quadratic time.
                    ISampleRow sampleRow = samplesToReturn.Where(r => r.Position == position && r.Dye.BusinessKey == dye.BusinessKey).FirstOrDefault();
                    string geneToSet = gene;
                    // Gene is already trimmed, so this matches an empty or whitespace-only cell,
                    // which becomes defaultGeneName. When there is no gene column, gene stays
                    // null.
                    if (gene != null && gene.Trim() == string.Empty)
                    {
                        geneToSet = defaultGeneName;
                    }
                    if (sampleRow != null)
                    {
                        if (!color.HasValue)
                            sampleRow.IsColorDefined = false;
                        else
                        {
                            sampleRow.IsColorDefined = true;
                            sampleRow.ColorCode = color.Value;
                        }
                        // Every field is replaced, so a value missing from the later row does not
                        // carry over from the earlier one. An unmatched or absent type becomes -1.
                        sampleRow.Type = typeKey ?? -1;
                        sampleRow.Name = name;
                        sampleRow.GeneName = geneToSet;
                        sampleRow.GeneConcentration = concentration;
                        sampleRow.Condition = condition;
                        sampleRow.Note = note;
                        sampleRow.PreparationNote = preparationNote;
                    }
                    else
                    {
                        var ss = new SampleRow() { Position = position, Dye = dye, Type = typeKey ?? -1, Name = name, GeneName = geneToSet, GeneConcentration = concentration, Condition = condition, Note = note, PreparationNote = preparationNote };
                        if (!color.HasValue)
                            ss.IsColorDefined = false;
                        else
                        {
                            ss.IsColorDefined = true;
                            ss.ColorCode = color.Value;
                        }
                        samplesToReturn.Add(ss);
                    }
                }
            }
            return samplesToReturn;
        }

        /// <summary>
        /// Builds "{Row} {n} {Column}: {column} - {message} '{value}'. {detail}" from localized
        /// resource words. string.Format renders a null detail as an empty string.
        /// </summary>
        private static string FormatMessage(int rowNumber, string column, string message, string value, string detail)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}: {1} {2}: {3} - {4} '{5}'. {6}", ClipboardSamplesParserResources.Row, rowNumber, ClipboardSamplesParserResources.Column, column, message, value, detail);
        }

        /// <summary>
        /// Reads the text with TextFieldParser, using ',' or ';' depending on the current culture.
        /// A badly formed line stops reading and is only logged, and the rows read so far are still
        /// parsed. text must be non-null, because StringReader rejects null.
        /// </summary>
        public static IEnumerable<ISampleRow> ParseCsvText(string text, string[] columns, IEnumerable<ISampleType> supportedTypes, IEnumerable<IDye> availableDyes, Size plateSize, string defaultGeneName, ref List<string> outputMessages)
        {
            List<String[]> columnsTablulated = new List<string[]>(); 
            
            using (TextFieldParser parser = new TextFieldParser(new StringReader(text)))
            {
                try
                {
                  parser.TextFieldType = FieldType.Delimited;
                  parser.Delimiters = new string[]{ GetDelimiterForCulrure(CultureInfo.CurrentCulture) };
                  while (!parser.EndOfData)
                  {
                      //Processing row
                      string[] fields = parser.ReadFields();
                      columnsTablulated.Add(fields);
                  }
                }
                catch (MalformedLineException e)
                {
                    log.Error(string.Format(CultureInfo.InvariantCulture, "Error while parsing csv file with delimiter {0}.", parser.Delimiters.ToString()), e);
                }
            }            
            {                
                IEnumerable<ISampleRow> dataToReturn = new List<ISampleRow>();
                try
                {
                    // A FormatException from ParseFileds is logged and leaves an empty result,
                    // which triggers the retry below.
                    dataToReturn = ParseFileds(columns, supportedTypes, availableDyes, plateSize, defaultGeneName, outputMessages, columnsTablulated);
                }
                catch (FormatException e)
                {
                    log.Error(string.Format("Error while parsing csv text."), e);
                }

                //If no data is in Dataset ----> Parse data with the other delimiter.
                if (!dataToReturn.Any())
                {
                    columnsTablulated = new List<string[]>();
                    using (TextFieldParser parser = new TextFieldParser(new StringReader(text)))
                    {
                        try
                        {
                            parser.TextFieldType = FieldType.Delimited;
                            parser.Delimiters = new string[] { GetAlternateDelimiter(GetDelimiterForCulrure(CultureInfo.CurrentCulture)) };
                            while (!parser.EndOfData)
                            {
                                //Processing row
                                string[] fields = parser.ReadFields();
                                columnsTablulated.Add(fields);
                            }
                        }
                        catch (MalformedLineException e)
                        {
                            log.Error(string.Format(CultureInfo.InvariantCulture, "Error while parsing csv file with delimiter {0}.", parser.Delimiters.ToString()), e);
                        }
                    }
                    try
                    {
                        dataToReturn = ParseFileds(columns, supportedTypes, availableDyes, plateSize, defaultGeneName, outputMessages, columnsTablulated);
                    }
                    catch (FormatException e)
                    {
                        log.Error(string.Format("Error while parsing csv text."), e);
                    }
                }
                
                return dataToReturn;
            }            
        }

        /// <summary>
        /// Returns ';' when the two-letter language code is de, fr or es, for any region, and ','
        /// otherwise, including for null. For example, de-CH gives ';' and en-GB gives ','.
        /// </summary>
        public static string GetDelimiterForCulrure(CultureInfo culture)
        {
           string delimiter = ",";
           if(culture != null
               && (culture.TwoLetterISOLanguageName == "de"
               ||culture.TwoLetterISOLanguageName == "fr"
               ||culture.TwoLetterISOLanguageName == "es"))
           {
               delimiter = ";";
           }
           return delimiter;
        }

        /// <summary>
        /// Returns ',' for ';' and ';' for any other input, including ','.
        /// </summary>
        private static string GetAlternateDelimiter(string delimiter)
        {
            string alternateDelimiter = ";";
            if(delimiter == ";")
            {
                alternateDelimiter = ",";
            }
            return alternateDelimiter;
        }
    }
}
