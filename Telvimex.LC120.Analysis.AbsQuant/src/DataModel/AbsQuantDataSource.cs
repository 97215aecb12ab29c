using System;
using System.Xml.Serialization;
using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantCalculated;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.AbsQuant.DataModel
{
    /// <summary>
    /// Represents AbsQuant data item.
    /// </summary>
    public class AbsQuantDataSource : QuantDataSource<AbsQuantGeneSettings, AbsQuantSampleSettings>, IConcentrationProvider, IHeatMapItem
    {
        /// <summary>
        /// All three are null until assigned. The parameterless constructor leaves them null.
        /// </summary>
        private double? concentration;
        private double? concentrationError;
        private double? concentrationMean;

        #region Properties

        /// <summary>
        /// Gets or sets the concentration.
        /// </summary>
        /// <value>The concentration.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Cq", Justification = "Domain specific name.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", Justification = "Domain specific name.", MessageId = "Cq")]
        public double? Concentration
        {
            // Only Concentration is serialized. ConcentrationError and ConcentrationMean are
            // marked XmlIgnore, so after an XML round trip only this value comes back.
            get
            {
                return concentration;
            }

            set
            {
                concentration = value;
                // Raised on every set, even when the value is unchanged. The name is passed as a
                // string, so renaming the property means changing this literal too.
                base.RaisePropertyChanged("Concentration");
            }
        }

        /// <summary>
        /// Gets or sets the concentration error.
        /// </summary>
        /// <value>The concentration error.</value>
        [XmlIgnore]
        public double? ConcentrationError
        {
            get
            {
                return concentrationError;
            }

            set
            {
                concentrationError = value;
                // Same rule: the string must match the property name, or bound views will not
                // refresh.
                base.RaisePropertyChanged("ConcentrationError");
            }
        }

        /// <summary>
        /// Gets or sets the concentration mean.
        /// </summary>
        /// <value>The concentration mean.</value>
        [XmlIgnore]
        public double? ConcentrationMean
        {
            get
            {
                return concentrationMean;
            }

            set
            {
                concentrationMean = value;
                base.RaisePropertyChanged("ConcentrationMean");
            }
        }
        #endregion


        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AbsQuantDataSource"/>
        /// class for the specified <paramref name="factGraph"/> and <paramref name="lastAmplificationCycle"/>.
        /// </summary>
        /// <param name="factGraph">
        /// Source of the <b>data source</b> instance.
        /// </param>
        /// <param name="lastAmplificationCycle">
        /// Last amplification cycle (2 index based)
        /// </param>
        public AbsQuantDataSource(FactGraph factGraph, int? lastAmplificationCycle)
            : base(factGraph, lastAmplificationCycle)
        { 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbsQuantDataSource"/>
        /// class for the specified <paramref name="factGraph"/>, <paramref name="meltingStepId"/> and <paramref name="lastAmplificationCycle"/>.
        /// </summary>
        /// <param name="factGraph">
        /// Source of the <b>data source</b> instance.
        /// </param>
        /// <param name="meltingStepId">
        /// MeltingStepId
        /// </param>
        /// <param name="lastAmplificationCycle">
        /// Last amplification cycle (2 index based)
        /// </param>
        public AbsQuantDataSource(FactGraph factGraph, Guid? meltingStepId, int? lastAmplificationCycle)
            : base(factGraph, meltingStepId, lastAmplificationCycle)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbsQuantDataSource"/> 
        /// class.
        /// </summary>
        public AbsQuantDataSource()
        {
        }
        #endregion
    }
}
