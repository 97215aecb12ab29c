using System;
using System.Linq;
using System.Xml.Serialization;

using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    /// <summary>
    /// One well and dye (graph) of an Endpoint Genotyping analysis: its endpoint fluorescence and
    /// the genotype group of the scatter plot sample it belongs to. Two of them (one per dye of the
    /// analysis) make one <see cref="EndpointGenotypingSample"/>.
    /// </summary>
    public class EndpointGenotypingDataSource : AnalysisDataSource<GeneSettings, SampleSettings>, IHeatMapItem, IGroupProvider, IEPFProvider
    {
        private double? epf;
        private double? epfCalculated;
        private GroupType calculatedGroupType = GroupType.None;
        private string genotype;

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointGenotypingDataSource"/> class.
        /// </summary>
        public EndpointGenotypingDataSource()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointGenotypingDataSource"/> class for the
        /// graph, with its processed (baseline corrected) amplification curve up to the last cycle.
        /// </summary>
        /// <param name="factGraph">The graph.</param>
        /// <param name="lastAmplificationCycle">The last amplification cycle taken into account.</param>
        public EndpointGenotypingDataSource(FactGraph factGraph, int? lastAmplificationCycle)
            : base(factGraph, lastAmplificationCycle)
        {
            // The fluorescence at another cycle than the last one is read from the processed
            // curve; a graph without one (not calculated) cannot be shown at another cycle.
            if (this.AmplificationSeriesPointsData != null && this.AmplificationSeriesPointsData.Any())
            {
                this.EndpointGenotypingEpfCalculationParameters = new EndpointGenotypingEpfCalculationParameters(this.AmplificationSeriesPointsData);
            }
        }

        /// <summary>
        /// Gets or sets the endpoint fluorescence shown (none for excluded wells and negative controls).
        /// </summary>
        public double? EPF
        {
            get
            {
                return this.epf;
            }

            set
            {
                this.epf = value;
                this.RaisePropertyChanged("EPF");
            }
        }

        /// <summary>
        /// Gets or sets the endpoint fluorescence of the graph at its last cycle, as calculated.
        /// </summary>
        public double? EPFCalculated
        {
            get
            {
                return this.epfCalculated;
            }

            set
            {
                this.epfCalculated = value;
                this.RaisePropertyChanged("EPFCalculated");
            }
        }

        /// <summary>
        /// Gets or sets the genotype group the well was classified into.
        /// </summary>
        public GroupType CalculatedGroupType
        {
            get
            {
                return this.calculatedGroupType;
            }

            set
            {
                this.calculatedGroupType = value;
                this.RaisePropertyChanged("CalculatedGroupType");
            }
        }

        /// <summary>
        /// Gets or sets the name of the genotype (the display name of its group); setting it
        /// renames the genotype.
        /// </summary>
        public string Genotype
        {
            get
            {
                return this.genotype;
            }

            set
            {
                this.genotype = value;
                this.RaisePropertyChanged("Genotype");
            }
        }

        /// <summary>
        /// Gets the number of cycles of the amplification curve.
        /// </summary>
        [XmlIgnore]
        public int NumberOfCycles
        {
            get
            {
                return this.AmplificationSeriesPointsData == null ? 0 : this.AmplificationSeriesPointsData.Count();
            }
        }

        /// <summary>
        /// Gets or sets what the endpoint fluorescence at another cycle is calculated from; null
        /// when the graph has no processed curve.
        /// </summary>
        [XmlIgnore]
        public EndpointGenotypingEpfCalculationParameters EndpointGenotypingEpfCalculationParameters { get; set; }
    }
}
