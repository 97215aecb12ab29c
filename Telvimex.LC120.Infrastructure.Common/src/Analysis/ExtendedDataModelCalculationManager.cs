/*
 * Recomputes the displayed Cq, call, slope, EPF and standard of each data source from its
 * calculated values and the gene settings. UpdateDataSources runs a fixed pipeline for each
 * source: restore, raise the call on a high EPF, blank Cq on a broken limit, mark a blank Cq
 * negative, flag edited calls, then clear the values the final call hides. Each step reads what
 * the previous step wrote, so their order decides the outcome.
 */
using System;

using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Common.Analysis
{
    public abstract class ExtendedDataModelCalculationManager<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings> : 
        DataModelCalculationManager<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings> where TDataModel : ExtendedAnalysisDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        where TDataSource : ExtendedAnalysisDataSource<TGeneSettings, TSampleSettings> where TAnalysisSettings : AnalysisSettings<TGeneSettings, TSampleSettings>
        where TGeneSettings : ThresholdGeneSettings, new()
        where TSampleSettings : SampleSettings, new()
    {
        /// <summary>
        /// Required dependency that the constructor rejects when null; derived classes reach it
        /// through DirtyStateManager.
        /// </summary>
        private readonly IDirtyStateManager dirtyStateManager;

        protected IDirtyStateManager DirtyStateManager
        {
            get { return this.dirtyStateManager; }
        }

        protected ExtendedDataModelCalculationManager(TDataModel extendedDataModel, IDirtyStateManager dirtyStateManager) 
            : base(extendedDataModel)
        {
            if (dirtyStateManager == null) throw new ArgumentNullException("dirtyStateManager");
            this.dirtyStateManager = dirtyStateManager;
        }

        /// <summary>
        /// Blanks Cq when Cq is above CqMax, Slope is below SlopeMin, or EPF is below EPFMin; a
        /// missing limit or value skips that rule. The else-if chain only stops at the first hit,
        /// since every rule has the same effect. Equality passes: an EPF equal to EPFMin keeps Cq
        /// here and is not raised to positive either.
        /// </summary>
        protected void ApplyRestrictionsToDisplayCq(TDataSource dataSource)
        {
            if ((dataSource.GeneSettings.CqMax != null) && (dataSource.Cq != null) && (dataSource.GeneSettings.CqMax.Value < dataSource.Cq))
            {
                dataSource.Cq = null;
            }
            else if ((dataSource.GeneSettings.SlopeMin != null) && (dataSource.Slope != null) && (dataSource.GeneSettings.SlopeMin.Value > dataSource.Slope))
            {
                dataSource.Cq = null;
            }
            else if ((dataSource.GeneSettings.EPFMin != null) && (dataSource.EPF != null) && (dataSource.GeneSettings.EPFMin.Value > dataSource.EPF))
            {
                dataSource.Cq = null;
            }

        }

        protected virtual void UpdateDataSources()
        {
            TDataModel extendedDataModel = this.DataModel;
            foreach (TDataSource dataSource in extendedDataModel.DataSource)
            {
                // Restoring first makes every pass start from the calculated values, so a Cq
                // blanked under stricter settings comes back once the limits are relaxed.
                this.RestoreInitialValues(dataSource);
                if (((!dataSource.Excluded) && (!dataSource.RemovedBySettings)))
                {
                    // This has to be called before CalculateCall
                    this.ApplyEpfThresholdToDisplayCall(dataSource);
                    this.ApplyRestrictionsToDisplayCq(dataSource);
                    // Restrictions run first, so a blanked Cq turns the call negative even after
                    // the EPF threshold raised it: EPFMin 2, EPF 5, CqMax 35 and Cq 38 give
                    // Positive, then Cq null, then Negative.
                    this.CalculateCall(dataSource);
                    this.SetEditedFlag(dataSource);
                }
                this.FormatDisplayValuesAccordingToCall(dataSource);
            }
        }

        private void ApplyEpfThresholdToDisplayCall(TDataSource graph)
        {
            if (graph.GeneSettings.EPFMin != null && graph.EPF != null && graph.GeneSettings.EPFMin.Value < graph.EPF) 
                graph.Call = CallValues.Positive; 
        }

        private void CalculateCall(TDataSource graph)
        {
            var dataModel = this.DataModel;

            // A missing Cq means negative only when the model has measured data; otherwise the
            // call stays as restored or raised.
            if (dataModel.HasMeasuredData == true)
            {
                if (graph.Cq == null) graph.Call = CallValues.Negative;
            }
        }

        private void FormatDisplayValuesAccordingToCall(TDataSource graph)
        {
            if (graph.Excluded || graph.RemovedBySettings)
            {
                graph.Call = null;
                graph.Cq = null;
                graph.Slope = null;
                graph.Standard = null;
                graph.EPF = null;
                return;
            }
            // For third-party experiments, included sources keep all their values whatever the
            // call. Otherwise a non-positive call hides Cq and Standard, and a call that is
            // neither positive nor negative, such as null, also hides Slope and EPF.
            if (!this.IsExperimentThirdParty)
            {
                if (graph.Call != CallValues.Positive)
                {
                    graph.Cq = null;
                    graph.Standard = null;
                    if (graph.Call != CallValues.Negative)
                    {
                        graph.Slope = null;
                        graph.EPF = null;
                    }
                }
            }
        }

        private void RestoreInitialValues(TDataSource graph)
        {
            graph.EditedCall = false;
            graph.Cq = graph.CqCalculated;
            graph.Call = graph.CallCalculated;
            graph.EPF = graph.EPFCalculated;
            graph.Standard = graph.StandardOriginal;
            graph.Slope = graph.SlopeCalculated;
        }

        private void SetEditedFlag(TDataSource graph)
        {
            // True only when the pipeline changed the call, for example a calculated Negative
            // raised to Positive by the EPF threshold.
            graph.EditedCall = graph.CallCalculated != graph.Call;
        }
    }
}
