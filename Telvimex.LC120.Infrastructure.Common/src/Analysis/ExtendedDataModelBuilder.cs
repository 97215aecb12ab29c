using System;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Common.Analysis
{
    /// <summary>
    /// Base for building extended analysis data structures that are specific to Quant and EndpointAgonist.
    /// </summary>
    /// <typeparam name="TDataModel">Type of the data model for the analysis.</typeparam>
    /// <typeparam name="TDataSource">Type of the data source.</typeparam>
    /// <typeparam name="TAnalysisSettings">Type of the analysis settings.</typeparam>
    /// <typeparam name="TGeneSettings">Type of the analysis gene settings.</typeparam>
    /// <typeparam name="TSampleSettings">Type of the analysis sample settings.</typeparam>
    /// <typeparam name="TDataContainer">Type of the analysis data source container.</typeparam>
    /// <typeparam name="TCalculationManager">Type of the calculation manager for the analysis.</typeparam>
    public abstract class ExtendedDataModelBuilder<TDataModel,
                                                   TDataSource,
                                                   TAnalysisSettings,
                                                   TGeneSettings,
                                                   TSampleSettings,
                                                   TDataContainer,
                                                   TCalculationManager> : 
        AnalysisDataModelBuilder<TDataModel,
                                 TDataSource,
                                 TAnalysisSettings,
                                 TGeneSettings,
                                 TSampleSettings,
                                 TDataContainer,
                                 TCalculationManager>
        where TDataModel : ExtendedAnalysisDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        where TDataSource : ExtendedAnalysisDataSource<TGeneSettings, TSampleSettings>
        where TAnalysisSettings : AnalysisSettings<TGeneSettings, TSampleSettings>
        where TGeneSettings : ThresholdGeneSettings, new()
        where TSampleSettings : SampleSettings, new()
        where TDataContainer : ExtendedAnalysisDataContainer<TDataSource, TGeneSettings, TSampleSettings>
        where TCalculationManager: ExtendedDataModelCalculationManager<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
    {
        #region Constructor
        /// <summary>
        /// Contructor of ExtendedDataModelBuilder.
        /// </summary>
        /// <param name="domainModelContainer">Container of domain model.</param>
        /// <param name="analyticalViewsControllerBase">Analytical view controller base.</param>
        /// <param name="dirtyStateManager">Manager of analysis' dirty state.</param>
        /// <param name="globalConfigurationService">Service of global configuration.</param>
        /// <param name="analysisName">Name of analysis.</param>
        public ExtendedDataModelBuilder(DomainModelContainer domainModelContainer,
                                        AnalyticalViewsControllerBase analyticalViewsControllerBase,
                                        IDirtyStateManager dirtyStateManager,
                                        IGlobalConfigurationService globalConfigurationService,
                                        string analysisName)
            : base(domainModelContainer, analyticalViewsControllerBase, dirtyStateManager, globalConfigurationService, analysisName)
        {
        }
        #endregion

        #region Method
        /// <summary>
        /// Fill in the <paramref name="failureSettings"/> with coresponding information from the experiment.
        /// </summary>
        /// <param name="failureSettings">Parameter container of failure settings.</param>
        /// <exception cref="ArgumentNullException"><paramref name="failureSettings"/> is null.</exception>
        protected void FillFailureSettings(FailureSettings failureSettings)
        {
            // The null check runs before any assignment, so a null argument never leaves a partly
            // filled object behind.
            if (failureSettings == null)
            {
                throw new ArgumentNullException("failureSettings");
            }

            // Copies each failure limit from the experiment one to one, so the settings hold
            // exactly the values stored with the experiment at the time of the call; later changes
            // to the experiment are not reflected.
            failureSettings.MaxCqForPositive = Experiment.MaxCqForPositive;
            failureSettings.MinCqForNegative = Experiment.MinCqForNegative;
            failureSettings.MinCqForNRC = Experiment.MinCqForNRC;
            failureSettings.MinEfficiencyForStdCurve = Experiment.MinEfficiencyForStdCurve;
            failureSettings.MaxEfficiencyForStdCurve = Experiment.MaxEfficiencyForStdCurve;
            failureSettings.MaxErrorForStdCurve = Experiment.MaxErrorForStdCurve;
            failureSettings.MaxCqErrorForReplicateGroup = Experiment.MaxCqErrorForReplicateGroup;
        }

        /// <summary>
        /// Fills out common one DataSource object.
        /// </summary>
        /// <param name="dataSource">
        /// DataSource object that is filled out.
        /// It could be different in specialized data builders. 
        /// </param>
        /// <param name="factGraph">
        /// Graph object that contains data about dataSource from database.
        /// </param>
        /// <param name="number">
        /// The unique number of the dataSource in the experiment.
        /// </param>
        protected override void InitializeDataSource(TDataSource dataSource, FactGraph factGraph, int number)
        {
            // The base fills the common fields first; the values set below depend on the sample
            // type the base has already assigned.
            base.InitializeDataSource(dataSource, factGraph, number);

            CallValues calculatedCall;
            // An unparsable or empty stored call string falls back to NotAvailable instead of throwing, so
            // a damaged record still loads.
            if (!Enum.TryParse(factGraph.CalculatedCall, out calculatedCall))
            {
                calculatedCall = CallValues.NotAvailable;
            }

            // Only standards carry an original concentration; every other sample type gets null,
            // even if the fact graph holds a concentration.
            dataSource.StandardOriginal = dataSource.SampleType == SampleType.Standard.GetDescription() ? factGraph.GeneConcentration : (double?) null;
            // The calculated values come from the stored graph, while the user-facing values are
            // reset to null or NotAvailable, so they must be derived again after loading.
            dataSource.Standard = null;
            dataSource.CallCalculated = calculatedCall;
            dataSource.CqCalculated = factGraph.QantificationCycle;
            dataSource.EPFCalculated = factGraph.EndPointFluorescence;
            dataSource.SlopeCalculated = factGraph.Slope;
            // Cq, EPF and Slope start as null and Call starts as NotAvailable, whatever the calculated
            // values are.
            dataSource.Cq = null;
            dataSource.EPF = null;
            dataSource.Slope = null;
            dataSource.Call = CallValues.NotAvailable;
        }
        #endregion
    }
}
