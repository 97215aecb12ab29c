using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor.Utilities
{
    /// <summary>
    /// Copies sample names between the plate and text laid out like the plate: one line per plate
    /// row, the names of its wells separated by tabs (as a spreadsheet takes and gives them).
    /// </summary>
    public static class PlateFormatSamplesHandler
    {
        /// <summary>
        /// Gets the names of the samples in the smallest block of wells holding them all; wells of
        /// the block that are not among the samples give empty cells.
        /// </summary>
        public static string GetPlateFormatString(IEnumerable<ISample> samples, Size plateSize)
        {
            ISample[] selected = samples == null ? new ISample[0] : samples.ToArray();
            if (selected.Length == 0)
            {
                return string.Empty;
            }

            int firstRow = selected.Min(s => s.RowIndex);
            int lastRow = selected.Max(s => s.RowIndex);
            int firstColumn = selected.Min(s => s.ColumnIndex);
            int lastColumn = selected.Max(s => s.ColumnIndex);

            var text = new StringBuilder();
            for (int row = firstRow; row <= lastRow; row++)
            {
                var names = new List<string>();
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    ISample sample = selected.FirstOrDefault(s => s.RowIndex == row && s.ColumnIndex == column);
                    names.Add(sample != null ? sample.Name : string.Empty);
                }

                text.Append(string.Join("\t", names)).Append("\r\n");
            }

            return text.ToString();
        }

        /// <summary>
        /// Names the samples from plate-shaped text, its first cell going to the given well. Cells
        /// that fall off the plate and empty cells change nothing.
        /// </summary>
        public static void ParsePlateFormatString(IEnumerable<ISample> samples, Size plateSize, string plateFormatString, int rowIndex, int columnIndex)
        {
            if (samples == null || string.IsNullOrEmpty(plateFormatString))
            {
                return;
            }

            string[] lines = plateFormatString.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            for (int line = 0; line < lines.Length; line++)
            {
                string[] cells = lines[line].Split('\t');
                for (int cell = 0; cell < cells.Length; cell++)
                {
                    int row = rowIndex + line;
                    int column = columnIndex + cell;
                    string name = cells[cell].Trim();
                    if (row >= plateSize.Height || column >= plateSize.Width || name.Length == 0)
                    {
                        continue;
                    }

                    ISample sample = samples.FirstOrDefault(s => s.RowIndex == row && s.ColumnIndex == column);
                    if (sample != null)
                    {
                        sample.Name = name;
                    }
                }
            }
        }
    }
}
