using System.ComponentModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;

namespace Telvimex.LC120.Analysis.RelQuant.DataModel
{
    /// <summary>
    /// Contains Relative Quant-specific gene settings.
    /// </summary>
    public class RelQuantGeneSettings : QuantGeneSettings
    {
        #region Fields
        private bool isReference;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether this instance is control gene.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is control gene; otherwise, <c>false</c>.
        /// </value>
        public bool IsReference
        {
            get { return this.isReference; }
            set
            {
                // Notifies only on a real change, so setting it in Clone does not raise a spurious
                // notice.
                if (this.isReference != value)
                {
                    this.isReference = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("IsReference"));
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Base Clone is expected to build the copy through CreateNewInstance, so the cast
            // holds only while that override returns this type.
            RelQuantGeneSettings clone = (RelQuantGeneSettings)base.Clone();

            clone.IsReference = this.IsReference;

            return clone;
        }
        
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <returns>New instance.</returns>
        protected override object CreateNewInstance()
        {
            // Must return this exact type or the cast in Clone fails.
            return new RelQuantGeneSettings();
        }
        #endregion
    }
}
