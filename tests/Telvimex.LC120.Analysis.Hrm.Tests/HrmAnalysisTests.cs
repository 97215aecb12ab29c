using System;
using System.IO;
using System.Linq;
using DevExpress.XtraEditors;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Dialogs;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Xunit;

namespace Telvimex.LC120.Analysis.Hrm.Tests
{
    /// <summary>
    /// The HRM analysis in the program, on the experiment of <see cref="HrmExperiment"/>.
    /// </summary>
    public class HrmAnalysisTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-hrm-" + Guid.NewGuid().ToString("N"));

        public HrmAnalysisTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        private static HrmView Created(HrmHarness app, string experimentId)
        {
            HrmView analysis = app.HrmViews(experimentId).Last();
            Ui.WaitUntil(() => analysis.Presenter.DataModel != null && analysis.Presenter.DataModel.IsInitialized);
            return analysis;
        }

        private static Ui PickGene(string gene)
        {
            return new Ui().On<GenePickerForm>(picker =>
            {
                RadioGroup genes = Ui.Field<RadioGroup>(picker, "genesRadioGroup");
                genes.EditValue = gene;
                Ui.Field<SimpleButton>(picker, "btnOk").PerformClick();
            });
        }

        [Fact]
        public void AnalysisIsCreatedForTheGenePicked()
        {
            HrmHarness.Run(app =>
            {
                string id = app.Open(HrmExperiment.Create(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>()), Path.Combine(this.folder, "hrm.lc96p"));
                app.AddAnalysis(id, "HRM 1", PickGene(HrmExperiment.Gene));
                HrmView analysis = Created(app, id);
                HrmDataModel model = analysis.Presenter.DataModel;
                Assert.Equal(96, model.DataSource.Count);
                Assert.Equal(HrmExperiment.Gene, model.GeneName);
                foreach (HrmDataSource d in model.DataSource.Take(14))
                {
                    Console.WriteLine("{0} {1} {2} inv={3} n={4}", d.Position, d.SampleName, d.GroupName, d.IsInvalid, d.NormalizedMeltingSeriesPoints == null ? -1 : d.NormalizedMeltingSeriesPoints.Count());
                }
                Console.WriteLine("T {0} {1} {2} {3} thr {4}", model.Settings.PreMeltingRegionStart, model.Settings.ActiveMeltingRegionStart, model.Settings.ActiveMeltingRegionEnd, model.Settings.PostMeltingRegionEnd, model.Settings.PositiveThreshold);
                Console.WriteLine(string.Join(",", HrmHarness.ShownViews(analysis).Select(v => v == null ? "-" : v.GetType().Name)));
            });
        }
    }
}
