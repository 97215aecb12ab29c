namespace Telvimex.LC120.SampleEditor.Configuration
{
    /// <summary>
    /// Contract for the display configuration of a reaction in the plate
    /// </summary>
    public interface IReactionInPlateConfig
    {
        /// <summary>
        /// Dye identity is read-only. Only the visibility flags may be changed.
        /// </summary>
        int DyeKey { get; }
        string DyeName { get; }
        bool IsConcentrationVisible { get; set; }
        bool IsGeneVisible { get; set; }
    }
}
