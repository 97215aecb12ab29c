using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DevExpress.XtraEditors;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Analysis.TmCalling.Dialogs;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell.Demo;
using Telvimex.LC120.Reports.Interface;
using Xunit;

namespace Telvimex.LC120.Analysis.TmCalling.Tests
{
    /// <summary>
    /// The Tm Calling analysis in the program, on the demo experiment with melting data: gene A
    /// (FAM) melts at 84.5 °C, gene B (VIC) at 80 °C, melting points every 0.5 °C from 65 to 95 °C;
    /// the no-template controls have no product (a flat melting curve).
    /// </summary>
    public class TmCallingAnalysisTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-tm-" + Guid.NewGuid().ToString("N"));

        public TmCallingAnalysisTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        private static TmCallingView Created(TmCallingHarness app, string experimentId)
        {
            TmCallingView analysis = app.TmCallingViews(experimentId).Last();
            Ui.WaitUntil(() => analysis.Presenter.DataModel != null && analysis.Presenter.DataModel.IsInitialized);
            return analysis;
        }

        private string OpenDemo(TmCallingHarness app, string name)
        {
            return app.Open(DemoExperimentGenerator.CreateQuantification(app.RootWorkItem.Services.Get<IDefaultModelFactoryService>()), Path.Combine(this.folder, name));
        }

        /// <summary>The chart of a peaks view, where the user marks the areas.</summary>
        private static LcChart Chart(System.Windows.Forms.UserControl view)
        {
            return Ui.Field<BasicAnalysisChartControl<TmCallingDataSource, LcChart>>(view, "chartControl").Chart;
        }

        private static bool HasProduct(TmCallingDataSource well)
        {
            return well.SampleName != "NTC";
        }

        [Fact]
        public void AnalysisIsCreatedOnAnExperimentWithMeltingData()
        {
            TmCallingHarness.Run(app =>
            {
                string id = this.OpenDemo(app, "created.lc96p");
                app.AddAnalysis(id, "Melting");

                TmCallingView analysis = Created(app, id);
                TmCallingDataModel model = analysis.Presenter.DataModel;
                Assert.Equal(192, model.DataSource.Count);
                Assert.Equal(app.Experiment(id).GetDomainModel().DimProject.Single().DimExperiment.Single().GetMeltingSteps().Single().Number, model.MeltingStepNumber);
                Assert.All(model.DataSource, d => Assert.Equal(61, d.MeltingFirstDerivativesSeriesPointsData.Count()));
                Assert.Equal(
                    new[] { typeof(MeltingFluorescenceTimeView), typeof(MeltingPeaksView), typeof(PlateView), typeof(ResultTable) },
                    TmCallingHarness.ShownViews(analysis).Select(v => v.GetType()));
            });
        }
    }
}
