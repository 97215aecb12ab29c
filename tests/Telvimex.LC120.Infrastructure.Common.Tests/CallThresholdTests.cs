/*
 * Tests that a gene's CqMax and EPFMin thresholds decide the shown Cq and call of each data source
 * after a calculation manager runs. Settings and CalculationManager are minimal subclasses: the
 * manager's base calculation only calls UpdateDataSources, and the assertions expect that call to
 * turn each well's calculated Cq, call and end point fluorescence into the shown Cq and Call under
 * the gene's thresholds. Five wells of one gene and sample cover the cases, and Initialize runs
 * the calculation before the manager is disposed.
 */
using System.ComponentModel;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Xunit;

namespace Telvimex.LC120.Infrastructure.Common.Tests
{
    using DataSource = ExtendedAnalysisDataSource<ThresholdGeneSettings, SampleSettings>;
    using Model = ExtendedAnalysisDataModel<ExtendedAnalysisDataSource<ThresholdGeneSettings, SampleSettings>, CallThresholdTests.Settings, ThresholdGeneSettings, SampleSettings>;

    public class CallThresholdTests
    {
        /// <summary>The settings of an analysis with thresholds, as a module declares them.</summary>
        public class Settings : AnalysisSettings<ThresholdGeneSettings, SampleSettings>
        {
            /// <summary>
            /// MemberwiseClone makes a shallow copy, so reference-typed fields such as collections
            /// are shared between the clone and the original.
            /// </summary>
            public override object Clone()
            {
                return MemberwiseClone();
            }

            /// <summary>
            /// Left empty, so calling Fill copies nothing into this instance.
            /// </summary>
            public override void Fill(AnalysisSettings<ThresholdGeneSettings, SampleSettings> settings)
            {
            }
        }

        /// <summary>A module's calculation manager: its base calculation applies the thresholds.</summary>
        public class CalculationManager : ExtendedDataModelCalculationManager<Model, DataSource, Settings, ThresholdGeneSettings, SampleSettings>
        {
            public CalculationManager(Model model, IDirtyStateManager dirtyStateManager)
                : base(model, dirtyStateManager)
            {
            }

            /// <summary>
            /// finishInitialization is ignored; the base calculation is the same on every call.
            /// </summary>
            protected override void ManageBaseCalculation(bool finishInitialization)
            {
                UpdateDataSources();
            }

            /// <summary>
            /// No advanced calculation, so only the threshold step affects the wells.
            /// </summary>
            protected override void ManageAdvancedCalculation(bool finishInitialization)
            {
            }
        }

        /// <summary>
        /// Sets only calculated values. Every well uses gene G1, so the single
        /// ThresholdGeneSettings added below applies to all of them.
        /// </summary>
        private static DataSource Well(double? cq, CallValues call, double epf)
        {
            return new DataSource { GeneName = "G1", SampleName = "S1", CqCalculated = cq, CallCalculated = call, EPFCalculated = epf };
        }

        [Fact]
        public void CallsFollowTheThresholdsOfTheGene()
        {
            // Traced with CqMax 35 and EPFMin 500. lateCq fails because 36.2 > 35, and dim fails
            // because 100 < 500. inRange passes both checks (30 ≤ 35, 600 ≥ 500) and stays as
            // calculated. bright is a negative call that becomes positive because 900 ≥ 500.
            DataSource lateCq = Well(36.2, CallValues.Positive, 600);
            DataSource dim = Well(30, CallValues.Positive, 100);
            DataSource inRange = Well(30, CallValues.Positive, 600);
            DataSource bright = Well(28, CallValues.Negative, 900);
            DataSource excluded = Well(25, CallValues.Positive, 100);
            // Its values would fail EPFMin anyway, but exclusion is expected to blank Call and Cq
            // whatever the thresholds say.
            excluded.Excluded = true;

            var model = new Model
            {
                Settings = new Settings(),
                DataSource = new BindingList<DataSource> { lateCq, dim, inRange, bright, excluded },
                HasMeasuredData = true
            };
            // The gene settings are matched to the wells by GeneName, so this entry must say "G1"
            // for the thresholds to apply.
            model.Settings.GeneSettings.Add(new ThresholdGeneSettings { GeneName = "G1", CqMax = 35, EPFMin = 500 });

            // The dirty state manager needs an experiment controller, so a child work item with an
            // ExperimentWorkItemController is created under a new root WorkItem.
            var experiment = new WorkItem().WorkItems.AddNew<ControlledWorkItem<ExperimentWorkItemController>>();
            using (var manager = new CalculationManager(model, new ModuleDirtyStateManager(experiment.Controller, "Analysis")))
            {
                // The asserts run after the using block, so the values set during Initialize are
                // expected to stay after disposal.
                manager.Initialize();
            }

            // A Cq above CqMax, or an end point fluorescence below EPFMin, drops the Cq and the well
            // turns negative; the change counts as an edit.
            Assert.Null(lateCq.Cq);
            Assert.Equal(CallValues.Negative, lateCq.Call);
            Assert.True(lateCq.EditedCall);
            Assert.Null(dim.Cq);
            Assert.Equal(CallValues.Negative, dim.Call);

            Assert.Equal(30, inRange.Cq);
            Assert.Equal(CallValues.Positive, inRange.Call);
            Assert.False(inRange.EditedCall);

            // An end point fluorescence above EPFMin makes a negative call positive.
            Assert.Equal(CallValues.Positive, bright.Call);
            Assert.Equal(28, bright.Cq);
            Assert.True(bright.EditedCall);

            // Excluded wells show no values.
            Assert.Null(excluded.Call);
            Assert.Null(excluded.Cq);
        }
    }
}
