/*
 * Checks that the plate display options and failure conditions set through their dialogs survive a
 * save and reopen. xUnit creates a new instance for each test, so each test gets its own temporary
 * folder from the constructor, and Dispose deletes it. The test edits both dialogs, saves into
 * that folder, reopens the file, and reads the settings back through a plate configuration adapter
 * and the reopened experiment's domain model.
 */
using System;
using System.IO;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.SampleEditor.Configuration;
using Telvimex.LC120.SampleEditor.Controls;
using Telvimex.LC120.SampleEditor.Model;
using Xunit;

namespace Telvimex.LC120.SampleEditor.Tests
{
    public class PlateConfigurationTests : IDisposable
    {
        /// <summary>
        /// A generated name keeps the folders of different tests and runs apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-plate-" + Guid.NewGuid().ToString("N"));

        public PlateConfigurationTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // A recursive delete also removes the saved experiment file.
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void PlateDisplayAndFailureConditionsAreKeptWithTheExperiment()
        {
            TestShell.Run(shell =>
            {
                SampleView view = shell.NewExperiment();
                string experimentId = shell.LastExperimentId();

                Ui.WhenShown<PlateConfigurationDialog>(dialog =>
                {
                    Ui.Find<CheckEdit>(dialog, "chkSampleName").Checked = false;
                    Ui.Find<CheckEdit>(dialog, "chkCondition").Checked = true;
                    // Runs validation on the edited check boxes before OK is clicked.
                    dialog.ValidateChildren();
                    Ui.Click(dialog, "btnOk");
                });
                Ui.Click(view, "btnConfiguration");

                Ui.WhenShown<FailureConditionsDialog>(dialog =>
                {
                    // The constraints are edited on the object the property grid shows, not
                    // through the grid's rows.
                    var constraints = (IFailureConstraint)Ui.Find<PropertyGridControl>(dialog).SelectedObject;
                    constraints.MaxCqForPositive = 35;
                    constraints.MinEfficiencyForStdCurve = 1.8;
                    Ui.Click(dialog, "btnOk");
                });
                Ui.Click(view, "btnFailureConstraints");

                SampleViewPresenter reopened = shell.SaveAndReopen(experimentId, Path.Combine(this.folder, "configured.lc96u")).MyPresenter;

                var plate = new PlateConfigAdapter(reopened.ModuleConfiguration.plateView, reopened.DetectionFormat, reopened.SampleTypes);
                Assert.False(plate.IsSampleNameVisible);
                Assert.True(plate.IsSampleConditionVisible);
                Assert.True(plate.IsSampleTypeVisible);
                // After the reopen, the last experiment id refers to the reopened experiment.
                WorkItem experiment = shell.Root.WorkItems.Get(shell.LastExperimentId());
                DimExperiment saved = ((DomainModelContainer)experiment.State["ExperimentDomainModel"]).Experiment;
                Assert.Equal(35, saved.MaxCqForPositive);
                Assert.Equal(1.8, saved.MinEfficiencyForStdCurve);
                // A condition left untouched in the dialog is still null after the round trip.
                Assert.Null(saved.MaxCqErrorForReplicateGroup);
            });
        }
    }
}
