/*
 * Describes the serialized form of an absolute-quantification analysis. It extends the generic
 * quant container, typed to the AbsQuant data source, gene, sample and statistical row classes,
 * and adds two schema-typed data blocks.
 */
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneral;
using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantCalculated;

namespace Telvimex.LC120.Analysis.AbsQuant.DataModel
{
    /// <summary>
    /// Serves as data container for AbsQuantAnalysisData class serialization/
    /// deserialization.
    /// </summary>
    public class AbsQuantAnalysisDataContainer :
     QuantAnalysisDataContainer
        <AbsQuantDataSource,
        AbsQuantGeneSettings,
        AbsQuantSampleSettings,
        AbsQuantStatisticalRow>
    {
        /// <summary>
        /// Both blocks are plain auto-properties without validation, so either stays null until
        /// assigned.
        /// </summary>
        public absQuantDataModelGeneralType GeneralLoadedData { get; set; }
        public absQuantDataModelCalculatedType CalculatedLoadedData { get; set; }
    }
}
