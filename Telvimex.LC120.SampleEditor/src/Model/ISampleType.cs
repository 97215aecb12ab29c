/*
 * Describes a sample type by key, name, editable color and value.
 */
using System.Drawing;

namespace Telvimex.LC120.SampleEditor.Model
{

    public interface ISampleType
    {
        int BusinessKey { get; }
        string Name { get; }
        Color TypeColor { get; set; }
        object Value { get; }
    }
}
