using System;

namespace Telvimex.LC120.SampleEditor.Controls
{
    /// <summary>
    /// The user asked to import a sample list: from the clipboard (no text) or the text of a
    /// tab or comma delimited file.
    /// </summary>
    public class SampleListImportClickedEventArgs : EventArgs
    {
        public SampleListImportClickedEventArgs(SamplesImportSource importSource, string text)
        {
            this.ImportSource = importSource;
            this.Text = text;
        }

        public SamplesImportSource ImportSource { get; private set; }

        public string Text { get; private set; }
    }
}
