using System;
using System.Linq;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using log4net;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.Dialogs;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell;

namespace Telvimex.LC120.Analysis.ModuleTests
{
    /// <summary>
    /// Starts the real shell application (services, main window and presenter as at a real start,
    /// without the splash screen) with the modules of the program's catalog, the analysis host and
    /// the analysis modules among them, and runs a test body with the shown window in place of the
    /// message loop. Each analysis module's tests use it through a harness naming the module's
    /// analysis and its view type.
    /// </summary>
    internal abstract class AnalysisModuleHarness<THarness, TView> : LC120ShellApplication
        where THarness : AnalysisModuleHarness<THarness, TView>
        where TView : Control
    {
        private readonly string analysisName;
        private Action<THarness> body;

        protected AnalysisModuleHarness(string analysisName)
        {
            this.analysisName = analysisName;
        }

        public LC120ShellFormPresenter Presenter
        {
            get { return this.Shell.Presenter; }
        }

        protected static void Run(THarness harness, Action<THarness> body)
        {
            Log = LogManager.GetLogger(typeof(LC120ShellApplication));
            harness.body = body;
            harness.Run();
        }

        /// <summary>Saves the experiment to the file and opens it as File > Open does; returns its id.</summary>
        public string Open(DomainModelContainer experiment, string path)
        {
            this.RootWorkItem.Services.Get<IFileHandlerService>().SaveFile(path, experiment);
            return this.Open(path);
        }

        public string Open(string path)
        {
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

        /// <summary>The module's analyses of the experiment, in tab order.</summary>
        protected TView[] Views(string experimentId)
        {
            return this.AnalysisView(experimentId).AnalysisWorkspace.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>()
                .SelectMany(p => p.Controls.OfType<TView>()).ToArray();
        }

        /// <summary>Adds an analysis through the host's Add command and its choice dialog (further steps answer what comes next).</summary>
        public void AddAnalysis(string experimentId, string tabName, Ui followingSteps = null)
        {
            (followingSteps ?? new Ui())
                .First<ChooseAnalysis>(dialog =>
                {
                    Ui.Controls<RadioButton>(dialog).Single(r => r.Text == this.analysisName).Checked = true;
                    Ui.Controls<TextBox>(dialog).Single().Text = tabName;
                    Ui.Field<Button>(dialog, "btnOk").PerformClick();
                })
                .Run(() => this.AnalysisView(experimentId).Presenter.WorkItem.Commands["OpenNewAnalysisCommand"].Execute());
            Application.DoEvents();
        }

        /// <summary>The views the analysis shows in its four layout positions (null where none).</summary>
        public static UserControl[] ShownViews(TView analysis)
        {
            return LayoutPositions(analysis).Select(v => (UserControl)v.GetType().GetProperty("ShownView").GetValue(v)).ToArray();
        }

        /// <summary>The shown view of the type (shown first in position one when no position shows it).</summary>
        public static T ShowView<T>(TView analysis, string viewId) where T : UserControl
        {
            T shown = ShownViews(analysis).OfType<T>().FirstOrDefault();
            if (shown == null)
            {
                object first = LayoutPositions(analysis)[0];
                first.GetType().GetMethod("ShowView", new[] { typeof(string) }).Invoke(first, new object[] { viewId });
                Application.DoEvents();
                shown = (T)ShownViews(analysis)[0];
            }
            return shown;
        }

        /// <summary>The layout manager's four positions (its internal View controls).</summary>
        private static object[] LayoutPositions(TView analysis)
        {
            // Every analysis view has its LayoutViewManager property, through no common type.
            LayoutViewManager manager = (LayoutViewManager)typeof(TView).GetProperty("LayoutViewManager").GetValue(analysis);
            return Ui.Field<Array>(manager, "views").Cast<object>().ToArray();
        }

        /// <summary>Whether the main window's save dialog is shown (as the shell's ShowSaveFileDialog shows it).</summary>
        public bool SaveDialogShown()
        {
            System.Windows.Forms.Form form = Ui.Field<System.Windows.Forms.Form>(this.SaveDialog(), "form");
            return form != null && form.Visible;
        }

        /// <summary>Types the file name into the shown save dialog and presses its Save button.</summary>
        public void SaveAs(string path)
        {
            FileDialog dialog = this.SaveDialog();
            Ui.Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
            Ui.Field<Button>(dialog, "openSaveButton").PerformClick();
        }

        private FileDialog SaveDialog()
        {
            return Ui.Field<FileDialog>(this.Shell, "saveFileDialog");
        }

        protected override void BeforeShellCreated()
        {
        }

        protected override void Start()
        {
            this.Shell.Show();
            Application.DoEvents();
            try
            {
                this.body((THarness)this);
            }
            finally
            {
                this.Presenter.CloseAllExperiments(false);
                this.Shell.Dispose();
            }
        }
    }
}
