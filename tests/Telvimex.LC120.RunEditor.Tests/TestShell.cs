using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library;

namespace Telvimex.LC120.RunEditor.Tests
{
    /// <summary>
    /// Starts the program's application class (its services, the modules of the test folder's
    /// ProfileCatalog.xml: the experiment editor and the run editor) with <see cref="TestShell"/>
    /// in the shell's place and runs a test body in place of the message loop.
    /// </summary>
    internal sealed class TestApplication : SmartClientApplication<WorkItem, Form>
    {
        /// <summary>
        /// Run once by Start with the root work item and the shell.
        /// </summary>
        private readonly Action<WorkItem, TestShell> body;
        /// <summary>
        /// Set in AddServices; AfterShellCreated and Start dereference it, so they rely on
        /// AddServices having run first.
        /// </summary>
        private TestShell shell;

        private TestApplication(Action<WorkItem, TestShell> body)
        {
            this.body = body;
        }

        /// <summary>
        /// Exceptions thrown by the body leave Start only after the finally block there has
        /// disposed the shell's window.
        /// </summary>
        public static void Run(Action<WorkItem, TestShell> body)
        {
            new TestApplication(body).Run();
        }

        protected override void AddServices()
        {
            base.AddServices();
            // The cast is needed because AddNew returns the object typed as the interface it was
            // registered under; AddNew also fills the shell's ServiceDependency property.
            this.shell = (TestShell)this.RootWorkItem.Services.AddNew<TestShell, IShellExtensionService>();
            // The same instance is registered under the second interface, so both lookups reach
            // one object and its dictionaries.
            this.RootWorkItem.Services.Add<IShellInformationProviderService>(this.shell);
        }

        /// <summary>
        /// The shell registers its menu commands before the modules are loaded, so the handlers
        /// modules declare join the shell's commands.
        /// </summary>
        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();
            this.shell.Menu = this.RootWorkItem.Commands["ExperimentPropertiesCommand"];
        }

