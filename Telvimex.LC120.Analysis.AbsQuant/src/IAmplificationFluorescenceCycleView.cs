namespace Telvimex.LC120.Analysis.AbsQuant
{
    using System.Collections.Generic;

    using Telvimex.LC120.Analysis.AbsQuant.DataModel;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// The AmplificationFluorescenceCycleView interface.
    /// </summary>
    public interface IAmplificationFluorescenceCycleView
    {
        /// <summary>
        /// Gets or sets AnalyticalViewsControllerBase.
        /// </summary>
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        /// <summary>
        /// The set data source.
        /// </summary>
        /// <param name="absQuantDataModel">
        /// The abs quant data model.
        /// </param>
        /// <param name="dyeThresholds">
        /// The dye thresholds.
        /// </param>
        void SetDataSource(AbsQuantDataModel absQuantDataModel, Dictionary<string, double> dyeThresholds);
    }
}
