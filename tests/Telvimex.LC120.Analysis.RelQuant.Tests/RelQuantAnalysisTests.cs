using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.XtraEditors;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Analysis.RelQuant.Dialogs;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell.Demo;
using Xunit;

namespace Telvimex.LC120.Analysis.RelQuant.Tests
{
    /// <summary>
    /// The Rel Quant analysis in the program, on the demo quantification experiment (gene A, FAM,
    /// with a standard series 10^7..10^1 in triplicates and unknowns; gene B, VIC, at a constant
    /// quantity) whose unknowns in positions 22 to 36 are made replicate groups of three wells:
    /// the calibrator and two samples, each in a control and a treated condition; gene B, the
    /// reference, has no standards.
    /// </summary>
    public class RelQuantAnalysisTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-relq-" + Guid.NewGuid().ToString("N"));

        public RelQuantAnalysisTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        private static DomainModelContainer Experiment(IDefaultModelFactoryService factory)
        {
            DomainModelContainer container = DemoExperimentGenerator.CreateQuantification(factory);
            Dictionary<int, DimReaction> reactions = container.Experiment.DimReaction.ToDictionary(r => int.Parse(r.DimPosition.Name));
            string[][] groups = { new[] { "Calibrator", "Control" }, new[] { "Liver", "Control" }, new[] { "Liver", "Treated" }, new[] { "Heart", "Control" }, new[] { "Heart", "Treated" } };
            for (int group = 0; group < groups.Length; group++)
            {
                for (int position = 22 + 3 * group; position < 25 + 3 * group; position++)
                {
                    reactions[position].SampleDescription = groups[group][0];
                    reactions[position].DimCondition.Name = groups[group][1];
                }
            }
            // Gene B is at one quantity in every well: no standard series (the default efficiency, 2).
            foreach (FactGraph graph in container.Experiment.DimReaction.SelectMany(r => r.FactGraph).Where(g => g.DimGene.TargetId == "Gene B"))
            {
                graph.GeneConcentration = null;
            }
            return container;
        }

        private string Open(RelQuantHarness app, string name)
        {
            return app.Open(Experiment(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>()), Path.Combine(this.folder, name));
        }

        /// <summary>Adds the analysis; its settings dialog (shown for a new analysis) gets gene B as the reference, the calibrator and the control condition.</summary>
        private static RelQuantView Create(RelQuantHarness app, string experimentId)
        {
            app.AddAnalysis(experimentId, "Expression", new Ui().On<SettingsForm>(dialog =>
            {
                Ui.Field<System.Windows.Forms.BindingSource>(dialog, "relQuantGeneBindingSource").Cast<RelQuantGeneSettings>().Single(g => g.GeneName == "Gene B").IsReference = true;
                Ui.Field<System.Windows.Forms.BindingSource>(dialog, "relQuantSampleBindingSource").Cast<RelQuantSampleSettings>().Single(s => s.SampleName == "Calibrator").IsRunCalibrator = true;
                Ui.Field<System.Windows.Forms.BindingSource>(dialog, "relQuantConditionBindingSource").Cast<RelQuantConditionSettings>().Single(c => c.ConditionName == "Control").IsStudyCalibrator = true;
                Ui.Field<SimpleButton>(dialog, "btnOk").PerformClick();
            }));
            RelQuantView analysis = app.RelQuantViews(experimentId).Last();
            Ui.WaitUntil(() => analysis.Presenter.DataModel != null && analysis.Presenter.DataModel.IsInitialized);
            return analysis;
        }

        [Fact]
        public void AnalysisIsCreatedWithReferenceGeneCalibratorAndStudyCalibrator()
        {
            RelQuantHarness.Run(app =>
            {
                string id = this.Open(app, "created.lc96p");
                RelQuantView analysis = Create(app, id);
                RelQuantDataModel model = analysis.Presenter.DataModel;
                Assert.Equal(192, model.DataSource.Count);
                Assert.True(model.GeneSettings.Single(g => g.GeneName == "Gene B").IsReference);
                Assert.False(model.GeneSettings.Single(g => g.GeneName == "Gene A").IsReference);
                Assert.True(model.Settings.SampleSettings.Single(s => s.SampleName == "Calibrator").IsRunCalibrator);
                Assert.Equal(new[] { "Control", "Treated" }, model.Settings.ConditionSettings.Select(c => c.ConditionName).OrderBy(c => c));
                Assert.True(model.Settings.ConditionSettings.Single(c => c.ConditionName == "Control").IsStudyCalibrator);
            });
        }
    }
}
