/*
 * Immutable snapshot of one reaction's gene name, concentration and colour. The constructor sets
 * the values once and read-only properties expose them, so a stored memento keeps what it was
 * given.
 */
using System.Drawing;

namespace Telvimex.LC120.SampleEditor.Model
{
    public class ReactionMemento
    {
        #region Private members
        private string geneName;
        private double? concentration;
        private Color color;
        #endregion

        #region Properties
        public string GeneName { get { return  this.geneName; } }
        public double? Concentration { get { return this.concentration; } }
        public Color Color { get{ return this.color; } }
        #endregion

        #region Constructor
        public ReactionMemento(string geneName, double? concentration, Color color)
        {
            this.geneName = geneName;
            this.concentration = concentration;
            this.color = color;
        }
        #endregion
    }
}
