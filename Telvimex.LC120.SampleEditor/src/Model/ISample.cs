using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.SampleEditor.Model
{

    /// <summary>
    /// A sample in the plate
    /// </summary>
    public interface ISample : IPlateItem, INotifyPropertyChanged
    {
        string Condition { get; set; }
        string Name { get; set; }
        string Note { get; set; }
        /// <summary>
        /// A number of a sample in a SampleSet
        /// </summary>
        int Number { get; }
        string Position { get; }
        string PreparationNote { get; set; }
        ISample Replicate { get; set; }
        /// <summary>
        /// Sample Type
        /// </summary>
        int Type { get; set; }
        /// <summary>
        /// Reactions are indexed by dye id, the same int that RemoveReaction takes.
        /// </summary>
        IReaction this[int dyeId] { get; }
        
        IEnumerable<IReaction> GetAllReactions();
        /// <summary>
        /// returns true if sample does not have any reaction in it
        /// </summary>
        bool IsEmpty();
        /// <summary>
        /// returns true if sample and replication type equal with defaults
        /// </summary>
        /// <param name="defaultGeneName">default gene name to check</param>
        /// <param name="defaultColor">default color to check</param>
        bool IsDefault(string defaultGeneName, Color? defaultColor);

        bool IsReplicateOf(ISample sample);

        bool RemoveReaction(int dyeId);

        /// <summary>
        /// Creates or updates the reaction for the dye and returns it.
        /// </summary>
        IReaction SetReaction(IDye dye, string geneName);
        
        /// <summary>
        /// Colour and concentration are set per dye and report success as a bool.
        /// </summary>
        bool SetReactionColor(IDye dye, Color color);
        
        bool SetReactionConcentration(IDye dye, double? geneConcentration);

        /// <summary>
        /// ToXml and FromXml form a pair. FromXml loads state from text written by ToXml.
        /// </summary>
        string ToXml();
        
        void FromXml(string sampleXml);
    }
}
