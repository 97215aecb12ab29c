/*
 * Holds the state of one endpoint genotyping analysis on top of the shared AnalysisDataModel base,
 * typed to this module's data source, settings, gene settings and sample settings. It adds a dye
 * list, bindable gene and sample collections, and five display-name strings. Replacing either
 * collection raises a property-changed notification through the base class's RaisePropertyChanged.
 * The display names are plain auto-properties written as XML attributes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    /// <summary>
    /// EndpointGenotypingDataModel
    /// </summary>
    public class EndpointGenotypingDataModel : AnalysisDataModel<EndpointGenotypingDataSource, EndpointGenotypingSettings, GeneSettings, SampleSettings>
    {
        #region Fields (2)

        /// <summary>
        /// Dye list with a plain setter, so replacing it raises no property-changed notification,
        /// unlike the gene and sample lists.
        /// </summary>
        private List<string> dyesUsedInAnalysis;
        private BindingList<EndpointGenotypingGene> endpointGenotypingGenes;
        private BindingList<EndpointGenotypingSample> endpointGenotypingSamples;

        #endregion

        #region Properties (5)

        /// <summary>
        /// Gets or sets the dyes used in analysis.
        /// </summary>
        /// <value>The dyes used in analysis.</value>
        public List<string> DyesUsedInAnalysis
        {
            get { return dyesUsedInAnalysis; }
            set { dyesUsedInAnalysis = value; }
        }

        /// <summary>
        /// Replacing the whole list raises PropertyChanged with this name. Additions and edits
        /// inside the list are reported by BindingList's own ListChanged event instead.
        /// </summary>
        public BindingList<EndpointGenotypingGene> EndpointGenotypingGenes
        {
            get { return endpointGenotypingGenes; }
            set { endpointGenotypingGenes = value;
            RaisePropertyChanged("EndpointGenotypingGenes");
            }
        }

        public BindingList<EndpointGenotypingSample> EndpointGenotypingSamples
        {
            get { return endpointGenotypingSamples; }
            set { endpointGenotypingSamples = value;
            RaisePropertyChanged("EndpointGenotypingSamples");
            }
        }

        /// <summary>
        /// This string and the four after it are written by XmlSerializer as attributes of the
        /// model element, and a null value leaves its attribute out.
        /// </summary>
        [XmlAttribute]
        public string HeterozygoteDisplayName { get; set; }

        [XmlAttribute]
        public string HomozygoteADisplayName { get; set; }

        [XmlAttribute]
        public string HomozygoteBDisplayName { get; set; }

        [XmlAttribute]
        public string NegativeDisplayName { get; set; }

        [XmlAttribute]
        public string UnknownDisplayName { get; set; }
        #endregion
    }
}
