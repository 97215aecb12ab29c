using System.Drawing;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.SampleEditor.Model
{
    /// <summary>
    /// A reaction for a dye in the plate
    /// </summary>
    public interface IReaction
    {
        Color Color { get; set; }
        double? Concentration { get; set; }
        /// <summary>
        /// Dye and Gene are read-only. The gene is changed by name through SetGene.
        /// </summary>
        IDye Dye { get; }
        string DyeName { get; }
        IGene Gene { get; }
        string GeneName { get; }
        void SetGene(string geneName);
    }
}
