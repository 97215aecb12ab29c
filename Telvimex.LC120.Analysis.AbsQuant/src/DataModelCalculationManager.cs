/*
 * Drives recalculation of an AbsQuant model on top of the generic quant calculation manager. Base
 * calculation refreshes data sources and statistical data. Advanced calculation computes a
 * concentration and a failure state for every statistical row. Gene updates recalculate each
 * gene's standard curve. Binding-list events are switched off during these bulk updates, so bound
 * views do not react to every single change. A warning is shown through the windows provider when
 * curves cannot be calculated: after initialization if a standard sample exists while a gene has
 * no curve, and after a gene update for which validation was requested.
 */
using System;
using System.Linq;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Analysis.AbsQuant.Services;
using Telvimex.LC120.Infrastructure.Common.Analysis.Quant;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.AbsQuant
{
    /// <summary>
    /// Manages re-calculation of <see cref="AbsQuantDataModel" />.
    /// </summary>
    public class DataModelCalculationManager :
        QuantCalculationManager
            <AbsQuantDataModel,
            AbsQuantDataSource,
            AbsQuantSettings,
            AbsQuantGeneSettings,
            AbsQuantSampleSettings,
            IAbsQuantCalculator,
            AbsQuantStatisticalRow>
    {
        /// <summary>
        /// This is needed only to show the standard-curve warning, so the constructor rejects null.
        /// </summary>
        private readonly IWindowsProviderService windowsProvider;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="DataModelCalculationManager" /> class.
        /// </summary>
        /// <param name="absQuantDataModel">
        /// AbsQuant data model.
        /// </param>
        /// <param name="calculator">
        /// Calculator instance.
        /// </param>
        /// <param name="dirtyStateManager">
        /// Manager for data model dirty state.
        /// </param>
        /// <param name="windowsProvider">
        /// Provides UI services.
        /// </param>
        public DataModelCalculationManager(AbsQuantDataModel absQuantDataModel, IAbsQuantCalculator calculator, IDirtyStateManager dirtyStateManager,
                                           IWindowsProviderService windowsProvider)
            : base(absQuantDataModel, calculator, dirtyStateManager)
        {
            if (windowsProvider == null) throw new ArgumentNullException("windowsProvider");

            this.windowsProvider = windowsProvider;
        }

        #region Override

        /// <summary>
        /// Updates the gene settings.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Usage of default parameter is ok in this scenario (default parameter value will not change).")]
        protected override void UpdateGeneSettings()
        {
            // Stops ListChanged from firing for each gene while curves are recalculated; the
            // events are turned back on and a single reset is raised after the loop.
            DataModel.Settings.GeneSettings.RaiseListChangedEvents = false;

            bool isStandardCurveOk = true;

            foreach (var gene in DataModel.Settings.GeneSettings)
            {
                // A null value means no validation is done for this gene; the `?? false` below
                // treats null as false.
                bool? enforceStandardCurveValidation = null;

                // Validation applies only to a gene that is not removed, when the flag is set, and
                // that had curve points before recalculation. For example, a gene with 5 points
                // that ends up with 0 fails validation, while a gene that already had none does
                // not.
                if (!gene.Removed && EnforceStdCurveValidation && gene.TrendLinePoints != null && gene.TrendLinePoints.Length > 0)
                    enforceStandardCurveValidation = true;

                // Each gene's curve is calculated only from the data items whose GeneName matches
                // that gene.
                Calculator.CalculateStandardCurve(gene,
                                                  DataModel.DataSource.Where(
                                                      s => s.GeneName == gene.GeneName).ToArray());

                if (enforceStandardCurveValidation ?? false)
                {
                    if (gene.TrendLinePoints == null || gene.TrendLinePoints.Length == 0)
                    {
                        isStandardCurveOk = false;
                    }
                }
            }

            // The warning is shown at most once per call, however many genes lost their curve.
            if (isStandardCurveOk == false)
            {
                ShowStdCurveWarning();
            }

            // The flag is cleared here, so a request for validation covers only one gene update.
            EnforceStdCurveValidation = false;
            DataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
            DataModel.Settings.GeneSettings.ResetBindings();
        }

        /// <summary>
        /// Performs initial calculation.
        /// </summary>
        public override void Initialize()
        {
            // The base initialization runs first, so curves are in place before they are checked.
            base.Initialize();

            if (StandardSampleDefinedNoCurveExist())
            {
                ShowStdCurveWarning();
            }
        }

        /// <summary>
        /// Resets advanced calculation.
        /// </summary>
        /// <param name="finishInitialization">
        /// A value which indicates whether initialization should be
        /// terminated.
        /// </param>
        protected override void ManageAdvancedCalculation(bool finishInitialization)
        {
            // Switching these handlers off keeps the changes made below from triggering another
            // calculation; the finally block turns them back on even if a calculation throws.
            HandleDataSourceChange = false;
            HandleStatisticalDataChange = false;

            try
            {
                DataModel.DataSource.RaiseListChangedEvents = false;
                DataModel.StatisticalDataSource.RaiseListChangedEvents = false;

                foreach (AbsQuantStatisticalRow stRow in DataModel.StatisticalDataSource)
                {
                    // For each row the concentration is set first, and the failure settings are
                    // applied to that row afterwards.
                    Calculator.CalculateConcentration(stRow);
                    UpdateFailure(stRow, DataModel.FailureSettings);
                }

                // FinishInitialization runs only when asked, and while list events are still off.
                if (finishInitialization)
                    DataModel.FinishInitialization();

                DataModel.DataSource.RaiseListChangedEvents = true;
                DataModel.DataSource.ResetBindings();
                DataModel.StatisticalDataSource.RaiseListChangedEvents = true;
                DataModel.StatisticalDataSource.ResetBindings();

                // The model is marked dirty after every advanced recalculation, even if no value
                // changed.
                DirtyStateManager.IsDirty = true;
            }
            finally
            {
                HandleDataSourceChange = true;
                HandleStatisticalDataChange = true;
            }
        }

        /// <summary>
        /// Resets basic calculation.
        /// </summary>
        /// <param name="finishInitialization">
        /// A value which indicates whether initialization should be
        /// terminated.
        /// </param>
        /// <remarks>
        /// Basic calculation includes calculation of statistical data and
        /// data sources.
        /// </remarks>
        protected override void ManageBaseCalculation(bool finishInitialization)
        {
            DataModel.DataSource.RaiseListChangedEvents = false;
            DataModel.StatisticalDataSource.RaiseListChangedEvents = false;

            base.UpdateDataSources();
            UpdateStatisticalData();

            DataModel.DataSource.RaiseListChangedEvents = true;
            DataModel.StatisticalDataSource.RaiseListChangedEvents = true;
        }

        #endregion Override

        #region Private Methods

        /// <summary>
        /// Returns true when at least one gene, removed ones included, has no trend line points and
        /// some data item is a standard sample. Example: gene A has points, gene B has none, and
        /// one well is a standard, so the result is true.
        /// </summary>
        private bool StandardSampleDefinedNoCurveExist()
        {
            if (DataModel.GeneSettings.Any(gene => (gene.TrendLinePoints == null || gene.TrendLinePoints.Length == 0)))
            {
                // Sample types are compared as strings against the description of the
                // StandardSample value, and the well may belong to any gene.
                return DataModel.DataSource.Any(x => x.SampleType == Infrastructure.Interface.Constants.SampleType.StandardSample.GetDescription());
            }

            return false;
        }

        private void ShowStdCurveWarning()
        {
            // The message and caption are read from the assembly's application settings.
            windowsProvider.ShowWarning(
                Telvimex.LC120.Analysis.AbsQuant.Properties.Settings.Default.AbsQuantStandardCurveCalculationNotPossibleNotification,
                Telvimex.LC120.Analysis.AbsQuant.Properties.Settings.Default.AbsQuantStandardCurveCalculationNotPossibleCaption);
        }

        #endregion
    }
}
