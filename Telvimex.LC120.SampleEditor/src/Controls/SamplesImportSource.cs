/*
 * Lists the sources imported samples can come from.
 */
namespace Telvimex.LC120.SampleEditor.Controls
{
    public enum SamplesImportSource
    {
        Clipboard,
        FromClipboard = Clipboard,
        FromTabDelimitedTextField,
        FromCommaDelimitedTextField
    }
}
