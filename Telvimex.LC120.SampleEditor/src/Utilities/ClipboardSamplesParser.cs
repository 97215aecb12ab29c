using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor.Utilities
{
    /// <summary>
    /// Reads a sample list from the text on the clipboard: tab-separated, as the table view copies
    /// and exports it (see DelimitedTextSamplesParser for the columns).
    /// </summary>
    public static class ClipboardSamplesParser
    {
        public static IEnumerable<ISampleRow> Parse(string[] columns, IEnumerable<ISampleType> supportedTypes, IEnumerable<IDye> availableDyes, Size plateSize, string defaultGeneName, ref List<string> outputMessages)
        {
            string text = Clipboard.ContainsText() ? Clipboard.GetText() : null;
            return DelimitedTextSamplesParser.ParseTabDelimitedText(text, columns, supportedTypes, availableDyes, plateSize, defaultGeneName, ref outputMessages);
        }
    }
}
