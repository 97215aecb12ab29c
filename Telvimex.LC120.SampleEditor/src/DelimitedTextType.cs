/*
 * Names the two field separators used for delimited text.
 */
namespace Telvimex.LC120.SampleEditor
{
    public enum DelimitedTextType
    {
        Tab,
        Comma
    }
}
