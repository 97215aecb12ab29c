using System;
using System.Linq;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using DevExpress.Utils;
using DevExpress.XtraBars;
using Telvimex.LC120.Analysis.ModuleTests;
using log4net;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell;

namespace Telvimex.LC120.Analysis.Tests
{
    /// <summary>
    /// Starts the real shell application (services, main window and presenter as at a real start,
    /// without the splash screen) with every module of the program's catalog (the analysis host,
    /// the batch export and the program's analysis modules among them), then the test's probe
    /// analysis modules, and runs a test body with the shown window in place of the message loop.
    /// </summary>
    internal sealed class ShellHarness : LC120ShellApplication
    {
        private readonly Action<ShellHarness> body;

        private ShellHarness(Action<ShellHarness> body)
        {
            this.body = body;
        }

        public LC120ShellFormPresenter Presenter
        {
            get { return this.Shell.Presenter; }
        }

        public static void Run(Action<ShellHarness> body)
        {
            Log = LogManager.GetLogger(typeof(LC120ShellApplication));
            new ShellHarness(body).Run();
        }

        /// <summary>Saves the experiment to the file and opens it as File > Open does; returns its id.</summary>
        public string Open(DomainModelContainer experiment, string path)
        {
            this.RootWorkItem.Services.Get<IFileHandlerService>().SaveFile(path, experiment);
            this.Presenter.LoadFile(path);
            Application.DoEvents();
            return this.Presenter.ActiveExperimentId;
        }

        public ExperimentWorkItemController Experiment(string experimentId)
        {
            return this.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId).Controller;
        }

        /// <summary>
        /// The analysis host's view in the experiment's tab, brought to the front as a click on
        /// its tab does.
        /// </summary>
        public AnalysisView AnalysisView(string experimentId)
        {
            XtraTabWorkspace workspace = (XtraTabWorkspace)this.Presenter.GetMainWorkspaceForExperiment(experimentId);
            AnalysisView view = workspace.SmartParts.OfType<AnalysisView>().Single();
            workspace.Activate(view);
            Application.DoEvents();
            return view;
        }

        /// <summary>The captions of the main tool bar's buttons (their tool tips).</summary>
        public string[] ToolBar()
        {
            Bar toolBar = Ui.Field<Bar>(this.Shell, "mainToolBar");
            return toolBar.ItemLinks.Cast<BarItemLink>().Select(l => l.Item.SuperTip == null ? l.Item.Caption : l.Item.SuperTip.Items.Cast<ToolTipItem>().Single().Text).ToArray();
        }

        public BarItem ToolsMenuItem(string caption)
        {
            return Ui.Field<BarSubItem>(this.Shell, "bsiTools").ItemLinks.Cast<BarItemLink>().Select(l => l.Item).Single(i => i.Caption == caption);
        }

        public LinkLabel StartPageLink(string text)
        {
            return Ui.Controls<LinkLabel>(this.Shell).Single(l => l.Text == text);
        }

        protected override void BeforeShellCreated()
        {
        }

        protected override void LoadModules()
        {
            base.LoadModules();
            IModuleLoaderService loader = this.RootWorkItem.Services.Get<IModuleLoaderService>(true);
            loader.Load(this.RootWorkItem, typeof(ProbeModule).Assembly);
        }

        protected override void Start()
        {
            this.Shell.Show();
            Application.DoEvents();
            try
            {
                this.body(this);
            }
            finally
            {
                this.Presenter.CloseAllExperiments(false);
                this.Shell.Dispose();
            }
        }
    }
}