        protected override void Start()
        {
            try
            {
                // Nothing pumps window messages here except the body itself, for example through
                // the DoEvents call in Open.
                this.body(this.RootWorkItem, this.shell);
            }
            finally
            {
                // In a finally block, so the window is disposed even when the body fails.
                this.shell.Dispose();
            }
        }
    }

    /// <summary>
    /// Plays the shell's part for the modules: a window with one tab workspace per experiment,
    /// opening an experiment (topic://ExperimentOpening), saving it (topic://ExperimentSaving,
    /// then the file service) and closing it (topic://ExperimentClosing).
    /// </summary>
    internal sealed class TestShell : IShellExtensionService, IShellInformationProviderService, IDisposable
    {
        private readonly Form window = new Form { Size = new Size(1200, 800), ShowInTaskbar = false };
        /// <summary>
        /// Keyed by experiment id; GetMainWorkspaceForExperiment reads it and Close removes entries
        /// from it.
        /// </summary>
        private readonly Dictionary<string, XtraTabWorkspace> workspaces = new Dictionary<string, XtraTabWorkspace>();
        /// <summary>
        /// Maps an experiment id to its file path, which is null until a path is given to Open or
        /// Save.
        /// </summary>
        private readonly Dictionary<string, string> files = new Dictionary<string, string>();

        public TestShell()
        {
            // Shown at construction, so the tab workspaces that Open adds sit in a visible form.
            this.window.Show();
        }

        [ServiceDependency]
        public WorkItem RootWorkItem { get; set; }

        /// <summary>
        /// Set by Open to the id it returns; Close leaves it unchanged.
        /// </summary>
        public string ActiveExperimentId { get; private set; }

        /// <summary>The experiment properties command of the shell's menu.</summary>
        public Command Menu { get; set; }

        public Size ShellFormSize
        {
            get { return this.window.Size; }
        }

        /// <summary>Opens the experiment as the shell does and returns its id.</summary>
        public string Open(DomainModelContainer container, string filePath = null)
        {
            // A fresh id is made on each call, so opening the same container twice gives two
            // separate experiments.
            string experimentId = Guid.NewGuid().ToString();
            var experimentWorkItem = new ControlledWorkItem<ExperimentWorkItemController>();
            // The container is put into the new work item's state before the opening event and
            // Controller.Run, so both can already find it.
            this.RootWorkItem.WorkItems.Add(experimentWorkItem, experimentId);
            ((WorkItem)experimentWorkItem).State["ExperimentDomainModel"] = container;
            // The workspace is registered under its own generated name, separate from the
            // experiment id.
            var workspace = new XtraTabWorkspace { Name = Guid.NewGuid().ToString(), Dock = DockStyle.Fill };
            this.window.Controls.Add(workspace);
            experimentWorkItem.Workspaces.Add(workspace, workspace.Name);
            this.workspaces.Add(experimentId, workspace);
            this.files[experimentId] = filePath;
            // Set before the opening event fires, so subscribers that query the shell already see
            // this experiment as active.
            this.ActiveExperimentId = experimentId;
            // Global scope reaches subscribers in any work item, and it fires before the
            // controller runs.
            this.RootWorkItem.EventTopics["topic://ExperimentOpening"].Fire(this, new EventArgs<string>(experimentId), null, PublicationScope.Global);
            experimentWorkItem.Controller.Run();
            // Lets the window process the messages queued by the views that the controller added
            // before the id is returned.
            Application.DoEvents();
            return experimentId;
        }

        public ExperimentWorkItemController Experiment(string experimentId)
        {
            return this.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId).Controller;
        }

        public void Save(string experimentId, string path)
        {
            WorkItem experimentWorkItem = this.RootWorkItem.WorkItems.Get(experimentId);
            // Only the experiment's work item and its descendants receive this event, and it fires
            // before SaveFile, so subscribers can push pending edits into the container first.
            experimentWorkItem.FireEventInDescendants("topic://ExperimentSaving", this, new EventArgs<string>(experimentId));
            this.RootWorkItem.Services.Get<IFileHandlerService>().SaveFile(path, this.Experiment(experimentId).GetDomainModelContainer());
            // Recorded only after SaveFile returns, so a save that throws leaves the earlier path
            // in place.
            this.files[experimentId] = path;
        }

        public void Close(string experimentId)
        {
            // The closing event fires while the work item is still alive, then the work item is
            // terminated, then its workspace is disposed and forgotten.
            this.RootWorkItem.EventTopics["topic://ExperimentClosing"].Fire(this, new EventArgs<string>(experimentId), null, PublicationScope.Global);
            this.RootWorkItem.WorkItems.Get(experimentId).Terminate();
            this.workspaces[experimentId].Dispose();
            this.workspaces.Remove(experimentId);
        }

        public void Dispose()
        {
            this.window.Dispose();
        }

        /// <summary>
        /// The menu, toolbar and quick-start members accept the registrations and discard them.
        /// </summary>
        public void AddExperimentContextMenuItem(string caption, Command command)
        {
        }

        public void AddShortcutToWorkspaceMenu(string caption, string tabName)
        {
        }

        public void AddStartupWizardQuickStartLink(string text, Command command)
        {
        }

        public void AddToolBarItem(string caption, Bitmap icon, Command command)
        {
        }

        public void AddToolsMenuItem(string caption, Command command)
        {
        }

        public IWorkspace GetMainWorkspaceForExperiment(string experimentId)
        {
            XtraTabWorkspace workspace;
            return this.workspaces.TryGetValue(experimentId, out workspace) ? workspace : null;
        }

        public void ResetToolBar()
        {
        }

        public bool ShowOpenFileDialog(string filter, ref string fileName)
        {
            // Acts as if the user cancelled, leaving fileName unchanged.
            return false;
        }

        public string ShowSaveFileDialog(string fileName, string filter)
        {
            // Acts as if the user cancelled the save dialog.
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
            // Experiments default to the system temporary folder.
            return System.IO.Path.GetTempPath();
        }

        public string GetExperimentName(string experimentId)
        {
            // The experiment id doubles as its display name.
            return experimentId;
        }

        public string GetFilePathForExperiment(string experimentId)
        {
            string path;
            return this.files.TryGetValue(experimentId, out path) ? path : null;
        }

        public bool ValidateExperimentFileName(string filePath)
        {
            // Every path is accepted.
            return true;
        }
    }
}
