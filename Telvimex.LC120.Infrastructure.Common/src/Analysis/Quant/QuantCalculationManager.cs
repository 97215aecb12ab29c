/*
 * Keeps a quantification model's replicate-group rows and their member data sources in step, and
 * works out failure flags for them. The constructor subscribes to the model's statistical list.
 * That list's ListChanged events copy a group row's Excluded or Color onto every member, and
 * Dispose removes the subscription. InitializeLoaded resets the list's bindings with that handler
 * switched off. Derived managers call UpdateStatisticalData to refresh each group's dynamic
 * properties and its Cq mean and error through the injected calculator. They call UpdateFailure to
 * flag each member against the failure settings before the group's own failure is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Common.Analysis.Quant
{
    public abstract class QuantCalculationManager<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings, TCalculator, TStatisticalRow>
        : ExtendedDataModelCalculationManager<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        where TDataModel : QuantDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings, TStatisticalRow>
        where TDataSource : QuantDataSource<TGeneSettings, TSampleSettings>
        where TAnalysisSettings : AnalysisSettings<TGeneSettings, TSampleSettings>
        where TGeneSettings : QuantGeneSettings, new()
        where TSampleSettings : SampleSettings, new()
        where TCalculator : IQuantCalculator<TStatisticalRow, TDataSource, TGeneSettings, TSampleSettings>
        where TStatisticalRow : QuantStatisticalRow<TDataSource, TGeneSettings, TSampleSettings>
    {
        /// <summary>
        /// Calculator that works out each group's Cq statistics; it is never null once the
        /// constructor has run.
        /// </summary>
        private readonly TCalculator calculator;
        /// <summary>
        /// When false, StatisticalDataSourceListChanged returns at once; it starts true, so list
        /// changes are handled from construction on.
        /// </summary>
        private bool handleStatisticalDataChange = true;

        protected QuantCalculationManager(TDataModel quantDataModel, TCalculator calculator, IDirtyStateManager dirtyStateManager)
            : base(quantDataModel, dirtyStateManager)
        {
            if (calculator == null)
            {
                throw new ArgumentNullException("calculator");
            }

            this.calculator = calculator;

            // The subscription lasts as long as this manager. Dispose(true) removes it, so the
            // model stops calling back into a disposed manager.
            DataModel.StatisticalDataSource.ListChanged += StatisticalDataSourceListChanged;
        }

        protected TCalculator Calculator
        {
            get { return this.calculator; }
        }

        protected bool HandleStatisticalDataChange
        {
            get { return this.handleStatisticalDataChange; }
            set { this.handleStatisticalDataChange = value; }
        }

        public override void InitializeLoaded()
        {
            base.InitializeLoaded();

            // The reset below raises a Reset event; with handling off, group Excluded values are
            // not copied onto members while loaded data is bound. The finally turns handling back
            // on even if the reset throws.
            HandleStatisticalDataChange = false;

            try
            {
                DataModel.StatisticalDataSource.ResetBindings();
            }
            finally
            {
                HandleStatisticalDataChange = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DataModel.StatisticalDataSource.ListChanged -= StatisticalDataSourceListChanged;
            }

            base.Dispose(disposing);
        }

        protected virtual FailureType ResolveFailure(TDataSource dataSource, TStatisticalRow statisticalRow, FailureSettings failureSettings)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException("dataSource");
            }
            if (statisticalRow == null)
            {
                throw new ArgumentNullException("statisticalRow");
            }
            if (failureSettings == null)
            {
                throw new ArgumentNullException("failureSettings");
            }

            // Flags are OR-ed together, so one data source can carry several failures. For
            // example, a Positive sample called Negative whose Cq is above MaxCqForPositive gets
            // both PosIsNegative and MaxCqForPositive.
            FailureType failures = FailureType.None;

            if (dataSource.SampleType == SampleType.Positive.GetDescription() && dataSource.Call == CallValues.Negative)
            {
                failures |= FailureType.PosIsNegative;
            }

            if (dataSource.SampleType == SampleType.Negative.GetDescription() && dataSource.Call == CallValues.Positive)
            {
                failures |= FailureType.NegIsPositive;
            }

            if (dataSource.SampleType == SampleType.NRC.GetDescription() && dataSource.Call == CallValues.Positive)
            {
                failures |= FailureType.NRCIsPositive;
            }

            if (dataSource.SampleType == SampleType.Standard.GetDescription() && dataSource.Call == CallValues.Negative)
            {
                failures |= FailureType.StandardIsNegative;
            }

            // Cq is nullable here, so a missing Cq makes each of these three Cq limit comparisons
            // false, and no Cq limit flag is set for that source.
            if (dataSource.SampleType == SampleType.Positive.GetDescription() && dataSource.Cq > failureSettings.MaxCqForPositive)
            {
                failures |= FailureType.MaxCqForPositive;
            }

            if (dataSource.SampleType == SampleType.Negative.GetDescription() && dataSource.Cq < failureSettings.MinCqForNegative)
            {
                failures |= FailureType.MinCqForNegative;
            }

            if (dataSource.SampleType == SampleType.NRC.GetDescription() && dataSource.Cq < failureSettings.MinCqForNRC)
            {
                failures |= FailureType.MinCqForNRC;
            }

            // Curve checks read the efficiency and standard error stored on this source's gene
            // settings. When those are NaN, every comparison is false and no curve flag is set.
            if (dataSource.SampleType == SampleType.Standard.GetDescription())
            {
                if (dataSource.GeneSettings.Efficiency < failureSettings.MinEfficiencyForStdCurve)
                {
                    failures |= FailureType.MinEfficiencyForStdCurve;
                }
                if (dataSource.GeneSettings.Efficiency > failureSettings.MaxEfficiencyForStdCurve)
                {
                    failures |= FailureType.MaxEfficiencyForStdCurve;
                }
                if (dataSource.GeneSettings.StandardErrorOfEstimate > failureSettings.MaxErrorForStdCurve)
                {
                    failures |= FailureType.MaxErrorForStdCurve;
                }
            }

            // A missing or NaN CqError fails this comparison, so groups without a computed error are
            // not flagged.
            if (failureSettings.MaxCqErrorForReplicateGroup < statisticalRow.CqError)
            {
                failures |= FailureType.MaxCqErrorForReplicateGroup;
            }

            //If there is more than one call in a replicate group then the replicate group call fails
            if (statisticalRow.DataSources.Where(d => !d.Excluded && !d.RemovedBySettings).Select(d => d.Call).Distinct().Count() != 1)
            {
                // Only members that are neither excluded nor removed by settings count. Calls
                // Positive, Positive and Negative give two distinct values and set this flag; a
                // group with no such member gives zero and sets it too.
                failures |= FailureType.InconsistentReplicateGroupCallViolation;
            }

            return failures;
        }

        /// <summary>
        /// Works out the failures of each member of the replicate group, then the group's failure.
        /// </summary>
        protected void UpdateFailure(TStatisticalRow statisticalRow, FailureSettings failureSettings)
        {
            // Every member is checked against the same group row, so all members share the group's
            // CqError and call-consistency results. The group's failure is set only after every
            // member's FailureType is current.
            foreach (TDataSource dataSource in statisticalRow.DataSources)
            {
                dataSource.FailureType = ResolveFailure(dataSource, statisticalRow, failureSettings);
            }

            FailureHelper.UpdateFailure(statisticalRow);
        }

        protected void UpdateStatisticalData()
        {
            // Each row's dynamic properties are refreshed first, and then the calculator
            // recomputes its CqMean and CqError from the members' current Cq and exclusion state.
            foreach (TStatisticalRow statisticalRow in DataModel.StatisticalDataSource)
            {
                statisticalRow.UpdateDynamicProperties();

                Calculator.CalculateCqStatistic(statisticalRow);
            }
        }

        private void StatisticalDataSourceListChanged(object sender, ListChangedEventArgs e)
        {
            if (!HandleStatisticalDataChange)
            {
                return;
            }

            // Every handled change sets EnforceStdCurveValidation, whatever its type, including
            // the types that are ignored below.
            EnforceStdCurveValidation = true;

            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    // Member list events are held back while members are changed one by one; a
                    // single ResetBindings afterwards refreshes bound views once.
                    DataModel.DataSource.RaiseListChangedEvents = false;

                    foreach (TStatisticalRow statisticalRow in DataModel.StatisticalDataSource)
                    {
                        foreach (TDataSource dataSource in statisticalRow.DataSources)
                        {
                            // A row whose Excluded has no value leaves its members' exclusion
                            // unchanged.
                            if (statisticalRow.Excluded.HasValue)
                            {
                                dataSource.Excluded = statisticalRow.Excluded.Value;
                            }
                        }
                    }

                    DataModel.DataSource.RaiseListChangedEvents = true;
                    DataModel.DataSource.ResetBindings();
                    break;

                case ListChangedType.ItemChanged:
                    // NewIndex gives the changed row's position. The changed property's name
                    // decides which row value is copied to the members; other properties are
                    // ignored.
                    TStatisticalRow statisticalRowX = DataModel.StatisticalDataSource[e.NewIndex];

                    if (e.PropertyDescriptor != null)
                    {
                        switch (e.PropertyDescriptor.DisplayName)
                        {
                            case "Excluded":
                                DataModel.DataSource.RaiseListChangedEvents = false;

                                foreach (TDataSource dataSource in statisticalRowX.DataSources)
                                {
                                    dataSource.Excluded = statisticalRowX.Excluded.Value;
                                }

                                DataModel.DataSource.RaiseListChangedEvents = true;
                                DataModel.DataSource.ResetBindings();
                                break;
                            case "Color":
                                // HandleDataSourceChange stays off while member colours are
                                // written. The finally restores it even if writing or the reset
                                // throws.
                                HandleDataSourceChange = false;

                                DataModel.DataSource.RaiseListChangedEvents = false;
                                try
                                {
                                    foreach (TDataSource d in statisticalRowX.DataSources)
                                    {
                                        d.Color = statisticalRowX.Color;
                                    }

                                    DataModel.DataSource.RaiseListChangedEvents = true;
                                    DataModel.DataSource.ResetBindings();
                                }
                                finally
                                {
                                    HandleDataSourceChange = true;
                                }

                                // A colour change marks the state dirty; the Excluded case does
                                // not set the dirty flag here.
                                DirtyStateManager.IsDirty = true;
                                break;
                        }
                    }

                    break;

                case ListChangedType.ItemMoved:
                // Moves, deletions and additions copy nothing to members.
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemAdded:
                    break;
            }
        }
    }
}
