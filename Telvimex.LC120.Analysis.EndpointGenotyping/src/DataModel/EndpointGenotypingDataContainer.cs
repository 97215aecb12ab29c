/*
 * Holds the gene and sample lists of an endpoint genotyping analysis next to the general and
 * calculated data loaded from the schema types, on top of the generic analysis container typed to
 * EndpointGenotypingDataSource. The class only stores references; it does no loading, copying or
 * checking of its own.
 */
using System.Collections.Generic;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgGeneral;
using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgCalculated;
using Telvimex.LC120.Analysis.EndpointGenotyping.Services;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.DataModel
{
    public class EndpointGenotypingDataContainer : AnalysisDataContainer<EndpointGenotypingDataSource>
    {
        /// <summary>
        /// Both lists stay null until a caller assigns them, and the properties hand out and take
        /// the very same list instances.
        /// </summary>
        private List<EndpointGenotypingGene> genes;
        private List<EndpointGenotypingSample> samples;

        public List<EndpointGenotypingGene> Genes
        {
            get
            {
                return genes;
            }
            set
            {
                genes = value;
            }
        }

        public List<EndpointGenotypingSample> Samples
        {
            get
            {
                return samples;
            }
            set
            {
                samples = value;
            }
        }

        public epgDataModelGeneralType GeneralLoadedData
        {
            get;
            set;
        }

        public epgDataModelCalculatedType CalculatedLoadedData
        {
            get;
            set;
        }
    }
}
