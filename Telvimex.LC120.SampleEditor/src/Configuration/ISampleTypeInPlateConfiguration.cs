using System.Drawing;

namespace Telvimex.LC120.SampleEditor.Configuration
{
    /// <summary>
    /// Contract for the color configuration of a sample type in the plate
    /// </summary>
    public interface ISampleTypeInPlateConfiguration
    {
        /// <summary>
        /// TypeKey is fixed, and only the colour is editable.
        /// </summary>
        Color ColorCode { get; set; }
        int TypeKey { get; }
    }
}
