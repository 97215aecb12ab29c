using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library;

namespace Telvimex.LC120.Analysis.Tests
{
    /// <summary>
    /// Starts the program's application class (its services, the modules of the test folder's
    /// ProfileCatalog.xml: the analysis host and the batch export) with <see cref="TestShell"/> in
    /// the shell's place, loads the test's analysis modules after them and runs a test body in
    /// place of the message loop.
    /// </summary>
    internal sealed class TestApplication : SmartClientApplication<WorkItem, Form>
    {
        private readonly Action<WorkItem, TestShell> body;
        private TestShell shell;

        private TestApplication(Action<WorkItem, TestShell> body)
        {
            this.body = body;
        }

        public static void Run(Action<WorkItem, TestShell> body)
        {
            new TestApplication(body).Run();
        }

        protected override void AddServices()
        {
            base.AddServices();
            this.shell = (TestShell)this.RootWorkItem.Services.AddNew<TestShell, IShellExtensionService>();
            this.RootWorkItem.Services.Add<IShellInformationProviderService>(this.shell);
        }

        protected override void Start()
        {
            this.RootWorkItem.Services.Get<Microsoft.Practices.CompositeUI.Services.IModuleLoaderService>()
                .Load(this.RootWorkItem, typeof(ProbeModule).Assembly);
            try
            {
                this.body(this.RootWorkItem, this.shell);
            }
            finally
            {
                this.shell.Dispose();
            }
        }
    }

    /// <summary>
    /// Plays the shell's part (LC120ShellFormPresenter of 007, which does not build yet) for the
    /// analysis modules: a window with one tab workspace per experiment, opening an experiment
    /// (topic://ExperimentOpening), saving it (topic://ExperimentSaving, then the file service),
    /// closing it (topic://ExperimentClosing), and the menu entries and tool bar items the
    /// modules add.
    /// </summary>
    internal sealed class TestShell : IShellExtensionService, IShellInformationProviderService, IDisposable
    {
        private readonly Form window = new Form { Size = new Size(1000, 700), ShowInTaskbar = false };
        private readonly Dictionary<string, XtraTabWorkspace> workspaces = new Dictionary<string, XtraTabWorkspace>();

        public TestShell()
        {
            this.ToolsMenu = new Dictionary<string, Command>();
            this.QuickStartLinks = new Dictionary<string, Command>();
            this.ToolBar = new List<string>();
            this.ExperimentsDirectory = Path.GetTempPath();
            this.window.Show();
        }

        [ServiceDependency]
        public WorkItem RootWorkItem { get; set; }

        public Dictionary<string, Command> ToolsMenu { get; private set; }

        public Dictionary<string, Command> QuickStartLinks { get; private set; }

        public List<string> ToolBar { get; private set; }

        public string ExperimentsDirectory { get; set; }

        public string ActiveExperimentId { get; private set; }

        public Size ShellFormSize
        {
            get { return this.window.Size; }
        }

        /// <summary>Opens the experiment as the shell does and returns its id.</summary>
        public string Open(DomainModelContainer container)
        {
            string experimentId = Guid.NewGuid().ToString();
            var experimentWorkItem = new ControlledWorkItem<ExperimentWorkItemController>();
            this.RootWorkItem.WorkItems.Add(experimentWorkItem, experimentId);
            ((WorkItem)experimentWorkItem).State["ExperimentDomainModel"] = container;
            var workspace = new XtraTabWorkspace { Name = Guid.NewGuid().ToString(), Dock = DockStyle.Fill };
            this.window.Controls.Add(workspace);
            experimentWorkItem.Workspaces.Add(workspace, workspace.Name);
            this.workspaces.Add(experimentId, workspace);
            this.ActiveExperimentId = experimentId;
            this.RootWorkItem.EventTopics["topic://ExperimentOpening"].Fire(this, new EventArgs<string>(experimentId), null, PublicationScope.Global);
            experimentWorkItem.Controller.Run();
            Application.DoEvents();
            return experimentId;
        }

        public ExperimentWorkItemController Experiment(string experimentId)
        {
            return this.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId).Controller;
        }

        /// <summary>The analysis host's view in the experiment's workspace.</summary>
        public AnalysisView AnalysisView(string experimentId)
        {
            return this.workspaces[experimentId].SmartParts.OfType<AnalysisView>().Single();
        }

        public void Save(string experimentId, string path)
        {
            WorkItem experimentWorkItem = this.RootWorkItem.WorkItems.Get(experimentId);
            experimentWorkItem.FireEventInDescendants("topic://ExperimentSaving", this, new EventArgs<string>(experimentId));
            this.RootWorkItem.Services.Get<IFileHandlerService>().SaveFile(path, this.Experiment(experimentId).GetDomainModelContainer());
        }

        public void Close(string experimentId)
        {
            this.RootWorkItem.EventTopics["topic://ExperimentClosing"].Fire(this, new EventArgs<string>(experimentId), null, PublicationScope.Global);
            this.RootWorkItem.WorkItems.Get(experimentId).Terminate();
            this.workspaces[experimentId].Dispose();
            this.workspaces.Remove(experimentId);
        }

        public void Dispose()
        {
            this.window.Dispose();
        }

        public void AddExperimentContextMenuItem(string caption, Command command)
        {
        }

        public void AddShortcutToWorkspaceMenu(string caption, string tabName)
        {
        }

        public void AddStartupWizardQuickStartLink(string text, Command command)
        {
            this.QuickStartLinks.Add(text, command);
        }

        public void AddToolBarItem(string caption, Bitmap icon, Command command)
        {
            this.ToolBar.Add(caption);
        }

        public void AddToolsMenuItem(string caption, Command command)
        {
            this.ToolsMenu.Add(caption, command);
        }

        public IWorkspace GetMainWorkspaceForExperiment(string experimentId)
        {
            XtraTabWorkspace workspace;
            return this.workspaces.TryGetValue(experimentId, out workspace) ? workspace : null;
        }

        public void ResetToolBar()
        {
            this.ToolBar.Clear();
        }

        public bool ShowOpenFileDialog(string filter, ref string fileName)
        {
            return false;
        }

        public string ShowSaveFileDialog(string fileName, string filter)
        {
            return null;
        }

        public void ShowWaitCursor()
        {
        }

        public void ShowDefaultCursor()
        {
        }

        public string GetDefaultExperimentsDirectory()
        {
            return this.ExperimentsDirectory;
        }

        public string GetExperimentName(string experimentId)
        {
            return experimentId;
        }

        public string GetFilePathForExperiment(string experimentId)
        {
            return null;
        }

        public bool ValidateExperimentFileName(string filePath)
        {
            return true;
        }
    }
}
