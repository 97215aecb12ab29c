/*
 * Declares what a view must offer: a settable analytical views controller, and one call that hands
 * it the qualitative detection data model together with a string-keyed table of double threshold
 * values.
 */
using System.Collections.Generic;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.QualDetection
{
    /// <summary>
    /// Interface of the class <see cref="AmplificationFluorescenceCycleView"/>.
    /// </summary>
    public interface IAmplificationFluorescenceCycle
    {
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }
        void SetDataSource(QualDetectionDataModel qualDetectionDataModel, Dictionary<string, double> dyeThresholds);
    }
}
