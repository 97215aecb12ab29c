using System.Collections.Generic;

namespace Telvimex.LC120.SampleEditor.Model
{
    /// <summary>
    /// SampleViewMemento is a snopshot of SampleView in order to undo/redo.
    /// It contains a collection of sampleMementoes and platenumber.
    /// </summary>
    /// <see cref="Telvimex.LC120.SampleEditor.Model.SampleMemento"/>
    public class SampleViewMemento
    {
        #region Constructor
        /// <summary>
        /// Keeps the sequence as given, without copying it. A lazy or mutable source is read again
        /// each time it is enumerated.
        /// </summary>
        public SampleViewMemento(IEnumerable<SampleMemento> sampleMementoes, string plateId)
        {
            this.sampleMementoes = sampleMementoes;
            this.plateId = plateId;
        }
        #endregion

        #region Properties
        private IEnumerable<SampleMemento> sampleMementoes;
        public IEnumerable<SampleMemento> SampleMementoes
        {
            get
            {
                return this.sampleMementoes;
            }
        }
        /// <summary>
        /// The constructor always overwrites this initializer, so PlateId is null when null is
        /// passed.
        /// </summary>
        private string plateId = string.Empty;
        public string PlateId
        {
            get
            {
                return this.plateId;
            }
        }
        #endregion
    }
}
